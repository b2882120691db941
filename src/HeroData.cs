/// <summary>
/// A hero's definition at one level: a troop with an ability.
/// </summary>
public class HeroData : CombatUnitData
{
	public AbilityType AbilityType;
}
