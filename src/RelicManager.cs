using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The relics each team brought into the battle; RelicSetVersion changes whenever they do.
/// </summary>
public class RelicManager : MonoBehaviour
{
	public static RelicManager Instance { get; private set; }

	public int RelicSetVersion { get; private set; }

	readonly Dictionary<int, List<RelicInfo>> relicsInPlay = new Dictionary<int, List<RelicInfo>>();

	void Awake()
	{
		Instance = this;
	}

	public void SetRelicsInPlay(int team, List<RelicInfo> relics)
	{
		relicsInPlay[team] = relics;
		RelicSetVersion++;
	}

	/// <summary>
	/// baseAmount plus the bonuses of either implementation type (the second unless NONE) on the team's
	/// relics equipped to the unit's slot that target the unit's type, one of its tags, or every unit.
	/// </summary>
	public static int GetTotalBonuses(int baseAmount, string unitType, List<string> tags, int slot, RelicImplementationType type, RelicImplementationType alsoType, int team)
	{
		List<RelicInfo> relics;
		if (Instance == null || !Instance.relicsInPlay.TryGetValue(team, out relics))
		{
			return baseAmount;
		}
		return baseAmount + relics.Where(r => r.slot == slot).SelectMany(r => r.bonuses)
			.Where(b => (b.type == type || (alsoType != RelicImplementationType.NONE && b.type == alsoType)) && (b.target == null || b.target == unitType || tags.Contains(b.target)))
			.Sum(b => b.amount);
	}
}
