/// <summary>
/// Where an attack was started from.
/// </summary>
public enum AttackSource
{
	WorldMap,
	Revenge,
	Skirmish
}
