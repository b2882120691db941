/// <summary>
/// Reports how a path destination update changed its nodes, or that it failed.
/// </summary>
public enum PathDestinationUpdateResult
{
	ChangedLastNode,
	AddedNewLastNode,
	ChangedLastAndAddedNew,
	Failed
}
