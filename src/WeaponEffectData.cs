/*
 * Describes a weapon's visual and audio effects as serializable data that Unity can store and show
 * in the inspector. Effects are mostly referenced by name rather than object, and three flags say
 * when ground or impact effects switch between allies and enemies or loyalist and traitor.
 */
using UnityEngine;
public enum WeaponBehavior { Standard, Pair, Toggle, None, StatusEffect }
	
[System.Serializable]
public struct WeaponEffectData {
	public string weaponType;
	public GameObject	fireEffect;
	public string 		projectileEffectName;
	public string 		muzzleEffectName;
	public string 		impactEffectName;
	public string		overshootEffectName;
	public string		chargeEffectName;
	public string		groundEffectName;
	public bool			groundEffectShouldChangeForAlliesVsEnemies;
	public bool			groundEffectShouldChangeForLoyalistVsTraitor;
	public bool			impactEffectShouldChangeForLoyalistVsTraitor;

	public Transform[] 	fireSpawnLocations;

	public AudioClip[]	fireSounds;
	public AudioClip[]	impactSounds;
	public AudioClip[]	chargeSounds;

	public Vector2		startEffectDelayRange;//ms
	public float 		fireSoundDelay;
	public float		fireDuration;//ms
}
