using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A map object's health: it takes damage and healing, and is dead at zero.
/// </summary>
public class DamageReceiver : MonoBehaviour
{
	public long Health { get; private set; }
	public long MaxHealth { get; private set; }
	public List<string> heroStatuses = new List<string>();

	/// <summary>
	/// Where the health bar floats, above the object.
	/// </summary>
	public Transform HealthbarMount { get; private set; }

	public bool IsDead
	{
		get { return Health <= 0; }
	}

	void Awake()
	{
		HealthbarMount = new GameObject("HealthbarMount").transform;
		HealthbarMount.SetParent(transform, false);
		HealthbarMount.localPosition = new Vector3(0, 2, 0);
	}

	public bool IsAtMaxHealth()
	{
		return Health >= MaxHealth;
	}

	public void SetHealth(long health, long maxHealth)
	{
		MaxHealth = maxHealth;
		Health = Math.Min(health, maxHealth);
	}

	public void TakeDamage(long amount)
	{
		Health = Math.Max(0, Health - amount);
	}

	public void TakeHealing(long amount)
	{
		if (!IsDead)
		{
			Health = Math.Min(MaxHealth, Health + amount);
		}
	}

	public void CancelHeroStatusesOnHeroAbilityUsage()
	{
		heroStatuses.Clear();
	}
}
