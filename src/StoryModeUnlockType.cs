/// <summary>
/// Kinds of story-mode unlock, numbered explicitly: troop, ability or building.
/// </summary>
public enum StoryModeUnlockType
{
    TROOP = 0,
    ABILITY = 1,
    BUILDING = 2
}
