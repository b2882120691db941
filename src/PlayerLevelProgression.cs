/*
 * A per-level bonus record keyed by its level number. Any reference to it fails to compile.
 */
using System;

[Obsolete("Unused", true)]
public class PlayerLevelProgression : ICSVParseable
{
    public int level;
    public int bonusMaxEnergy;
    public int bonusBloodstones;
    public int bonusMaxFriends;

    public string GetID()
    {
        return level.ToString();
    }
}
