/// <summary>
/// The kind of scene a map object is created for.
/// </summary>
public enum SceneType {
	BASE_BUILDING,
	COMBAT
}
