/// <summary>
/// Contexts in which a unit can be displayed, with NONE as zero.
/// </summary>
public enum UnitDisplayContext
{
    NONE,
    SCRIPTORUM,
    WARLORD_THRONE
}
