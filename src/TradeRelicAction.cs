/*
 * Removes the relic with the stored id from the player's relics and adds its sale value to the
 * count for that shard type; Apply returns false when no relic has the id.
 */
using System;

/// <summary>
/// Trades a relic for its shard value.
/// </summary>
public class TradeRelicAction : ServerAction
{
	readonly string relicId;

	public TradeRelicAction(RelicInfo relic)
	{
		relicId = relic._id;
	}

	public override bool Apply(PlayerStateData player, SavedPlacementData placements, DateTime serverTime)
	{
		RelicInfo relic = player.config.relics.Find(r => r._id == relicId);
		if (relic == null)
		{
			return false;
		}
		Pair<ShardTypes, int> value = GameDataManager.Instance.getSaleValueForRelic(relic);
		player.config.relics.Remove(relic);
		int shards;
		// A shard type the player does not hold yet starts from 0.
		player.config.shards.TryGetValue(value.a, out shards);
		player.config.shards[value.a] = shards + value.b;
		return true;
	}

	public override string ToString()
	{
		return "TradeRelicAction " + relicId;
	}
}
