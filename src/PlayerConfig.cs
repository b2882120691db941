using System.Collections.Generic;

/// <summary>
/// The player's account: currencies, builders, the base, research and relics.
/// </summary>
public class PlayerConfig {
	public string faction;
	public int numberOfBuilders;
	public int machineSpiritPoints;
	public bool tutorialCompleted;
	public PlayerBase player_base = new PlayerBase();
	public ResearchState research;
	public List<RelicInfo> relics = new List<RelicInfo>();
	public int premiumRelicSlots;
	public Dictionary<ShardTypes, int> shards = new Dictionary<ShardTypes, int>();
}
