/// <summary>
/// Two zone state modes, Min at zero and Max at one.
/// </summary>
public enum ZoneStateMode
{
	Min = 0,
	Max = 1
}
