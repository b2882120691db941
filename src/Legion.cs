/// <summary>
/// A legion a creature fights for.
/// </summary>
public class Legion
{
	public string id;
}
