/// <summary>
/// A building that defends the base; it is the only kind that can be stowed.
/// </summary>
public class DefenseBuildingData : BuildingData {
	public int defensePoints;
}
