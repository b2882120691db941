/// <summary>
/// A rally zone, where troops gather.
/// </summary>
public class RallyZoneBuildingData : BuildingData {
}
