/*
 * Fills a base from data when it starts. It reads the environment JSON named by CurrentSettings
 * into the Map, then takes the placements: the player's own from the state, or a zone's fetched
 * through ServerInterface. It creates buildings for a zone and debris for each rubble placement,
 * then raises FinishedLoading. CurrentSettings must be assigned before Start runs, because Load
 * reads it without a null check.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads a base: the map's environment, the saved placements (the player's base, or a zone from the
/// server), its rubble as debris and a zone's buildings; then raises FinishedLoading.
/// </summary>
public class BaseLoader : MonoBehaviour {
	public const string ENVIRONMENT_FOLDER = "Assets/Data/Environments";

	public static BaseLoader Instance { get; private set; }

	public event Action FinishedLoading;

	public LoaderSettings CurrentSettings { get; set; }

	public SavedPlacementData LastSavedPlacementData { get; private set; }

	void Awake() {
		Instance = this;
	}

	void Start() {
		Load();
	}

	public void Load() {
		string environment = File.ReadAllText(Path.Combine(ENVIRONMENT_FOLDER, CurrentSettings.environmentConfig + ".json"));
		Map.Instance.LoadEnvironment(JsonConvert.DeserializeObject<SavedPathData>(environment));
		// For the player's base, only the placements are taken; unlike a zone, no buildings are
		// made here.
		if (CurrentSettings.zoneStateID == null) {
			LastSavedPlacementData = PlayerStateManager.Instance.Data.config.player_base.buildings;
		} else {
			LastSavedPlacementData = ServerInterface.Instance.GetZoneState(CurrentSettings.zoneStateID);
			foreach (BuildingState state in LastSavedPlacementData.EnumeratedBuildingStates) {
				BuildingManager.Instance.MakeBuilding(state, false, true);
			}
		}
		foreach (RubblePlacement rubble in LastSavedPlacementData.EnumerateRubblePlacements()) {
			BuildingManager.Instance.CreateDebris(rubble);
		}
		Debug.Log("Loaded " + (CurrentSettings.zoneStateID ?? "the player's base") + " on " + CurrentSettings.environmentConfig + ": " + string.Join(", ", LastSavedPlacementData.EnumeratedBuildingStates));
		if (FinishedLoading != null) {
			FinishedLoading();
		}
	}
}
