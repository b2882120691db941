/// <summary>
/// Something the player can tap to select.
/// </summary>
public interface ISelectable {
	void Selected();
	void Deselect();
}
