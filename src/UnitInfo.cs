using System.Linq;

/// <summary>
/// A number of units of one type from one rally zone, as a battle report counts them.
/// </summary>
public struct UnitInfo
{
	public string rallyzoneGUID;
	public string unitId;
	public int units;

	public UnitInfo(string rallyzoneGUID, string unitId, int units)
	{
		this.rallyzoneGUID = rallyzoneGUID;
		this.unitId = unitId;
		this.units = units;
	}

	/// <summary>
	/// True when the hero tables define the unit.
	/// </summary>
	public bool IsHero
	{
		get
		{
			string id = unitId;
			return GameDataManager.Instance.HeroLevelMap.Values.Any(levels => levels.Values.Any(hero => hero.id == id));
		}
	}
}
