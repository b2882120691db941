using System;

/// <summary>
/// Moves a building of the player's base, or of a zone, to another square.
/// </summary>
public class MoveBuilding : ServerAction {
	readonly BaseBuilding building;
	readonly string guid;
	readonly IntVector2 position;
	readonly string zoneStateID;

	public MoveBuilding(BaseBuilding building, IntVector2 position, string zoneStateID) {
		this.building = building;
		this.guid = building.State.guid;
		this.position = position;
		this.zoneStateID = zoneStateID;
	}

	public override string ZoneStateID { get { return zoneStateID; } }

	public override bool Apply(PlayerStateData player, SavedPlacementData placements, DateTime serverTime) {
		BuildingState state = placements.GetBuildingState(guid);
		if (state == null) {
			return false;
		}
		state.position = position;
		return true;
	}

	public override string ToString() {
		return "MoveBuilding " + guid + " to " + position + (zoneStateID == null ? "" : " in " + zoneStateID);
	}

	/// <summary>
	/// The building on the map follows its saved state.
	/// </summary>
	public override void OnApplied() {
		if (building != null) {
			building.UpdateFromState(building.State, PlayerStateManager.Instance.Faction);
		}
	}
}
