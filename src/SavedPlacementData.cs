using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The buildings and rubble saved for a map.
/// </summary>
public class SavedPlacementData {
	public List<BuildingState> buildings = new List<BuildingState>();
	public List<RubblePlacement> rubble = new List<RubblePlacement>();

	[JsonIgnore]
	public IEnumerable<BuildingState> EnumeratedBuildingStates { get { return buildings; } }

	public IEnumerable<RubblePlacement> EnumerateRubblePlacements() {
		return rubble;
	}

	public BuildingState GetBuildingState(string guid) {
		return buildings.Find(b => b.guid == guid);
	}

	public void AddBuildingState(BuildingState state) {
		buildings.Add(state);
	}

	/// <summary>
	/// Replaces the state with the same guid, or adds it when there is none.
	/// </summary>
	public void SetBuildingState(BuildingState state) {
		int index = buildings.FindIndex(b => b.guid == state.guid);
		if (index < 0) {
			buildings.Add(state);
		} else {
			buildings[index] = state;
		}
	}

	public bool RemoveBuildingState(BuildingState state) {
		return buildings.RemoveAll(b => b.guid == state.guid) > 0;
	}

	/// <summary>
	/// A placement is matched by its uid.
	/// </summary>
	public void RemoveRubblePlacement(RubblePlacement placement) {
		rubble.RemoveAll(r => r.uid == placement.uid);
	}
}
