using Newtonsoft.Json;

/// <summary>
/// Represensts a equippable gear
/// 
/// </summary>
public class Gear 
{
	[JsonProperty]
	protected int gearLevel;
	[JsonProperty]
	public string gearName;
	
	protected GearDefinition definition;

	/// <summary>
	/// Json.NET uses this constructor; the definition is not serialized and stays null after
	/// loading.
	/// </summary>
	[JsonConstructor]
	protected Gear () 
	{
	}

	public Gear (string gearName, int gearLevel)
	{
		this.gearLevel = gearLevel;
		this.gearName = gearName;
	}
	
	public GearDefinition Definition
	{
		get
		{ 
			return definition; 
		}
	}

	public int Level
	{
		get
		{
			return gearLevel;
		}
		set
		{
			gearLevel = value;
		}
	}
	
	/// <summary>
	/// Whether the player has not looked at this gear yet. Plain gear is never new; player-owned gear overrides this.
	/// </summary>
	/// <returns><c>true</c>, if the gear is new, <c>false</c> otherwise.</returns>
	public virtual bool IsNew()
	{
		return false;
	}

	public bool IsMaxLevel()
	{
		// If max_gear_level is missing the limit is 0, so every gear counts as max level.
		return Level >= GameDataManager.Instance.GetIntegerConstant("max_gear_level", 0);
	}
}
