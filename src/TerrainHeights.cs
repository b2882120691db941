/// <summary>
/// Terrain height levels spaced by ten, from Normal at 0 to Cliff at 40.
/// </summary>
public enum TerrainHeights
{
    Normal = 0,
    Building = 10,
    BlockFlying = 20,
    Death = 30, 
    Cliff = 40
}
