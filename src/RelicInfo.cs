using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A relic the player owns: its rarity and bonuses, and the troop slot it is equipped to (-1 for none).
/// </summary>
public class RelicInfo
{
	public string _id;
	public string name;
	public string icon;
	public RELIC_RARITY rarity;
	public int slot = -1;
	public List<RelicBonus> bonuses = new List<RelicBonus>();

	public string rarityAsDisplayString
	{
		get { return "RARITY_" + rarity; }
	}

	public Texture2D GetOurIcon()
	{
		return ResourceManager.Load<Texture2D>("Icons/Relics/" + icon);
	}

	public int GetRarityColourIndex()
	{
		return GetColourIndexForRarity(rarity);
	}

	public static int GetColourIndexForRarity(RELIC_RARITY rarity)
	{
		return (int)rarity;
	}

	public override string ToString()
	{
		return name;
	}
}
