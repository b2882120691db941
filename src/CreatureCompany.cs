/// <summary>
/// The group a creature is deployed with, and the troop slot it came from.
/// </summary>
public class CreatureCompany
{
	public int slot;
}
