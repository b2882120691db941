/// <summary>
/// The settings of a skirmish battle.
/// </summary>
public class SkirmishSettings
{
}
