using System.Collections.Generic;

/// <summary>
/// The definition of a troop (or hero) type at one level, from Assets/Data.
/// </summary>
public class CombatUnitData
{
	public string id;
	public string type;
	public int level;
	public int health;
	public int armor;
	public int movementSpeed;
	public bool isFlying;
	public List<WeaponData> weaponData = new List<WeaponData>();
	/// <summary>
	/// Settings of the unit's controller script, in the layout that script reads.
	/// </summary>
	public string extraData;
	public List<string> tags = new List<string>();
	/// <summary>
	/// The CreatureController type a spawned unit gets.
	/// </summary>
	public string script;
}
