using UnityEngine;

/// <summary>
/// The outline under the selected building, with the grid shown while it is dragged.
/// </summary>
public class BuildingHighlight : MonoBehaviour {
	public Renderer grid;
	/// <summary>
	/// Set for a building that cannot be moved.
	/// </summary>
	public bool immovable;

	public void ToggleGrid(bool show) {
		grid.gameObject.SetActive(show);
	}

	public void SetScale(Vector3 footprint, bool immovable) {
		transform.localScale = new Vector3(footprint.x, 1, footprint.z);
		this.immovable = immovable;
	}
}
