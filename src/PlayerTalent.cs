/// <summary>
/// A talent the player assigns to a creature.
/// </summary>
public class PlayerTalent
{
}
