/// <summary>
/// The definition of a gear type.
/// </summary>
public class GearDefinition
{
}
