/// <summary>
/// Two values.
/// </summary>
public class Pair<TA, TB>
{
	public TA a;
	public TB b;

	public Pair(TA a, TB b)
	{
		this.a = a;
		this.b = b;
	}
}
