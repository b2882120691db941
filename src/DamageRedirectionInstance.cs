/// <summary>
/// A shield that takes the damage aimed at a square it covers.
/// </summary>
public struct DamageRedirectionInstance
{
	public int shieldSize;
	public ShieldSource source;
}
