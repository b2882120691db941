using System;

/// <summary>
/// The work a progress bar shows: whose it is, its icon, and when it started and for how long.
/// </summary>
public class ProgressBarState
{
	public string objectGUID;
	public string iconPath;
	public DateTime startTime;
	public TimeSpan duration;

	public ProgressBarState(string objectGUID, string iconPath, DateTime startTime, TimeSpan duration)
	{
		this.objectGUID = objectGUID;
		this.iconPath = iconPath;
		this.startTime = startTime;
		this.duration = duration;
	}

	public TimeSpan timeRemaining
	{
		get
		{
			TimeSpan left = startTime + duration - ServerInterface.Instance.ServerTime;
			return left > TimeSpan.Zero ? left : TimeSpan.Zero;
		}
	}
}
