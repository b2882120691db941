using UnityEngine;

/// <summary>
/// A tag that floats over a building.
/// </summary>
public class BuildingTag : MonoBehaviour
{
}
