using UnityEngine;

/// <summary>
/// A building on the map, placed from its saved state: its footprint is registered with the Map and a
/// collider covers it so that a tap can hit it.
/// </summary>
public class Building : BuildingOnMap {
	public BuildingState State { get; private set; }
	public BuildingData ourData { get; private set; }

	public IntRect2 Rectangle {
		get { return new IntRect2(State.position, new IntVector2(ourData.length, ourData.width)); }
	}

	public virtual void UpdateFromState(BuildingState state, string faction) {
		State = state;
		ourData = state.BuildingData;
		transform.position = new Vector3(state.position.x, 0, state.position.y);
		gameObject.layer = LayerMask.NameToLayer("Buildings");
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) {
			box = gameObject.AddComponent<BoxCollider>();
		}
		box.center = new Vector3((ourData.length - 1) / 2f, 0.5f, (ourData.width - 1) / 2f);
		box.size = new Vector3(ourData.length, 1, ourData.width);
		Center = state.position + new IntVector2(ourData.length / 2, ourData.width / 2);
		Map.Instance.SetFootprint(this, Rectangle);
	}

	/// <summary>
	/// Frees the squares the building stands on.
	/// </summary>
	public void RemoveMapNodes() {
		Map.Instance.RemoveFootprint(this);
	}

	/// <summary>
	/// Takes the building out of the base: a builder working on it goes back to wandering. A cancelled
	/// temporary building never had one.
	/// </summary>
	public void RemoveBuilding(bool wasTemporary) {
		if (!wasTemporary && this is BaseBuilding) {
			BuildingManager.Instance.StopWorkerOnBuilding((BaseBuilding)this);
		}
	}
}
