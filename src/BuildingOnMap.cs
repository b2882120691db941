/// <summary>
/// A map object made from a BuildingData: a building or a piece of rubble.
/// </summary>
public class BuildingOnMap : MapObject {
}
