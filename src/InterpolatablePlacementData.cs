/// <summary>
/// A zone state as the level editor saves it: its environment, its buildings and its rubble.
/// </summary>
public class InterpolatablePlacementData
{
	public string environmentConfig;
	public InterpolatableBuildingData buildings = new InterpolatableBuildingData();
	public SavedPlacementData rubble = new SavedPlacementData();
}
