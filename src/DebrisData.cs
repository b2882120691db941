/// <summary>
/// Rubble on a map; its id is also its type.
/// </summary>
public class DebrisData : BuildingData {
	/// <summary>
	/// "Stone" or "Metal": which tap sound it makes.
	/// </summary>
	public string materialType;
}
