using System.Collections.Generic;

/// <summary>
/// A recorded battle for replay.
/// </summary>
public class ReplayPlaybackData {
	public List<string> commands = new List<string>();
}
