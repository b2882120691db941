/*
 * JSON-serialisable creature records that resolve their combat data from GameDataManager. Only the
 * marked type, level and legion fields are serialised. The constructor looks the data up, takes
 * the legion, and rewrites those fields from the resolved data. PlayerCreature adds an id, a gear
 * list, a directly assigned talent and an ability level, and having an ability level is what makes
 * it count as a hero.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class Creature
{
	[JsonProperty]
	public string troopType;
	[JsonProperty]
	public int troopLevel;
	[JsonProperty]
	public string legionId;

	protected CombatUnitData troopData = null;
	protected WeaponData weapon = null;
	private int bonusHealth = 0;

	[JsonConstructor]
	public Creature(string troopType, int troopLevel, string legionId, bool isHero = false)
	{
		if (isHero == true)
		{	//hero levels are not limited to max
			// The constructor's isHero flag chooses the map here, while later lazy reloads in
			// Definition go by the IsHero property.
			this.troopData = GameDataManager.Instance.HeroLevelMap[troopType][troopLevel];
		}
		else
		{
			this.troopData = GameDataManager.Instance.TroopLevelMap[troopType][troopLevel];
		}
		this.Legion = GameDataManager.Instance.GetLegion(legionId);

		// Fields are overwritten from the looked-up data, so the serialised values match what was
		// resolved.
		this.troopType = troopData.type;
		this.troopLevel = troopData.level;
		this.legionId = Legion.id;
	}

	public Legion Legion { get; protected set; }

	public virtual bool IsHero      { get { return false; } }

	public int GetAdjustedStat(string attributeName)
	{
		switch (attributeName)
		{
			case "hitpoints":
				// Hit points add the value from SetBonusHealth. Other stats come straight from the
				// definition or its first weapon, and an unknown name logs an error and yields 0.
				return Definition.health + bonusHealth;
			case "armor":
				return Definition.armor;
			case "damage":
				return WeaponDefinition.damagePerShot;
			case "movementSpeed":
				return Definition.movementSpeed;  
			case "criticalChance":
				return WeaponDefinition.critChance;
			default:
				UnityEngine.Debug.LogError("Trying to get attribute: " + attributeName +" but it's not a valid case");
				return 0;
		}
	}

	public int Level { get { return Definition.level; } }

	public CombatUnitData Definition
	{
		get
		{
			// Loaded lazily while troopData is null; for PlayerCreature the branch depends on
			// whether an ability level is set at that moment.
			if (troopData == null)
			{
				if (IsHero == true)
				{
					troopData = GameDataManager.Instance.GetHeroData(troopType, troopLevel);
				}
				else
				{
					troopData = GameDataManager.Instance.TroopLevelMap[troopType][troopLevel];
				}
			}

			return troopData;
		}
	}

	public WeaponData WeaponDefinition
	{
		get
		{
			if (weapon == null) { weapon = Definition.weaponData[0]; }
			return weapon;
		}
	}

	public void SetBonusHealth(int value)
	{
		bonusHealth = value;
	}
}

[JsonObject(MemberSerialization.OptIn)]
public class PlayerCreature : Creature
{
	[JsonProperty]
	public int id;

	private PlayerTalent directTalent = null; // each creature can get assigned their own ability
	private int? directAbilityLevel = null;
	private List<RelicInfo> gear = new List<RelicInfo>();

	[JsonConstructor]
	public PlayerCreature(int id, string troopType, int troopLevel, string legionId, bool isHero = false)
		: base(troopType, troopLevel, legionId, isHero)
	{
		this.id = id;
	}

	public List<RelicInfo> Gear { get { return gear; } }

	public void AddGear(RelicInfo newGear)
	{
		gear.Add(newGear);
	}

	public void RemoveGear(RelicInfo gearToRemove)
	{
		gear.Remove(gearToRemove);
	}
	
	public PlayerTalent DirectTalent { get { return directTalent; } }
	public override bool IsHero 
	{ 
		get 
		{
			// Hero status follows whether an ability level is set, not the isHero constructor
			// argument.
			return directAbilityLevel != null;
		} 
	}

	public int? AbilityLevel { get { return directAbilityLevel; } }

	public void AddTalentDirect(PlayerTalent pt) { directTalent = pt; }
	public void SetAbilityLevel(int? abilityLevel) { directAbilityLevel = abilityLevel; }

	public AbilityAtLevel GetAbility()
	{
		// Requires hero data and a set ability level, since the cast and .Value rely on both.
		HeroData data = troopData as HeroData;
		return GameDataManager.Instance.GetSpecificAbility(data.AbilityType, directAbilityLevel.Value);
	}
}
