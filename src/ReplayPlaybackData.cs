/// <summary>
/// A recorded battle for replay.
/// </summary>
public class ReplayPlaybackData
{
}
