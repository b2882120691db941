/// <summary>
/// The ability a hero uses.
/// </summary>
public enum AbilityType
{
	NONE,
	orbitalStrike,
	psychicShield
}
