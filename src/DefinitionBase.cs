/// <summary>
/// A definition read from the game data, known by its id.
/// </summary>
public class DefinitionBase
{
	public string id;
}
