/// <summary>
/// How rare a relic is; None for no relic.
/// </summary>
public enum RELIC_RARITY
{
	None,
	Common,
	Rare,
	Epic,
	Legendary
}
