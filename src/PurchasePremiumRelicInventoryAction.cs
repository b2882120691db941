using System;

/// <summary>
/// Buys the next premium relic inventory slot with machine spirit, at the price the definitions give.
/// </summary>
public class PurchasePremiumRelicInventoryAction : ServerAction
{
	public override bool Apply(PlayerStateData player, SavedPlacementData placements, DateTime serverTime)
	{
		var prices = GameDataManager.Instance.premiumRelicSlotPrices;
		int bought = player.config.premiumRelicSlots;
		if (bought >= prices.Count || player.config.machineSpiritPoints < prices[bought])
		{
			return false;
		}
		player.config.machineSpiritPoints -= prices[bought];
		player.config.premiumRelicSlots++;
		return true;
	}

	public override string ToString()
	{
		return "PurchasePremiumRelicInventoryAction";
	}
}
