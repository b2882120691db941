/// <summary>
/// A piece of rubble placed on a map.
/// </summary>
public class RubblePlacement {
	public string rubbleId;
	public IntVector2 position;
	public string uid;
	public bool isRotated;
}
