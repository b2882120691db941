/// <summary>
/// The server's answer to an enhancement: the relic as it is now, the result, and which bonus improved.
/// </summary>
public class RelicEnhancingResultServerResponse
{
	public RelicInfo resultingRelic;
	public ForgeEnhancingResult ourResult;
	public int bonusImprovedIndex;
}
