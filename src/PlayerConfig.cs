/// <summary>
/// The player's account: currencies, builders and the base.
/// </summary>
public class PlayerConfig {
	public string faction;
	public int numberOfBuilders;
	public int machineSpiritPoints;
	public bool tutorialCompleted;
	public PlayerBase player_base = new PlayerBase();
	public ResearchState research;
}
