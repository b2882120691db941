/// <summary>
/// What an ability does at one level.
/// </summary>
public class AbilityAtLevel
{
	public AbilityType type;
	public int level;
	public bool IsHeroAbility;
	public bool IsBlockedByShield;
	public bool centerFXOnHero;
	public bool lookAtTarget;
	public bool clearBeacon;
	public int tacticAnimationSteps;
	/// <summary>
	/// Logic steps the ability lasts.
	/// </summary>
	public int Duration;
}
