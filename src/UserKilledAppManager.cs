using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The local player's troops and heroes killed in battle, per rally zone, kept in case the app is killed
/// before the battle is reported.
/// </summary>
public class UserKilledAppManager : MonoBehaviour
{
	public static UserKilledAppManager Instance { get; private set; }

	public Dictionary<string, int> troopsKilled = new Dictionary<string, int>();
	public Dictionary<string, int> heroesKilled = new Dictionary<string, int>();

	void Awake()
	{
		Instance = this;
	}

	static void Count(Dictionary<string, int> counts, string rallyZone, int change)
	{
		int count;
		counts.TryGetValue(rallyZone, out count);
		counts[rallyZone] = count + change;
		if (counts[rallyZone] <= 0)
		{
			counts.Remove(rallyZone);
		}
	}

	public void AddTroopKilled(string rallyZone)
	{
		Count(troopsKilled, rallyZone, 1);
	}

	public void RemoveTroopKilled(string rallyZone)
	{
		Count(troopsKilled, rallyZone, -1);
	}

	public void AddHeroKilled(string rallyZone)
	{
		Count(heroesKilled, rallyZone, 1);
	}

	public void RemoveHeroKilled(string rallyZone)
	{
		Count(heroesKilled, rallyZone, -1);
	}
}
