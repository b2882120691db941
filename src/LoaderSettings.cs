/// <summary>
/// What BaseLoader loads: a zone's placements (zoneStateID), or the player's own base when it is null,
/// on the map environment named environmentConfig.
/// </summary>
public class LoaderSettings {
	public string zoneStateID;
	public string environmentConfig;
}
