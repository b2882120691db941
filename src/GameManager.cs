using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle: which team is the local player's, and each player's hero.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance { get; private set; }

	public int MyTeamIndex { get; set; }

	readonly Dictionary<int, CreatureController> heroes = new Dictionary<int, CreatureController>();

	void Awake()
	{
		Instance = this;
	}

	public void SetHero(int player, CreatureController hero)
	{
		heroes[player] = hero;
	}

	public CreatureController GetHeroForPlayer(int player)
	{
		CreatureController hero;
		return heroes.TryGetValue(player, out hero) ? hero : null;
	}
}
