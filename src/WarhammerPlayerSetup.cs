/// <summary>
/// Declares shared battle types: delegates for camera movement, resource load errors, peer-to-peer
/// syn-ack handling, creature updates and typed player messages, plus a player record holding an ID
/// and name, and enums for load errors, square visual display, ad types and ad failure reasons.
/// </summary>
public delegate void OnCameraMoved(float totalDistance, UnityEngine.Vector3 lastDelta);
public delegate void OnResourceLoadErrorDelegate(ResourceLoadError loadError);

public enum ResourceLoadError
{
    ErrorOpeningFile,
    CouldNotFindFile,
    NotInBundle
}

/// <summary>
/// A player of a battle.
/// </summary>
public class WarhammerPlayerSetup
{
    public string playerId;
    public string playerName;
}

public delegate void P2PSynAckHandler(Multiplex.Connect.Player player, WarhammerPlayerSetup setup, int ackCode);
public delegate void UpdatedPlayerCreatureEvent(PlayerCreature creature);
/// <summary>
/// Generic over the message payload, so one delegate shape serves each message content type.
/// </summary>
public delegate void PlayerMessageHandler<T>(Multiplex.Connect.Player player, T content);

public enum SquareVisualsDisplayType
{
    WALKABLE,
    TERRAIN,
    POLY_INDEX
}

public enum UnityAdType
{
    NONE,
    speedUpTroops,
    speedUpBuildings,
    speedUpResearch,
    superArcheoTechCache,
    bonusRewards,
    refreshPlayer,
    forge,
    stimpackReward,
    speedUpHeroRevival,
    freeHeroRollReward
}

public enum UnityAdFailureReason
{
    AD_SYSTEM_NOT_READY,
    FAILED_TO_LOAD_AD,
    AD_STOPPED_EARLY
}
