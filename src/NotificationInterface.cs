/// <summary>
/// A platform's push notification service.
/// </summary>
public interface NotificationInterface
{
	void Initialize(string applicationID, string clientKey);
}
