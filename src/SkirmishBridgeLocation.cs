/// <summary>
/// Two bridge placements for skirmish maps, with Central as zero.
/// </summary>
public enum SkirmishBridgeLocation
{
    Central,
    Outer
}
