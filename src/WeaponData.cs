/// <summary>
/// A unit's weapon.
/// </summary>
public class WeaponData
{
	public int damagePerShot;
	public int critChance;
}
