/// <summary>
/// A building of a zone state: its type (a building definition's id), where it stands and its guid.
/// </summary>
public class BuildingInterpolationEntry
{
	public string guid;
	public string buildingType;
	public IntVector2 position;
}
