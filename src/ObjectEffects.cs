using UnityEngine;

/// <summary>
/// Effects played on map objects.
/// </summary>
public static class ObjectEffects
{
	public static void PlayShieldImpactEffects(IntVector2 position, bool inAir)
	{
		ParticleManager.Instance.playParticleSystem(inAir ? "FX_shield_impact_air" : "FX_shield_impact", new Vector3(position.x, inAir ? 2 : 0, position.y), Vector3.zero);
	}
}
