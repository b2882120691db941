using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map and its story nodes.
/// </summary>
public class WorldMapController : MonoBehaviour {
	public static WorldMapController Instance { get; private set; }

	public List<GameObject> storyNodes = new List<GameObject>();

	void Awake() {
		Instance = this;
	}
}
