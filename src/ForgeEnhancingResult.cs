/// <summary>
/// What an enhancement did to the relic.
/// </summary>
public enum ForgeEnhancingResult
{
	NONE,
	SUCCESS,
	FAILURE,
	RARITY_INCREASE
}
