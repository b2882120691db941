using UnityEngine;

/// <summary>
/// A shield projected around a map object: squares within shieldSize of its center are covered.
/// </summary>
public class ShieldSource : MonoBehaviour
{
	public MapObject mapObject;
	public int shieldSize;
}
