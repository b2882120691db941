using UnityEngine;

/// <summary>
/// Where a hero's weapon visuals aim, and whether that is a shield hit.
/// </summary>
public class TacticWeaponVizHack : MonoBehaviour
{
	public IntVector2 aimPosition;
	public bool aimsAtShield;

	public void StorePosition(IntVector2 position, bool isShieldHit)
	{
		aimPosition = position;
		aimsAtShield = isShieldHit;
	}
}
