using System;

/// <summary>
/// Cuts the time of a building's current action, or of the research when guid is null.
/// </summary>
public class SpeedUp : ServerAction {
	readonly string guid;
	readonly int seconds;

	public SpeedUp(string guid, TimeSpan cut) {
		this.guid = guid;
		seconds = (int)cut.TotalSeconds;
	}

	public override bool Apply(PlayerStateData player, SavedPlacementData placements, DateTime serverTime) {
		if (guid == null) {
			if (player.config.research == null) {
				return false;
			}
			player.config.research.duration -= seconds;
			return true;
		}
		BuildingState state = placements.GetBuildingState(guid);
		if (state == null) {
			return false;
		}
		state.actionDuration -= seconds;
		return true;
	}

	public override string ToString() {
		return "SpeedUp " + (guid ?? "research") + " by " + seconds + " s";
	}
}
