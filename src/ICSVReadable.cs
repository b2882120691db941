/// <summary>
/// A row of a CSV table, known by its id.
/// </summary>
public interface ICSVReadable {
	string GetId();
}
