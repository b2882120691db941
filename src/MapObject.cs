using UnityEngine;

/// <summary>
/// Anything that stands on the map and belongs to a team.
/// </summary>
public class MapObject : MonoBehaviour {
	public int TeamID { get; set; }
}
