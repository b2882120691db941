/// <summary>
/// Why the server did not serve a request.
/// </summary>
public class Error
{
	public string message;
}
