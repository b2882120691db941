/*
 * Groups the enumerations that describe promotions: when a popup shows, which clock times it, what
 * completes it, how its parameters and redirects are picked, which item icons it shows, and the
 * charge bars with their restrictions. Each enum starts with NONE equal to zero, so a
 * default-initialised field reads as NONE.
 */
namespace PromoTypes
{
    public enum PopupOn
    {
        NONE = 0,
        /// <summary>
        /// Later values count up from NONE, so NOW is 1 and DEFEAT is 6.
        /// </summary>
        NOW,
        HOMEBASE,
        LOGIN,
        BATTLEEND,
        VICTORY,
        DEFEAT
    }

    public enum TimeType
    {
        NONE = 0,
        LOCAL,
        GLOBAL
    }

    public enum CompletedWhenType
    {
        NONE = 0,
        EXPIRED,
        POPUP,
        PRESS_BUTTON,
        TREASURY_PURCHASE,
        TRANSACTIONS_COMPLETE
    }

    public enum ParameterType
    {
        NONE = 0,
        CONSTANT,
        SHARDS,
        INTERPOLATION_MODIFIER,
        TREASURY,
        ARCHEOTECH_CACHE,
        HERO,
        DEFENSE_BUILDING_COST_MODIFIER
    }

    public enum Redirect
    {
        NONE = 0,
        WORLD_MAP,
        HOME_BASE,
        TREASURY,
        SKIRMISH,
        FACEBOOK,
    }

    public enum PopupItemIconType
    {
        NONE = 0,
        POWER,
        MUNITIONS,
        MACHINE_SPIRIT,
        LESSER_SHARDS,
        GREATER_SHARDS,
        FLAWLESS_SHARDS,
        ALLY_SEALS,
        LEGION_FAVOUR,
        RELIC_INFO
    }
    /// <summary>
    /// Values count up from zero in declaration order, so TURRETS_DESTROYED is 12, and inserting a
    /// member shifts every later value.
    /// </summary>
    public enum ChargeBarType
    {
        NONE = 0,
        DROP_ASSAULT_VICTORIES,
        PVP_DROP_ASSAULT_VICTORIES,
        BOJECTIVE_VICTORIES,
        SKIRMISH_VICTORIES,
        SKIRMISHES,
        CONSECUTIVE_DROP_ASSAULT_VICTORIES,
        CONSECUTIVE_PVP_DROP_ASSAULT_VICTORIES,
        CONSECUTIVE_BOJECTIVES,
        CONSECUTIVE_SKIRMISH_VICTORIES,
        TACTICS_USED,
        BUILDINGS_DESTROYED,
        TURRETS_DESTROYED
    }
    public enum ChargeBarRestriction
    {
        NONE = 0,
        LIMITED_TROOPS_DEPLOYED,
        REQUIRED_TROOPS_DEPLOYED,
        LIMITED_TROOPS_DESTROYING,
        MAX_TROOPS_LOST,
        LIMITED_TACTICS_DEPLOYED,
        REQUIRED_TACTICS_DEPLOYED,
        MAX_RZ_DEPLOYED,
        MAX_BATTLE_TIME,
        FINAL_ENERGY
    }
}
