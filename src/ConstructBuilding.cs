using System;

/// <summary>
/// Starts a building's construction: it becomes Constructing from the server's time, for its data's
/// build time. A building the server does not hold yet is added.
/// </summary>
public class ConstructBuilding : ServerAction {
	readonly string guid;
	readonly string typeID;
	readonly IntVector2 position;
	readonly bool rotated;

	public ConstructBuilding(BuildingState state) {
		guid = state.guid;
		typeID = state.typeID;
		position = state.position;
		rotated = state.rotated;
	}

	public override bool Apply(PlayerStateData player, SavedPlacementData placements, DateTime serverTime) {
		BuildingState state = placements.GetBuildingState(guid);
		if (state == null) {
			state = new BuildingState(guid, typeID, position, BuildingActionType.NONE, DateTime.MinValue, false, 0, rotated, 0);
			placements.AddBuildingState(state);
		}
		state.actionType = BuildingActionType.Constructing;
		state.actionStartTime = serverTime;
		state.actionDuration = state.BuildingData.buildTime;
		return true;
	}

	public override string ToString() {
		return "ConstructBuilding " + guid + " " + typeID + " at " + position;
	}
}
