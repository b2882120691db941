using System;
using UnityEngine;

/// <summary>
/// A building of a base that the player can select, drag and build.
/// </summary>
public class BaseBuilding : Building, ISelectable {
	public bool IsSelected { get; private set; }
	public bool IsDragged { get; private set; }

	public IntVector2 Position {
		get { return State.position; }
	}

	public void Selected() {
		IsSelected = true;
	}

	public void Deselect() {
		IsSelected = false;
	}

	/// <summary>
	/// Confirms the temporary building and starts its construction through the server.
	/// </summary>
	public virtual void StartConstruct() {
		BuildingManager.Instance.ConfirmBuilding(State);
		ServerInterface.Instance.Execute(new ConstructBuilding(State));
	}

	public virtual void CancelBuilding() {
		BuildingManager.Instance.CancelBuilding(this);
	}

	public void FireXPParticle(int amount) {
		ParticleManager.Instance.playParticleSystem("FX_research_xp", transform.position, Vector3.zero);
		Debug.Log(name + " earns " + amount + " research XP");
	}

	public void StartDrag() {
		IsDragged = true;
	}

	/// <summary>
	/// A valid drop on another square moves the building there through the server; otherwise it goes
	/// back to where it stands.
	/// </summary>
	public void StopDrag(bool validPosition) {
		IsDragged = false;
		var dropped = new IntVector2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.z));
		if (validPosition && dropped != Position) {
			ServerInterface.Instance.Execute(new MoveBuilding(this, dropped, BaseLoader.Instance.CurrentSettings.zoneStateID));
		} else {
			transform.position = new Vector3(Position.x, 0, Position.y);
		}
	}

	public void PlayerUpdateFromState(BuildingState state) {
		UpdateFromState(state, PlayerStateManager.Instance.Faction);
	}
}
