/// <summary>
/// A row that a CSV parser fills, known by its ID.
/// </summary>
public interface ICSVParseable
{
	string GetID();
}
