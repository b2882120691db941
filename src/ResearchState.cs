using System;

/// <summary>
/// The research running in the player's tech building.
/// </summary>
public class ResearchState {
	public string techId;
	public DateTime startTime;
	/// <summary>
	/// Seconds the research takes.
	/// </summary>
	public int duration;

	public bool IsRunningAt(DateTime time) {
		return startTime.AddSeconds(duration) > time;
	}
}
