/// <summary>
/// What a scheduled event acts on.
/// </summary>
public class ScheduledEventState
{
	public object Focus { get; private set; }

	public ScheduledEventState(object focus)
	{
		Focus = focus;
	}
}
