/// <summary>
/// One bonus of a relic: an amount of an implementation type, for units of a type or tag (or all when
/// target is null).
/// </summary>
public class RelicBonus
{
	public RelicImplementationType type;
	public int amount;
	public string target;

	public override string ToString()
	{
		return "+" + amount + " " + type + (target == null ? "" : " (" + target + ")");
	}
}
