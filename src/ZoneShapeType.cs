using UnityEngine;

/// <summary>
/// Zone shapes with fixed values: none, circle or line.
/// </summary>
public enum ZoneShapeType
{
	NONE = 0,
	CIRCLE = 1,
	LINE = 2
}
