/// <summary>
/// Four modes a map tool can be set to, TerrainBrush being zero.
/// </summary>
public enum MapToolMode
{
	TerrainBrush,
	Buildings,
	Upgrade,
	Eraser
}
