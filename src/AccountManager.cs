using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's account figures that come from the state: defense points and the relic inventory, whose
/// changes it announces.
/// </summary>
public class AccountManager : MonoBehaviour, IPlayerStateChangedListener
{
	public static AccountManager Instance { get; private set; }

	public int DefensePoints { get; private set; }

	public event Action relicInventoryUpdated;
	public event Action<int> relicInventorySizeUpdated;

	string lastRelics;
	int lastSize;

	PlayerConfig Config
	{
		get { return PlayerStateManager.Instance.Data.config; }
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		lastRelics = JsonConvert.SerializeObject(Config.relics);
		lastSize = InventorySize;
		PlayerStateManager.Instance.Data.AddListener(this);
	}

	public void OnPlayerStateChanged()
	{
		string relics = JsonConvert.SerializeObject(Config.relics);
		if (relics != lastRelics)
		{
			lastRelics = relics;
			if (relicInventoryUpdated != null)
			{
				relicInventoryUpdated();
			}
		}
		if (InventorySize != lastSize)
		{
			lastSize = InventorySize;
			if (relicInventorySizeUpdated != null)
			{
				relicInventorySizeUpdated(lastSize);
			}
		}
	}

	/// <summary>
	/// The level of the player's forge, 0 without one.
	/// </summary>
	int ForgeLevel
	{
		get { return PlayerStateManager.Instance.EnumeratedBuildingStates.Where(s => s.BuildingData != null && s.BuildingData.type == "forge").Select(s => s.BuildingData.level).DefaultIfEmpty(0).Max(); }
	}

	/// <summary>
	/// The relic slots the forge level opens, plus the premium slots bought.
	/// </summary>
	public int InventorySize
	{
		get
		{
			List<int> slots = GameDataManager.Instance.relicSlotsByForgeLevel;
			return slots[Math.Min(ForgeLevel, slots.Count - 1)] + Config.premiumRelicSlots;
		}
	}

	public List<RelicInfo> GetTotalInventoryListSortedByRarity()
	{
		return Config.relics.OrderByDescending(r => r.rarity).ToList();
	}

	public int getNumOpenInventorySpots()
	{
		return Math.Max(0, InventorySize - Config.relics.Count);
	}

	/// <summary>
	/// For each slot a higher forge level opens, that level.
	/// </summary>
	public List<int> getForgeLevelsForRemainingInventorySpots()
	{
		List<int> slots = GameDataManager.Instance.relicSlotsByForgeLevel;
		var levels = new List<int>();
		for (int level = ForgeLevel + 1; level < slots.Count; level++)
		{
			levels.AddRange(Enumerable.Repeat(level, slots[level] - slots[level - 1]));
		}
		return levels;
	}

	public bool hasPurchasedMaxPremiumRelicInventorySlots()
	{
		return Config.premiumRelicSlots >= GameDataManager.Instance.premiumRelicSlotPrices.Count;
	}

	public int getNextPremiumRelicInventoryPrice()
	{
		return hasPurchasedMaxPremiumRelicInventorySlots() ? 0 : GameDataManager.Instance.premiumRelicSlotPrices[Config.premiumRelicSlots];
	}

	public bool CanAffordMachineSpiritCost(int cost)
	{
		return Config.machineSpiritPoints >= cost;
	}

	/// <summary>
	/// The sum of the defense points of the defense buildings placed in the base.
	/// </summary>
	public void UpdateDefensePoints()
	{
		DefensePoints = PlayerStateManager.Instance.EnumeratedBuildingStates.Select(s => s.BuildingData as DefenseBuildingData).Where(d => d != null).Sum(d => d.defensePoints);
	}
}
