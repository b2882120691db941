/*
 * Spell objects and their sound and particle feedback. Initialize records the ability, owner and
 * delay, then OnInitialized may move the spell through AbilityPositionRedirect and starts the
 * initial FX. For hero abilities it also checks for blocking shields, positions the hero's weapon
 * visual and schedules the end of the hero's ability. OnActivated, OnAfterEffect and
 * OnVisStateChanged are for subclasses to call and forward to a SpellFX on the same object when
 * one exists. ScheduleCleanup destroys the object once a minimum time has passed and SpellFX
 * reports no sound still playing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public abstract class SpellBase : MonoBehaviour
{
	public AbilityAtLevel AbilityData { get; protected set; }
	public int OwnerID { get; protected set; }
	public abstract void ExecuteAtPoint(IntVector2 position);

	protected SpellFX fxSystem;
	protected uint additionalDelay;

	// when this object is targetted at a shield we need to redirect it to the shield square to damage it
	protected IntVector2? shieldIntersectionPoint = null;
	// availability to redirect damage and who
	protected DamageRedirectionInstance? damageRedirect = null;
	protected bool setupVisuals = false;

	protected virtual void Awake()
	{
		// Fetched in Awake so it exists before Initialize runs; every forward checks it for null.
		fxSystem = GetComponent<SpellFX>();
	}

	public virtual void Initialize(AbilityAtLevel ability, int owner, IntVector2 pos, uint extraDelay = 0)
	{
		AbilityData = ability;
		OwnerID = owner;
		additionalDelay = extraDelay;

		OnInitialized(pos);

		// Runs after OnInitialized, so for these abilities the hero's center replaces any
		// redirected position set there.
		if (ability.centerFXOnHero)
		{
			CreatureController hero = GameManager.Instance.GetHeroForPlayer(owner);
			if (hero != null)
			{
				transform.position = new Vector3(hero.Center.x, 0, hero.Center.y);
			}
		}
	}

	protected void OnInitialized(IntVector2 pos)
	{
		// Subclasses can move the target point; the transform moves only when the point changed,
		// and the redirected point feeds every shield and hero check below.
		IntVector2 redirectPos = AbilityPositionRedirect(pos);
		if (redirectPos != pos)
		{
			pos = redirectPos;
			transform.position = new Vector3(redirectPos.x, 0 , redirectPos.y);
		}
		
		if (fxSystem != null)
		{
			fxSystem.OnInitialized();
		}

		if (AbilityData.IsHeroAbility == true)
		{
			CreatureController heroCC = GameManager.Instance.GetHeroForPlayer(OwnerID);
			if (heroCC != null)
			{
				// hero ability check for shields
				if (AbilityData.IsBlockedByShield && AbilityData.IsHeroAbility)
				{
					// A shield in the hero's way sets damageRedirect. The impact point is then
					// derived from the shield's center and size, the hero's center and the target
					// point, falling back to the target point, and the spell's child objects are
					// destroyed.
					damageRedirect = Map.Instance.CheckForShieldOnSquare(OwnerID, pos, heroCC.Center, heroCC.IsFlying);
					// get the right shield intersection
					if (damageRedirect != null)
					{
						shieldIntersectionPoint = IntVector2.GetClosestPointOnCircleEdgeOrSpecificDistanceSquaresIfInsideCircle(damageRedirect.ShieledSource().mapObject.Center, damageRedirect.Value.shieldSize, heroCC.Center, pos, 2)?? pos;
						ComplexGuiUtilities.destoryAllChildren(transform);
					}
				}

				IntVector2? lookAtTarget = null;
				if (AbilityData.lookAtTarget == true)
				{
					lookAtTarget = pos;
				}
				TacticWeaponVizHack twvh = heroCC.GetComponent<TacticWeaponVizHack>();
				if (twvh != null)
				{
					// The weapon visual gets the shield impact point when blocked, otherwise the
					// target point, with a flag saying which.
					twvh.StorePosition(shieldIntersectionPoint ?? pos, shieldIntersectionPoint != null);
					setupVisuals = true;
				}
				heroCC.OnHeroAbilityUsed(AbilityData.tacticAnimationSteps, lookAtTarget, AbilityData.clearBeacon);
				// The hero's ability end fires after the longer of duration and animation steps,
				// so duration 30 with 45 animation steps gives 45.
				ExecutionManager.Instance.EnqueueScheduledEvent((state) => { (state.Focus as CreatureController).OnHeroAbilityEnded(); }, new ScheduledEventState(heroCC), (uint)Mathf.Max(AbilityData.Duration, AbilityData.tacticAnimationSteps));
			}
		}
		else if (AbilityData.IsBlockedByShield)
		{
			damageRedirect = Map.Instance.CheckForShieldOnSquare(OwnerID, pos, null);
		}
	}

	protected virtual IntVector2 AbilityPositionRedirect(IntVector2 inputPosition)
	{
		return inputPosition;
	}

	protected virtual void OnActivated()
	{
		if (fxSystem != null)
		{
			fxSystem.OnActivated();
		}

		if (AbilityData.IsHeroAbility == true)
		{
			CreatureController heroCC = GameManager.Instance.GetHeroForPlayer(OwnerID);
			if (heroCC != null && heroCC.DamageReceiver != null)
			{
				heroCC.DamageReceiver.CancelHeroStatusesOnHeroAbilityUsage();
			}

			// Impact effects play at activation, using the point found in OnInitialized.
			if (shieldIntersectionPoint != null)
			{
				ObjectEffects.PlayShieldImpactEffects(shieldIntersectionPoint.Value, heroCC != null && heroCC.IsFlying);
			}
		}
	}

	protected void OnAfterEffect()
	{
		if (fxSystem != null)
		{
			fxSystem.OnAfterEffect();
		}
	}

	protected void OnVisStateChanged(int visState)
	{
		if (fxSystem != null)
		{
			fxSystem.SetVisState(visState);
		}
	}

	protected void ScheduleCleanup(float minTime)
	{
		StartCoroutine(CleanupRoutine(minTime));
	}

	private IEnumerator<object> CleanupRoutine(float minTime)
	{
		yield return new WaitForSeconds(minTime);
		// After the minimum wait it polls once per frame until SpellFX reports no sound left, and
		// goes straight on when there is no SpellFX. The object is then destroyed half a second
		// later.
		while (fxSystem != null && fxSystem.HasPlayingAudioSource)
		{
			yield return null;
		}

		Destroy(gameObject, 0.5f);
	}
}

public class SpellFX : MonoBehaviour
{
	[SerializeField]
	private AudioSource audioSource;
	[SerializeField]
	private AudioClip[] clipsOnInitialized;
	[SerializeField]
	private AudioClip[] clipsOnActivated;
	[SerializeField]
	private AudioClip[] clipsOnAfterEffect;

	[SerializeField]
	private ParticleSystem particleSystemOnInitialized;
	[SerializeField]
	private ParticleSystem particleSystemOnActivated;

	[SerializeField]
	public GameObject[] visStates;

	/// <summary>
	/// Seconds until the longest one-shot clip started so far ends; Update counts it down each
	/// frame, and it may go negative.
	/// </summary>
	private float oneShotClipRemaining;
	private int _curState = -1;
	
	private static AudioClip PickClip(AudioClip[] pickSpace)
	{
		if (pickSpace == null) { return null; }
		if (pickSpace.Length < 1) { return null; }
		// Unity's integer Random.Range excludes the upper bound, so the index always falls inside
		// the array.
		return pickSpace[UnityEngine.Random.Range(0, pickSpace.Length)];
	}

	private void PlayRandomClip(AudioClip[] pickSpace)
	{
		if (audioSource == null) { return; }
		AudioClip clip = PickClip(pickSpace);
		if (clip == null) { return; }

		// Only a longer clip extends the timer: with 1.5 s remaining, a 1.0 s clip leaves it at
		// 1.5.
		if (clip.length > oneShotClipRemaining)
		{
			oneShotClipRemaining = clip.length;
		}

		audioSource.PlayOneShot(clip);
	}

	public void OnInitialized()
	{
		PlayRandomClip(clipsOnInitialized);

		if (particleSystemOnInitialized != null)
		{
			particleSystemOnInitialized.Play();
		}
	}

	public void OnActivated()
	{
		PlayRandomClip(clipsOnActivated);

		if (particleSystemOnActivated != null)
		{
			particleSystemOnActivated.Play();
		}
	}

	public void OnAfterEffect()
	{
		PlayRandomClip(clipsOnAfterEffect);
	}

	public void SetVisState(int state)
	{
		// The current state is turned off first; an index past the end leaves every state off
		// while _curState keeps the old index.
		if (_curState != -1)
		{
			visStates[_curState].SetActive(false);
		}

		if (state >= visStates.Length)
		{
			return;
		}

		visStates[state].SetActive(true);
		_curState = state;
	}

	void Update()
	{
		oneShotClipRemaining -= Time.deltaTime;
	}

	public bool HasPlayingAudioSource
	{
		get
		{
			// True while the source reports playing or the one-shot timer has not run out;
			// CleanupRoutine waits on this.
			return audioSource != null && (audioSource.isPlaying || oneShotClipRemaining > 0.0f);
		}
	}
}
