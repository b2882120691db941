using UnityEngine;

/// <summary>
/// A kind of shard, the currency relics trade for.
/// </summary>
public class ShardData
{
	public string icon;

	public Texture2D GetIcon()
	{
		return ResourceManager.Load<Texture2D>("Icons/Shards/" + icon);
	}
}
