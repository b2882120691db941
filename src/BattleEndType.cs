/// <summary>
/// How a battle ended.
/// </summary>
public enum BattleEndType
{
	Destruction,
	TimeOut,
	Surrender
}
