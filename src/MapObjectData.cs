using System;
using UnityEngine;

/// <summary>
/// The definition of an object placed on a map, whose prefabs live under path.
/// </summary>
public abstract class MapObjectData
{
	public string path;

	public abstract GameObject GetPrefab(string requestedFaction, string requestedLegion);

	public abstract void GetPrefab(string requestedFaction, string requestedLegion, string objectId, Action<UnityEngine.Object, string> onComplete);
}
