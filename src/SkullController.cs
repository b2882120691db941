using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An Archmagos's skulls: each flies to the health bar of the ally it heals and back. Which map objects
/// any skull targets is kept for all of them.
/// </summary>
public class SkullController : MonoBehaviour
{
	static readonly HashSet<MapObject> targets = new HashSet<MapObject>();

	public CombatUnitData troopData;
	/// <summary>
	/// Squares per logic step.
	/// </summary>
	public float skullSpeed;
	readonly List<Transform> skulls = new List<Transform>();
	readonly List<Transform> destinations = new List<Transform>();

	public void SetTroopData(CombatUnitData data)
	{
		troopData = data;
	}

	public void SetSkullSpeed(float speed)
	{
		skullSpeed = speed;
	}

	void Prepare(int skull)
	{
		while (skulls.Count <= skull)
		{
			var made = new GameObject("Skull" + skulls.Count).transform;
			made.SetParent(transform, false);
			skulls.Add(made);
			destinations.Add(transform);
		}
	}

	public void MoveToTarget(int skull, Transform target)
	{
		Prepare(skull);
		destinations[skull] = target;
	}

	public void Return(int skull)
	{
		Prepare(skull);
		destinations[skull] = transform;
	}

	public void OnDeath()
	{
		foreach (Transform skull in skulls)
		{
			Destroy(skull.gameObject);
		}
		skulls.Clear();
		destinations.Clear();
	}

	void Update()
	{
		float reach = skullSpeed * ExecutionManager.STEPS_PER_SECOND * Time.deltaTime;
		for (int i = 0; i < skulls.Count; i++)
		{
			Vector3 target = (destinations[i] == null ? transform : destinations[i]).position;
			Vector3 step = target - skulls[i].position;
			skulls[i].position = step.magnitude <= reach ? target : skulls[i].position + step.normalized * reach;
		}
	}

	public static void AddSkullTarget(MapObject target)
	{
		targets.Add(target);
	}

	public static void RemoveSkullTarget(MapObject target)
	{
		targets.Remove(target);
	}

	public static bool IsTargettedByASkull(MapObject target)
	{
		return targets.Contains(target);
	}
}
