using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The main screen's UI state; the messages and notices it shows are logged.
/// </summary>
public class MainUI : MonoBehaviour {
	static MainUI instance;

	public bool inPlayerBaseUIState = true;
	public bool overlayOn = true;
	public bool popupMode;
	public List<string> availableSupportBuildings = new List<string>();

	public static MainUI GetInstance() {
		return instance;
	}

	void Awake() {
		instance = this;
	}

	public bool isCurrentlyInPlayerBaseUIState() {
		return inPlayerBaseUIState;
	}

	public void DisplayError(object source, string message, Color color) {
		Debug.Log("MainUI shows: " + message);
	}

	public void PlayVideoCompleteNotice(string message, Action onClosed) {
		Debug.Log("MainUI notice: " + message);
	}

	/// <summary>
	/// The support building types the player has not built yet.
	/// </summary>
	public void UpdateAvailableSupportBuildings() {
		var built = new HashSet<string>(PlayerStateManager.Instance.EnumeratedBuildingStates.Where(s => s.BuildingData != null).Select(s => s.BuildingData.type));
		availableSupportBuildings = GameDataManager.Instance.buildingTypeData.Values
			.Where(d => d.buildingType == "Support" && !built.Contains(d.type)).Select(d => d.type).Distinct().ToList();
	}

	public void SetOverlayOn(bool on) {
		overlayOn = on;
	}

	public void TogglePopupMode(bool on, bool animate) {
		popupMode = on;
	}
}
