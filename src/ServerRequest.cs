/// <summary>
/// A request that was sent to the server.
/// </summary>
public class ServerRequest
{
	public string name;
}
