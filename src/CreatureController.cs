using UnityEngine;

/// <summary>
/// A creature in battle: placed on the map as a map object of its team with the health its definition
/// gives, stepped by the ExecutionManager, and dead when its health reaches zero.
/// </summary>
public class CreatureController : MonoBehaviour
{
	protected CombatUnitData definition;
	protected CreatureCompany myGroup;
	protected IntVector2 offsetPosition;
	bool isDead;

	public MapObject MyMapObject { get; private set; }
	public int TeamID { get; private set; }
	public string RallyZoneID { get; private set; }
	public bool UsingHeroAbility { get; private set; }
	public IntVector2? LookTarget { get; private set; }
	/// <summary>
	/// Where the player last sent the hero, if anywhere.
	/// </summary>
	public IntVector2? Beacon { get; set; }

	public CombatUnitData Definition { get { return definition; } }
	public bool IsDead { get { return isDead; } }
	public IntVector2 Position { get { return MyMapObject.Center; } }
	public IntVector2 Center { get { return MyMapObject.Center; } }
	public IntVector2 CoarsePosition { get { return new IntVector2(Position.x / MapHelper.COARSE_SIZE, Position.y / MapHelper.COARSE_SIZE); } }
	public bool IsFlying { get { return definition.isFlying; } }
	public DamageReceiver DamageReceiver { get { return MyMapObject.DamageReceiver; } }

	/// <summary>
	/// Places the creature on the square it stands on.
	/// </summary>
	public virtual void SetCreature(Creature creature, int teamId, string rallyZoneId, CreatureCompany company = null)
	{
		definition = creature.Definition;
		TeamID = teamId;
		RallyZoneID = rallyZoneId;
		myGroup = company ?? new CreatureCompany();
		MyMapObject = gameObject.AddComponent<MapObject>();
		MyMapObject.TeamID = teamId;
		MyMapObject.Center = new IntVector2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
		MyMapObject.tags.AddRange(definition.tags);
		long health = creature.GetAdjustedStat("hitpoints");
		gameObject.AddComponent<DamageReceiver>().SetHealth(health, health);
		gameObject.AddComponent<ProjectileTarget>();
		Map.Instance.AddMapObject(MyMapObject);
		ExecutionManager.Instance.Register(this);
		if (definition is HeroData)
		{
			GameManager.Instance.SetHero(teamId, this);
		}
	}

	public virtual void performLogicStep()
	{
		if (!isDead && DamageReceiver.IsDead)
		{
			isDead = true;
			OnDied();
		}
	}

	protected virtual void OnDied()
	{
		Map.Instance.RemoveMapObject(MyMapObject);
		Debug.Log(name + " died");
	}

	public void OnHeroAbilityUsed(int animationSteps, IntVector2? lookAtTarget, bool clearBeacon)
	{
		UsingHeroAbility = true;
		LookTarget = lookAtTarget;
		if (clearBeacon)
		{
			Beacon = null;
		}
	}

	public void OnHeroAbilityEnded()
	{
		UsingHeroAbility = false;
	}
}
