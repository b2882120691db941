/// <summary>
/// Told each time the player's state changes.
/// </summary>
public interface IPlayerStateChangedListener {
	void OnPlayerStateChanged();
}
