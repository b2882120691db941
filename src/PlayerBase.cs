using System.Linq;

/// <summary>
/// The player's base: its placed buildings and rubble, and the buildings in storage.
/// </summary>
public class PlayerBase {
	public SavedPlacementData buildings = new SavedPlacementData();
	public SavedPlacementData stowedBuildings = new SavedPlacementData();

	/// <summary>
	/// Throws when no placed building has the guid.
	/// </summary>
	public BuildingState GetBuildingState(string guid) {
		return buildings.EnumeratedBuildingStates.First(b => b.guid == guid);
	}
}
