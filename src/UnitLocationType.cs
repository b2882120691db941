/// <summary>
/// Byte-sized bit flags: Ground is 1, Air is 2, and Both combines them as 3.
/// </summary>
[System.Flags]
public enum UnitLocationType : byte
{
    None = 0,
    Ground = 1,
    Air = 2,
    Both = Ground | Air
}
