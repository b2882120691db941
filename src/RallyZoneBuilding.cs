/// <summary>
/// A rally zone of the base, where troops gather.
/// </summary>
public class RallyZoneBuilding : BaseBuilding {
}
