using UnityEngine;

/// <summary>
/// Where projectiles and effects aimed at a map object land.
/// </summary>
public class ProjectileTarget : MonoBehaviour
{
	public Transform MyTransform
	{
		get { return transform; }
	}
}
