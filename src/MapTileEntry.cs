using UnityEngine;

public struct TileEntry
{
    public int tileIndex;
    public int tileRotation;
    public TileEntry(int index, int rot)
    {
        tileIndex = index;
        tileRotation = rot;
    }
}


public struct MapTileEntry
{

    public int type;

    public GameObject tileObject;
    public TileEntry tileEntry;
     
    public MapTileEntry(int terrainType, GameObject mapTileObject, TileEntry mapTileEntry)
    {
        type = terrainType;
        tileObject = mapTileObject;  // Please note that this doesn't instantiate, you gotta do that
        tileEntry = mapTileEntry;
    }
    
    /// <summary>
    /// This is a struct, so call Set on the stored field or array element. On a copy, the old
    /// object is destroyed but the stored entry still refers to it.
    /// </summary>
    public void Set(int terrainType, GameObject mapTileObject, TileEntry mapTileEntry)
    {
        type = terrainType;
        if (tileObject != null) GameObject.Destroy(tileObject);
        tileObject = mapTileObject;  // Please note that this doesn't instantiate, you gotta do that
        tileEntry = mapTileEntry;
    }
    
}
