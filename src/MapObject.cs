using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Anything that stands on the map and belongs to a team: its center square, tags, and the damage
/// receiver and projectile target it carries.
/// </summary>
public class MapObject : MonoBehaviour
{
	public int TeamID { get; set; }
	public IntVector2 Center { get; set; }
	public List<string> tags = new List<string>();

	public DamageReceiver DamageReceiver
	{
		get { return GetComponent<DamageReceiver>(); }
	}

	public ProjectileTarget ProjectileTarget
	{
		get { return GetComponent<ProjectileTarget>(); }
	}

	public bool HasTag(string tag)
	{
		return tags.Contains(tag);
	}

	public int SquaredDistanceToTarget(MapObject target)
	{
		return (target.Center - Center).SqrMagnitude;
	}
}
