/// <summary>
/// Whether a bonus adds a flat amount or a percentage.
/// </summary>
public enum BonusModifierType
{
	Flat,
	Percent
}
