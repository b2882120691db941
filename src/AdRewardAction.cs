using System;

/// <summary>
/// Tells the server that an ad's reward was given for a building; the server accepts it only while the
/// building is being built or upgraded (speedUpBuildings), or while research runs (speedUpResearch).
/// </summary>
public class AdRewardAction : ServerAction
{
	readonly UnityAdType adType;
	readonly string guid;

	public AdRewardAction(UnityAdType adType, string guid)
	{
		this.adType = adType;
		this.guid = guid;
	}

	public override bool Apply(PlayerStateData player, SavedPlacementData placements, DateTime serverTime)
	{
		if (adType == UnityAdType.speedUpResearch)
		{
			ResearchState research = player.config.research;
			return research != null && research.IsRunningAt(serverTime);
		}
		BuildingState state = placements.GetBuildingState(guid);
		return adType == UnityAdType.speedUpBuildings && state != null && (state.actionType == BuildingActionType.Constructing || state.actionType == BuildingActionType.Upgrading);
	}

	public override string ToString()
	{
		return "AdRewardAction " + adType + " for " + guid;
	}
}
