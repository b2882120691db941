/// <summary>
/// Marks whether something applies to relics, wargear, or both.
/// </summary>
public enum RelicOrWargear {
	RELIC,
	WARGEAR,
	BOTH
}
