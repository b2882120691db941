using System;
using P31RestKit;
using UnityEngine;
using Com.P31.Union.RestModule.JsonData;

/**
 * A destructbale sized object that never gets destroyed
 * */
public class IndestructableSizedMapObjectData : MapObjectData
{
    /// <summary>
    /// Footprint size of the object on the map; the object itself is never destroyed.
    /// </summary>
    public int length;
    public int width;

    /**
     * Should just be for the summoning stones, this will have a level0 and loyalist prefab
     * */
    public override GameObject GetPrefab(string requestedFaction, string requestedLegion)
    {
        // Faction and legion are ignored: every request resolves to the Level0 Loyalist prefab
        // under this path.
        return ResourceManager.Load(path + "/Level0/Loyalist/Prefab") as GameObject;
    }

    public override void GetPrefab(string requestedFaction, string requestedLegion, string objectId, Action<UnityEngine.Object, string> onComplete)
    {
        // Loads synchronously and calls back at once, passing the object id through unchanged.
        UnityEngine.Object preloadedPrefab = ResourceManager.Load(path + "/Level0/Loyalist/Prefab");
        onComplete(preloadedPrefab, objectId);
    }
}
