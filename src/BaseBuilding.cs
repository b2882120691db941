using System;
using UnityEngine;

/// <summary>
/// A building of a base that the player can select, drag and build.
/// </summary>
public class BaseBuilding : Building, ISelectable {
	public const string PROGRESS_BAR_VIEW = "UI/ProgressBar";

	public bool IsSelected { get; private set; }
	ProgressBar progressBar;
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

	public override void UpdateFromState(BuildingState state, string faction) {
		base.UpdateFromState(state, faction);
		RefreshProgressBar();
	}

	/// <summary>
	/// The work shown over the building: its construction or upgrade, or for a tech building the research
	/// that runs; null when there is none.
	/// </summary>
	ProgressBarState CurrentWork() {
		if (State.actionType == BuildingActionType.Constructing || State.actionType == BuildingActionType.Upgrading) {
			return new ProgressBarState(State.guid, ourData.iconPath, State.actionStartTime, TimeSpan.FromSeconds(State.actionDuration));
		}
		if (ourData.type == "tech" && PlayerStateManager.Instance.IsResearching()) {
			ResearchState research = PlayerStateManager.Instance.Data.config.research;
			return new ProgressBarState(State.guid, "Icons/Research/" + research.techId, research.startTime, TimeSpan.FromSeconds(research.duration));
		}
		return null;
	}

	/// <summary>
	/// Shows a progress bar over the building while it works, and removes it when the work ends.
	/// </summary>
	void RefreshProgressBar() {
		ProgressBarState work = CurrentWork();
		if (work == null) {
			if (progressBar != null) {
				Destroy(progressBar.gameObject);
			}
			progressBar = null;
			return;
		}
		if (progressBar == null) {
			progressBar = ComplexGuiUtilities.createGameObjectAndGetComponent<ProgressBar>(PROGRESS_BAR_VIEW);
			progressBar.transform.SetParent(transform, false);
			progressBar.transform.localPosition = new Vector3((ourData.length - 1) / 2f, 2, (ourData.width - 1) / 2f);
		}
		progressBar.SetState(work);
	}

	public void AdjustBuildTime(TimeSpan cut) {
		ServerInterface.Instance.Execute(new SpeedUp(State.guid, cut));
	}
}
