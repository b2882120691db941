using System;

/// <summary>
/// An attack on the player's base, as the activity log keeps it.
/// </summary>
public class ActivityLogEntry {
	public DateTime time;
	public bool baseDestroyed;
}
