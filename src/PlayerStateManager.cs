/*
 * Keeps one instance holding the player state fetched from ServerInterface on Awake, so
 * ServerInterface.Instance must exist before this component wakes. The building and faction
 * properties read straight from that state, and research is cut short by sending the server a
 * SpeedUp action with no building.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's state that the server handed back at login.
/// </summary>
public class PlayerStateManager : MonoBehaviour {
	public static PlayerStateManager Instance { get; private set; }

	public PlayerStateData Data { get; private set; }

	public List<RallyZoneBuilding> RallyZones { get; private set; }

	void Awake() {
		Instance = this;
		Data = ServerInterface.Instance.GetPlayerState();
	}

	public IEnumerable<BuildingState> EnumeratedBuildingStates {
		get { return Data.config.player_base.buildings.EnumeratedBuildingStates; }
	}

	public IEnumerable<BuildingState> EnumeratedStowedBuildings {
		get { return Data.config.player_base.stowedBuildings.EnumeratedBuildingStates; }
	}

	public string Faction {
		get { return Data.config.faction; }
	}

	public bool IsResearching() {
		ResearchState research = Data.config.research;
		// With no research state, nothing counts as running.
		return research != null && research.IsRunningAt(ServerInterface.Instance.ServerTime);
	}

	public void ReduceResearchTime(TimeSpan cut) {
		ServerInterface.Instance.Execute(new SpeedUp(null, cut));
	}

	public void SetRallyzonesList(List<RallyZoneBuilding> rallyZones) {
		RallyZones = rallyZones;
	}
}
