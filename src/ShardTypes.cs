/// <summary>
/// Shard tiers from Lesser to Flawless, with NONE as the zero default.
/// </summary>
public enum ShardTypes
{
    NONE,
    Lesser,
    Greater,
    Flawless
}
