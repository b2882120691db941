using System.Collections.Generic;

/// <summary>
/// Builds the game's analytics events and hands them to the analytics service.
/// </summary>
public static class WHDAAnalyticsEventBuilder
{
	public static void SendPremiumCurrencyPromptEvent(PlayerStateData player, WHDAAnaltycs.PremiumCurrencySpendPrompt prompt)
	{
		AnalyticsService.LogEvent("premium_currency_prompt", new Dictionary<string, object> {
			{ "faction", player.config.faction },
			{ "price", prompt.price },
			{ "item", prompt.item },
			{ "location", prompt.location },
			{ "balance", prompt.balance },
			{ "accepted", prompt.accepted }
		});
	}
}
