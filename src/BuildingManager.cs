/*
 * Keeps every map object of a base scene in one dictionary keyed by state guid. It builds those
 * objects from building data by adding the script components the data names, and reconciles the
 * dictionary with saved placement data whenever player state changes or base loading finishes.
 * Builder workers are tracked as idle or assigned to a guid, and their number is topped up to the
 * configured count after each reconcile. Selection allows one selected object and at most one
 * temporary, unconfirmed building, and drives a footprint highlight and the context UI. The two
 * subclasses differ in where the saved data comes from, and the resource-map one also moves or
 * removes overlapping buildings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using UnityEngine;
using TALROLOR.UI;
using Debug = UnityEngine.Debug;

/// <summary>
/// Subclasses supply the saved placement source and the reconcile step. The static Instance points
/// at the enabled manager, and OnEnable registers this object as a player-state listener and a
/// popup listener.
/// </summary>
abstract public class BuildingManager : MonoBehaviour, IPlayerStateChangedListener, IPopupChangeListener {
	public CommandHQ commandHQ;

	[SerializeField]
	private BuildingHighlight buildingHighlight;
	public GameObject grid;

	public GameObject errorMessageText;
	public Transform errorMessageTransform;

	/// <summary>
	/// Idle builders. Builders move between this list and buildersAssignedToBuildings through
	/// SendBuilderToBuilding and StopWorkerOnBuilding, and the two counts together are checked
	/// against the configured builder count.
	/// </summary>
	private List<BaseWorkerController> buildersNotWorking = new List<BaseWorkerController>();
	/// <summary>
	/// At most one builder per building guid. AddBuilder overwrites through the indexer, while
	/// SendBuilderToBuilding uses Add, which throws if the guid already has a builder.
	/// </summary>
	private Dictionary<string, BaseWorkerController> buildersAssignedToBuildings = new Dictionary<string, BaseWorkerController>();

	private RallyZoneRubbleController rallyZonePreviewer;
	private ISelectable selectedObject;
	/// <summary>
	/// Building being placed but not yet confirmed. It is kept out of the buildings dictionary and
	/// saved data until ConfirmBuilding, and MakeBuilding with isTemp clears any previous one
	/// first.
	/// </summary>
	private Building temporaryBuilding;
	private Transform myTransform;

	// For achievements
	public DateTime lastPlayerBaseLoadTime = DateTime.MinValue;

	public bool allowBuildingSounds = true;

	/// <summary>
	/// Every object created for the scene, debris included, keyed by its state guid.
	/// </summary>
	protected Dictionary<string, Building> buildings = new Dictionary<string, Building>();

	/// <summary>
	/// Collection that the add, set and remove calls below write through to.
	/// </summary>
	protected abstract SavedPlacementData PlayerStateBuildings { get; }

	protected abstract void SynchronizeBuildingsAndZoneState();

	/// <summary>
	/// Fires on the first building whose data type is "tech", and only while the player base UI
	/// state is current. The return limits each call to one particle burst.
	/// </summary>
	public void ResearchXPParticle(int amount) {
		foreach (var building in buildings.Values) {
			if (building is BaseBuilding && (building as BaseBuilding).ourData.type == "tech" && MainUI.GetInstance().isCurrentlyInPlayerBaseUIState()) {
				(building as BaseBuilding).FireXPParticle(amount);
				return;
			}
		}
	}

	/// <summary>
	/// Removes a random entry from the caller's list, so repeated calls from PlaceBuildersOnMap
	/// hand out distinct buildings. When the list is null or empty, the builder is created with
	/// null and joins the idle pool.
	/// </summary>
	public void AddBuilder(List<Building> buildingsUnderConstruction) {
		Building underConstruction = null;
		if (!buildingsUnderConstruction.IsNullOrEmpty()) {
			underConstruction = buildingsUnderConstruction.removeRandomElement<Building>();
		}

		BaseWorkerController createdBuilder = BaseWorkerController.CreateBuilder(underConstruction);
		if (null == underConstruction) {
			buildersNotWorking.Add(createdBuilder);
		} else {
			buildersAssignedToBuildings[underConstruction.State.guid] = createdBuilder;
		}
	}

	/// <summary>
	/// Adds builders until the configured count is reached. For example, with 3 configured, 1 idle
	/// and 1 assigned, the loop runs only for i = 2 and adds one. It does nothing if the count is
	/// already met or the map paths are not set up yet.
	/// </summary>
	private void PlaceBuildersOnMap() {
		if (Map.Instance.GetPathInfo(1) == null) {
			//this means we haven't set up the map yet
			return;
		}

		int numWorkers = buildersNotWorking.Count + buildersAssignedToBuildings.Count;

		// Fetched once and shared by every AddBuilder call in the loop, so buildings are drawn
		// without replacement.
		var buildingsUnderConstruction = Map.Instance.GetListOfWorkableBuildings(Map.WorkableBuildingType.CONSTRUCTING_ONLY);
		for (int i = numWorkers; i < PlayerStateManager.Instance.Data.config.numberOfBuilders; i++) {
			AddBuilder(buildingsUnderConstruction);
		}
	}	

	/// <summary>
	/// Does nothing if no builder is assigned to this guid. Otherwise the builder is taken off the
	/// building, starts wandering and returns to the idle pool.
	/// </summary>
	public void StopWorkerOnBuilding(BaseBuilding building) {
		if (!buildersAssignedToBuildings.ContainsKey(building.State.guid)) {
			return;
		}

		var builder = buildersAssignedToBuildings.RemoveAndReturn(building.State.guid);
		builder.StartWanderingAround();
		buildersNotWorking.Add(builder);
	}

	/// <summary>
	/// The idle check comes before the rally zone check, so a rally zone request with no idle
	/// builder still logs the warning. Rally zones never get a builder.
	/// </summary>
	public void SendBuilderToBuilding(BaseBuilding building) {
		if (buildersNotWorking.IsNullOrEmpty()) {
			Debug.LogWarning("We were asked to start a working going on building: " + building.State.ToStringSafe() + " but we don't have any free workers, not sure how this happend probably someone should look into it - Alex");
			return;
		}

		if (building is RallyZoneBuilding) {
			return;
		}

		var builder = buildersNotWorking.removeRandomElement<BaseWorkerController>();
		builder.StartWorkingOnBuilding(building);
		buildersAssignedToBuildings.Add(building.State.guid, builder);
	}

	public static BuildingManager Instance { get; protected set; }

	/// <summary>
	/// Because of the Conditional attribute, calls to this method are dropped at compile time
	/// unless DEBUG_BUILDING_MANAGER is defined.
	/// </summary>
	[Conditional( "DEBUG_BUILDING_MANAGER" )]
	public static void DebugBM(string toLog) {
		Debug.Log("[BuildingManager:g]" + toLog);
	}

	/// <summary>
	/// Sounds load before Instance is set. The rally zone previewer is the first one found in the
	/// scene and may be null, which RefreshRubbleController checks for.
	/// </summary>
	protected virtual void Awake() {
		LoadSounds();
		Instance = this;
		myTransform = transform;
		rallyZonePreviewer = FindObjectOfType( typeof( RallyZoneRubbleController ) ) as RallyZoneRubbleController;
	}

	static void LoadSounds() {
		string baseBuildingSounds = GameDataManager.Instance.stringConstants["SOUNDS_CONSTS_TO_LOAD_FOR_BASE_BUILDING"];
		string forgeSounds = GameDataManager.Instance.stringConstants["SOUNDS_CONSTS_TO_LOAD_FOR_FORGE"];

		SoundManager.Instance.LoadCommonSounds(baseBuildingSounds);
		SoundManager.Instance.LoadCommonSounds(forgeSounds);
		SoundManager.Instance.LoadTapConstants();
	}

	//We are now sure the activity log has been loaded, or at least requested to load.
	public void RespondToActivityLogUpdated() {
		// An empty stored value means no earlier login was recorded, so lastPlayerBaseLoadTime
		// stays at MinValue without an error log. A value that fails to parse is logged and also
		// falls back to MinValue.
		string lastLoginTime = PlayerPrefs.GetString("LastLoginForAchievements", string.Empty);
		DateTime result;
		if (!lastLoginTime.IsNullOrEmpty() && DateTime.TryParse(lastLoginTime, out result)) {
			lastPlayerBaseLoadTime = result;
		} else {
			if (!lastLoginTime.IsNullOrEmpty()) {
				Debug.LogError("Failed to parse a DateTime out of the provided string: " + lastLoginTime);
			}
			lastPlayerBaseLoadTime = DateTime.MinValue;
		}

		// Runs before the new login time is written below, so the destroyed or attacked checks
		// compare against the previous visit.
		displayBaseDestroyedMessage();

		// Stored with ToString and read back next time with DateTime.TryParse, so both sides use
		// the current culture's format.
		PlayerPrefs.SetString("LastLoginForAchievements", ServerInterface.Instance.ServerTime.ToString());
		PlayerPrefs.Save();
	}

	public bool HasTemporaryBuilding() {
		return temporaryBuilding != null;
	}

	/// <summary>
	/// OnDisable undoes these registrations. If player state is unavailable, only the popup
	/// listener is added and FinishedLoading is not hooked.
	/// </summary>
	private void OnEnable() {
		Instance = this;
		TALROLOR.UI.UIPopupManager.Instance.AddListener(this);

		if (null != PlayerStateManager.Instance && null != PlayerStateManager.Instance.Data) {
			PlayerStateManager.Instance.Data.AddListener(this);
			BaseLoader.Instance.FinishedLoading += OnBuildingsUpdated;
		} else {
			Debug.LogError("Unable to connect to PlayerStateManager");
		}
	}

	private void OnDisable() {
		if (null != PlayerStateManager.Instance && null != PlayerStateManager.Instance.Data) {
			PlayerStateManager.Instance.Data.RemoveListener(this);
			if (null != BaseLoader.Instance) {
				BaseLoader.Instance.FinishedLoading -= OnBuildingsUpdated;
			}
		}

		if (UIPopupManager.HasInstance) {
			UIPopupManager.Instance.RemoveListener(this);
		}

		// Instance is cleared on disable, so it reads null until the manager is enabled again.
		Instance = null;
	}

	/// <summary>
	/// Unity's overloaded equality makes a destroyed component compare equal to null, so a
	/// destroyed manager that is still registered skips the update.
	/// </summary>
	public void OnPlayerStateChanged() {
		if (this != null) {
			OnBuildingsUpdated();
		}
	}

	/// <summary>
	/// Start runs after Awake and OnEnable, so the login check and base message run once when the
	/// scene starts.
	/// </summary>
	private void Start() {
		RespondToActivityLogUpdated();
	}

	/// <summary>
	/// Destruction takes precedence, so at most one of the two messages is queued.
	/// </summary>
	private void displayBaseDestroyedMessage() {
		if (PlayerStateManager.Instance.Data.hasBeenDestroyedSinceLastLogin(lastPlayerBaseLoadTime)) {
			StartCoroutine(WaitThenDisplayMessage("We have been destroyed by a superior force!"));
		} else if (PlayerStateManager.Instance.Data.hasBeenAttackedSinceLastLogin(lastPlayerBaseLoadTime)) {
			StartCoroutine(WaitThenDisplayMessage("We repelled an attack from a worthless adversary!"));
		}
	}

	/// <summary>
	/// The message appears three seconds after the call, using scaled game time.
	/// </summary>
	private IEnumerator WaitThenDisplayMessage(string message) {
		yield return new WaitForSeconds(3);
		MainUI.GetInstance().DisplayError(this, message, Color.white);
	}

	/// <summary>
	/// The dictionary is reconciled first so that defense points, the rally zone list, the UI,
	/// builder placement and the rubble preview all see the same set of buildings.
	/// </summary>
	private void OnBuildingsUpdated() {
		SynchronizeBuildingsAndZoneState();

		AccountManager.Instance.UpdateDefensePoints();
		UpdatePlayerStateRallyzoneBuildings();

		if (MainUI.GetInstance() != null) {
			MainUI.GetInstance().UpdateAvailableSupportBuildings();
		}
		PlaceBuildersOnMap();
		RefreshRubbleController();
	}

	/// <summary>
	/// Built from all player building states whose data type is "rallyZone", with each one looked
	/// up in this manager by guid.
	/// </summary>
	public void UpdatePlayerStateRallyzoneBuildings() {
		List<RallyZoneBuilding> buildingsToReturn = new List<RallyZoneBuilding>();

		foreach (BuildingState state in PlayerStateManager.Instance.EnumeratedBuildingStates) {
			if (state.BuildingData.type == "rallyZone") {
				buildingsToReturn.Add(GetBuildingForState(state) as RallyZoneBuilding);
			}
		}

		PlayerStateManager.Instance.SetRallyzonesList(buildingsToReturn);
	}

	/// <summary>
	/// Tapping the object that is already selected, or passing null, deselects. The call is ignored
	/// during a defense battle.
	/// </summary>
	public void ToggleSelect(ISelectable objectToSelect) {
		if (TutorialManager.Instance.isInDefenseBattle()) {
			return; //in battle you cannot toggle buildings
		}

		if (objectToSelect == null || objectToSelect == selectedObject) {
			Select(null);
		} else {
			Select(objectToSelect);
		}
	}

	/// <summary>
	/// Any temporary building other than the target is cancelled first. If the temporary building
	/// is not a BaseBuilding, the whole call stops and the selection is left unchanged.
	/// </summary>
	public void Select(ISelectable objectToSelect) {
		if (temporaryBuilding != null && objectToSelect != temporaryBuilding) {
			if (temporaryBuilding is BaseBuilding) {
				(temporaryBuilding as BaseBuilding).CancelBuilding();
			} else {
				Debug.LogError("Tried to select while there's a temporary building, and the temporary building isn't a BaseBuilding... not sure how this could have happened - Alex");
				return;
			}
		}

		if (objectToSelect == null && selectedObject != null) {
			if ( DragonManager.Instance.CurrentlyDraggingBuilding != null ) {
				DragonManager.Instance.EndDrag();
			}

			// selectedObject is cleared before Deselect runs. A Select call made from inside
			// Deselect then sees nothing selected and does not deselect the same object twice.
			ISelectable sBuilding = selectedObject;

			// NOTE: Do not re-arrange, select may recursively call Select
			selectedObject = null;

			sBuilding.Deselect();

			buildingHighlight.gameObject.SetActive(false);
			selectedObject = null;
		} else if (objectToSelect != null) {
			if (selectedObject != null) {
				// Same ordering as the deselect branch: clear the field, then notify the old
				// object.
				ISelectable deselectBuilding = selectedObject;
				selectedObject = null;
				deselectBuilding.Deselect();
			}

			selectedObject = objectToSelect;

			buildingHighlight.gameObject.SetActive(true);
			buildingHighlight.ToggleGrid(false);
			// The footprint is length by width cells, and the second argument marks immovable
			// buildings. These lines read SelectedBuilding, so they depend on the selected object
			// being a BaseBuilding.
			buildingHighlight.SetScale(new Vector3(SelectedBuilding.ourData.length, 0, SelectedBuilding.ourData.width), !SelectedBuilding.ourData.moveable);
			// Centres the highlight on the footprint. A building at x = 10 with length 3 gives 10
			// + (3 - 1) / 2 = 11, the middle of cells 10 to 12. The height of 0.05 keeps it just
			// above the ground.
			buildingHighlight.transform.position = new Vector3(SelectedBuilding.Position.x + (SelectedBuilding.ourData.length - 1) / 2f, .05f, SelectedBuilding.Position.y + (SelectedBuilding.ourData.width - 1) / 2f);

			if (allowBuildingSounds) {
				SelectionChangeSound();
			}

			// Play debris noise, if the building being tapped is a debris
			if (SelectedBuilding != null && SelectedBuilding.ourData is DebrisData) {
				DebrisData data = SelectedBuilding.ourData as DebrisData;
				if (data.materialType == "Stone") {
					string[] audioStrings = GameDataManager.Instance.stringConstants["DEBRIS_TAPPED_STONE"].Split(',');
					// The integer Random.Range excludes its maximum, so every index into the
					// comma-split sound list is valid.
					int chosenIndex = UnityEngine.Random.Range(0, audioStrings.Length);
					SoundManager.Instance.PlayTapSFX(audioStrings[chosenIndex]);
				} else if (data.materialType == "Metal") {
					string[] audioStrings = GameDataManager.Instance.stringConstants["DEBRIS_TAPPED_METAL"].Split(',');
					int chosenIndex = UnityEngine.Random.Range(0, audioStrings.Length);
					SoundManager.Instance.PlayTapSFX(audioStrings[chosenIndex]);
				}
			}

			selectedObject.Selected();
			// Reset so that RefreshContextUI below shows the context for the new selection.
			DragonManager.Instance.ValidPosition = true;
		}

		// Runs on every path, including deselect, so the context panel always follows the
		// selection.
		RefreshContextUI();
	}

	public void OnPopupsChanged() {
		RefreshContextUI();
	}

	/// <summary>
	/// Debris reaches the default case and returns silently, because Select plays its own debris
	/// sounds. Any other unlisted type plays the generic tap sound.
	/// </summary>
	private void SelectionChangeSound() {
		if (SelectedBuilding != null && SelectedBuilding.ourData is BuildingData) {
			BuildingData selectedBuildingData = SelectedBuilding.ourData;
			switch (selectedBuildingData.type) {
				case "powerProduction":
					SoundManager.Instance.PlayTapSFX(GameDataManager.Instance.stringConstants["TAP_POWER_GENERATOR"]);
					break;
				case "tech":
					SoundManager.Instance.PlayTapSFX(GameDataManager.Instance.stringConstants["TAP_RESEARCH"]);
					break;
				case "forge":
					SoundManager.Instance.PlayTapSFX(GameDataManager.Instance.stringConstants["TAP_FORGE"]);
					break;
				case "munitionProduction":
					SoundManager.Instance.PlayTapSFX(GameDataManager.Instance.stringConstants["TAP_MUNITIONS"]);
					break;
				default:
					if (SelectedBuilding.ourData is DebrisData) {
						return;
					}
					SoundManager.Instance.PlayTapSFX(GameDataManager.Instance.stringConstants["BUILDING_TAP"]);
					break;
			}
		}
	}

	/// <summary>
	/// null when the selection is not a MapObject.
	/// </summary>
	public MapObject SelectedMapObject {
		get { return selectedObject as MapObject; }
	}

	/// <summary>
	/// null when the selection is not a BaseBuilding. Much of this class reads selection data
	/// through this property.
	/// </summary>
	public BaseBuilding SelectedBuilding {
		get { return selectedObject as BaseBuilding; }
	}

	public bool IsDragging { get; set; }

	/// <summary>
	/// Shows the placement grid and hides the UI overlay. The highlight uses the same centring as
	/// Select but is never marked immovable while dragging.
	/// </summary>
	public void OnStartDragging() {
		IsDragging = true;
		if (SelectedBuilding != null) {
			SelectedBuilding.StartDrag();

			MainUI.GetInstance().SetOverlayOn(false);
			grid.SetActive(true);

			buildingHighlight.gameObject.SetActive(true);
			buildingHighlight.ToggleGrid(true);
			buildingHighlight.SetScale(new Vector3(SelectedBuilding.ourData.length, 0, SelectedBuilding.ourData.width), false);
			buildingHighlight.transform.position = new Vector3(SelectedBuilding.Position.x + (SelectedBuilding.ourData.length - 1) / 2f, .05f, SelectedBuilding.Position.y + (SelectedBuilding.ourData.width - 1) / 2f);
		}
	}
	
	/// <summary>
	/// The overlay and grid are always restored. StopDrag and the highlight move happen only for
	/// data with shouldRotate, and only after a valid drop or while the building is under
	/// construction.
	/// </summary>
	public void OnStopDragging(bool validResultPosition) {
		IsDragging = false;
		MainUI.GetInstance().SetOverlayOn(true);

		// setting the parent to null is so that the building highlight is detached
		// from any snapped grid position.
		buildingHighlight.transform.parent = null;
		buildingHighlight.ToggleGrid(false);
		grid.SetActive(false);

		if (SelectedBuilding != null) {
			if ( validResultPosition || SelectedBuilding.State.actionType == BuildingActionType.ConstructionState) {
				if ( SelectedBuilding.ourData.shouldRotate ) {
					SelectedBuilding.StopDrag( validResultPosition );

					buildingHighlight.transform.position = new Vector3(SelectedBuilding.Position.x + (SelectedBuilding.ourData.length - 1) / 2f, .05f, SelectedBuilding.Position.y + (SelectedBuilding.ourData.width - 1) / 2f);
				}
			}
		}
	}

	/// <summary>
	/// The context panel is hidden while dragging, while the drag position is invalid, and while
	/// any popup is open. OnPopupsChanged reruns this check when popups change.
	/// </summary>
	public void RefreshContextUI() {
		if (IsDragging || !DragonManager.Instance.ValidPosition || (TALROLOR.UI.UIPopupManager.HasInstance && TALROLOR.UI.UIPopupManager.Instance.NumPopups > 0)) {
			ContextDisplayManager.Instance.SetContext(null);
		} else {
			ContextDisplayManager.Instance.SetContext(selectedObject);
		}
	}

	/// <summary>
	/// Select(null) cancels the temporary building through its first branch.
	/// </summary>
	public void ClearTemporaryBuilding() {
		if (temporaryBuilding != null) {
			Select(null);
		}
	}

	/// <summary>
	/// Registers the debris under its placement uid. Dictionary.Add throws if that uid is already
	/// present.
	/// </summary>
	public BuildingOnMap CreateDebris(RubblePlacement rp) {
		BuildingOnMap newDebrisObj = CreateDebris(rp, this.transform, SceneType.BASE_BUILDING, 0);
		if (newDebrisObj is Building) {
			BuildingState state = (newDebrisObj as Building).State;
			buildings.Add(state.guid, newDebrisObj as Building);
		} else {
			Debug.LogError("We just created a debris that isn't a building!");
		}

		return newDebrisObj;
	}

	/// <summary>
	/// Static, so combat scenes can use it without a manager. The state uses the placement uid as
	/// its guid, the Active action type and the placement's rotation.
	/// </summary>
	public static BuildingOnMap CreateDebris(RubblePlacement rp, Transform parent, SceneType sceneType, int teamID) {
		DebrisData data = GameDataManager.Instance.debrisDataById[rp.rubbleId];
		BuildingOnMap newDebrisObj = CreateBuildingOnMap(data, rp.position, parent, sceneType, teamID);

		if (newDebrisObj is Building) {
			Building newDebrisBuilding = newDebrisObj as Building;

			BuildingState state = new BuildingState(rp.uid, data.type, rp.position, BuildingActionType.Active, DateTime.MinValue, false, 0, rp.isRotated, 0);
			newDebrisBuilding.UpdateFromState(state, PlayerStateManager.Instance.Faction);
		}

		return newDebrisObj;
	}

	private BuildingOnMap CreateBuildingOnMap(BuildingData data, IntVector2 position, int teamID = 0) {
		return CreateBuildingOnMap(data, position, myTransform, SceneType.BASE_BUILDING, teamID);
	}

	/// <summary>
	/// Grid position (x, y) maps to world (x, 0, y), so map y becomes world z.
	/// </summary>
	public static BuildingOnMap CreateBuildingOnMap(BuildingData data, IntVector2 position, Transform parent, SceneType sceneType, int teamID) {
		Vector3 pos = new Vector3(position.x, 0, position.y);

		GameObject newBuilding = new GameObject();
		newBuilding.transform.position = pos;
		newBuilding.transform.parent = parent;

		newBuilding.name = data.GetObjectName();

		if (newBuilding != null) {
			return AddBuildingComponents(newBuilding, data, sceneType, teamID);
		}

		Debug.LogError("Failed to create object for building");
		return null;
	}

	/// <summary>
	/// Counts rally zones among all created objects. Debris is iterated but never counted.
	/// </summary>
	public int GetRallyZoneCount() {
		int count = 0;
		foreach (Building currentBuilding in buildings.Values) {
			if (currentBuilding.ourData is RallyZoneBuildingData) {
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// Combat scenes use combatScript, other scenes use script. Both may list several
	/// comma-separated type names. Each named component is added, and the last one that is a
	/// BuildingOnMap is returned; for "A, B" where both qualify, B is returned. An empty list adds
	/// a plain BaseBuilding and logs an error.
	/// </summary>
	public static BuildingOnMap AddBuildingComponents(GameObject toAddTo, BuildingData data, SceneType sceneType, int teamID) {
		BuildingOnMap ret = null;
		string scriptsToLoad;

		if ( sceneType == SceneType.COMBAT) {
			scriptsToLoad = data.combatScript;
		} else {
			scriptsToLoad = data.script;
		}

		if (scriptsToLoad.IsNullOrEmpty()) {
			//No scripts specified.
			ret = toAddTo.AddComponent<BaseBuilding>();
			Debug.LogError("No script specified");
		} else {
			// multiple scripts can be specified by separating the string with a comma
			var scriptNameArray = scriptsToLoad.Split(',');
			foreach ( var script in scriptNameArray) {
				var retValue = toAddTo.AddComponent(System.Type.GetType(script.Trim())) as BuildingOnMap;
				if (retValue != null) {
					ret = retValue;

					if (retValue is MapObject) {
						(retValue as MapObject).TeamID = teamID;
					}
				}
			}
		}

		if (ret == null) {
			Debug.LogWarning("failed to add script: " + scriptsToLoad + " for object: " + data.GetSingleKey() + " we should no longer ever be called!");
		}

		return ret;
	}

	/// <summary>
	/// Only the current temporary building can be cancelled. The field is nulled before
	/// Select(null) so that Select does not try to cancel it again.
	/// </summary>
	public void CancelBuilding(BaseBuilding building) {
		if (temporaryBuilding != building) {
			Debug.LogError("Tried to cancel a building that wasn't temporary");
			return;
		}

		temporaryBuilding.RemoveMapNodes();
		temporaryBuilding.RemoveBuilding(true);

		Destroy(temporaryBuilding.gameObject);
		temporaryBuilding = null;
		MainUI.GetInstance().TogglePopupMode(false, false);
		Select(null);
	}

	public void RefreshRubbleController() {
		if (rallyZonePreviewer != null) {
			rallyZonePreviewer.DoRefresh();
		}
	}

	public BaseBuilding GetBuildingForState(BuildingState bState) {
		return GetBuildingForGUID(bState.guid);
	}

	/// <summary>
	/// Returns null for an empty guid, an unknown guid, or an entry that is not a BaseBuilding.
	/// </summary>
	public BaseBuilding GetBuildingForGUID(string guid) {
		if (guid.IsNullOrEmpty() || !buildings.ContainsKey(guid)) {
			return null;
		}

		return buildings[guid] as BaseBuilding;
	}

	/// <summary>
	/// During the FTUE the requested position is used as given; otherwise it is snapped to the
	/// closest valid location. The camera aims at the requested spot for rally zones and at the
	/// final spot for everything else. Each state gets a new random guid and the NONE action type.
	/// </summary>
	public static BuildingState MakeState(BuildingData newBuildingData, IntVector2 tryPosition) {
		IntVector2 position;
		if (TutorialManager.Instance.inFTUE()) {
			position = tryPosition;
		} else {
			position = Map.Instance.FindClosestValidBuildingLocation(tryPosition, newBuildingData);
		}

		if (newBuildingData is RallyZoneBuildingData) {
			TouchInputOrthograpicCameraMover.Instance.SetCameraTarget(new Vector3(tryPosition.x, 0f, tryPosition.y));
		} else {
			TouchInputOrthograpicCameraMover.Instance.SetCameraTarget(new Vector3(position.x, 0f, position.y)); // move the camera to the building
		}

		return new BuildingState(Guid.NewGuid().ToString(), newBuildingData.GetSingleKey(), position, BuildingActionType.NONE, DateTime.MinValue, false, 0, false, 0);
	}

	/// <summary>
	/// Reuses an existing object with the same guid, otherwise creates one. A temporary building
	/// replaces any earlier temporary one and is neither registered nor saved. isAlreadyInPlayer
	/// stops the reconcile step from writing back a state it has just read.
	/// </summary>
	public Building MakeBuilding(BuildingState state, bool isTemp = false, bool isAlreadyInPlayer = false) {
		Building newBuilding;

		// search in buildings first
		if (buildings.ContainsKey(state.guid)) {
			newBuilding = buildings[state.guid];
		} else {
			newBuilding = CreateBuildingOnMap(state.BuildingData, state.position) as Building;
		}

		// if building is still null, return null
		if (newBuilding == null) {
			Debug.LogError("newBuilding was NULL");
			return null;
		}

		// initialize it
		// if building is not in list, add it
		newBuilding.UpdateFromState(state, PlayerStateManager.Instance.Faction);

		if (isTemp) {
			ClearTemporaryBuilding();
			temporaryBuilding = newBuilding;
			return temporaryBuilding;
		}

		// Keeps one dictionary entry per guid, even when an existing object was reused.
		if (!buildings.ContainsKey(state.guid)) {
			buildings.Add(state.guid, null);
		}

		buildings[state.guid] = newBuilding;
		if (!isAlreadyInPlayer) {
			PlayerStateBuildings.AddBuildingState(state);
		}
		return newBuilding;
	}

	/// <summary>
	/// A temporary building is updated locally only. Any other guid must already be in the
	/// dictionary, or the indexer throws, and its state is then saved.
	/// </summary>
	public void UpdateBuildingState(BuildingState state) {

		if (temporaryBuilding != null) {
			if (temporaryBuilding.State.guid == state.guid) {
				temporaryBuilding.UpdateFromState(state, PlayerStateManager.Instance.Faction);
				return;
			}
		}

		buildings[state.guid].UpdateFromState(state, PlayerStateManager.Instance.Faction);
		PlayerStateBuildings.SetBuildingState(state);
	}
	
	/// <summary>
	/// Moves the highlight to the candidate position. The grid turns half-transparent red when the
	/// building cannot fit there, and a warm half-transparent tint when it can; the return value is
	/// the fit result.
	/// </summary>
	public bool UpdateGridColor(IntVector2 position, BaseBuilding buildingWeAreCheckingFor) {
		buildingHighlight.transform.position = new Vector3(position.x + (buildingWeAreCheckingFor.ourData.length - 1) / 2f, .05f, position.y + (buildingWeAreCheckingFor.ourData.width - 1) / 2f);

		if (!Map.Instance.CanBuildingFit(position, buildingWeAreCheckingFor.ourData, buildingWeAreCheckingFor)) {
			buildingHighlight.grid.material.color = new Color(1, 0, 0, .5f);
			return false;
		}

		buildingHighlight.grid.material.color = new Color(1, 0.85f, 0.25f, .5f);
		return true;
	}

	/// <summary>
	/// The saved state is removed even when no object exists. The return value says whether the
	/// guid was in the dictionary.
	/// </summary>
	public bool RemoveBuilding(BuildingState bs) {
		// remove building from playerstate if player state
		PlayerStateBuildings.RemoveBuildingState(bs);

		Building building;
		bool success = buildings.TryGetValue(bs.guid, out building);

		if (success) {
			building.RemoveMapNodes();
			building.RemoveBuilding(false);
			Destroy(building.gameObject);
		}

		bool removed = buildings.Remove(bs.guid);
		return removed;
	}

	/// <summary>
	/// Same flow as RemoveBuilding, but the saved entry is removed as a rubble placement rebuilt
	/// from the state's position, type, guid and rotation.
	/// </summary>
	public bool RemoveRubble(BuildingState bs) {
		// remove rubble from playerstate if player state
		PlayerStateBuildings.RemoveRubblePlacement(new RubblePlacement() {
			position = bs.position,
			rubbleId = bs.typeID,
			uid = bs.guid,
			isRotated = bs.rotated
		});

		Building building;
		bool success = buildings.TryGetValue(bs.guid, out building);

		if (success) {
			building.RemoveMapNodes();
			building.RemoveBuilding(false);
			Destroy(building.gameObject);
		}

		bool removed = buildings.Remove(bs.guid);
		return removed;
	}

	/// <summary>
	/// Linear scan of the stowed list, matching by guid.
	/// </summary>
	public bool IsStowed(BuildingState state) {
		foreach (var stowedBuilding in PlayerStateManager.Instance.Data.config.player_base.stowedBuildings.EnumeratedBuildingStates) {
			if (stowedBuilding.guid == state.guid) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// A building is added to the stowed list only if RemoveBuilding found its guid in the
	/// dictionary.
	/// </summary>
	public bool StowBuilding(BuildingState state) {
		if (RemoveBuilding(state)) {
			PlayerStateManager.Instance.Data.config.player_base.stowedBuildings.AddBuildingState(state);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only takes the state off the stowed list. Placing it back on the map is left to the caller.
	/// </summary>
	public bool UnstowBuilding(BuildingState state) {
		var ps = PlayerStateManager.Instance.Data.config.player_base;
		bool didRemove = ps.stowedBuildings.RemoveBuildingState(state);

		return didRemove;
	}

	/// <summary>
	/// Requires a temporary building with the same guid, which moves into the dictionary and saved
	/// data and then stops being temporary.
	/// </summary>
	public void ConfirmBuilding(BuildingState state) {
		if (temporaryBuilding.State.guid != state.guid) {
			Debug.LogError(string.Format("Somehow confirmed a building that wasn't in process:\nInProcess: {0}\nCandidate: {1}", temporaryBuilding.State, state));
			return;
		}

		buildings.Add(state.guid, temporaryBuilding);
		PlayerStateBuildings.AddBuildingState(state);

		temporaryBuilding.UpdateFromState(state, PlayerStateManager.Instance.Faction);
		temporaryBuilding = null;
	}

	/// <summary>
	/// Only stowed entries with DefenseBuildingData can match; any other kind is logged. Results
	/// are sorted highest level first.
	/// </summary>
	public List<BuildingState> GetStowedBuildingsOfType(string type) {
		List<BuildingState> buildingsToReturn = new List<BuildingState>();

		foreach (BuildingState currentState in PlayerStateManager.Instance.EnumeratedStowedBuildings) {
			var data = currentState.BuildingData;
			if (data != null) {
				var defData = data as DefenseBuildingData;
				if (defData != null) {
					if (defData.type == type) {
						buildingsToReturn.Add(currentState);
					}
				} else {
					Debug.LogError("you have a non defence building object stowed for object: " + currentState);
				}
			} else {
				Debug.LogWarning("we have no definition for stowed building: " + currentState);
			}
		}

		buildingsToReturn.Sort(BuildingState.BuildingLevelComparisonHighToLow);

		return buildingsToReturn;
	}

	/// <summary>
	/// Uses the same filter and lowest-level-first order as GetBuildingsOfType, over the non-stowed
	/// building states.
	/// </summary>
	public List<BuildingState> GetNonStowedBuildingsOfType(string type) {
		List<BuildingState> buildingsToReturn = new List<BuildingState>();

		foreach (BuildingState currentState in PlayerStateManager.Instance.EnumeratedBuildingStates) {
			if (currentState.BuildingData != null && currentState.BuildingData.type == type) {
				buildingsToReturn.Add(currentState);
			}
		}

		buildingsToReturn.Sort(BuildingState.BuildingLevelComparisonLowToHigh);

		return buildingsToReturn;
	}

	public List<BuildingState> GetBuildingsOfType(string type) {
		List<BuildingState> buildingsToReturn = new List<BuildingState>();

		foreach (BuildingState currentState in PlayerStateManager.Instance.EnumeratedBuildingStates) {
			if (currentState.BuildingData != null && currentState.BuildingData.type == type) {
				buildingsToReturn.Add(currentState);
			}
		}

		buildingsToReturn.Sort(BuildingState.BuildingLevelComparisonLowToHigh);

		return buildingsToReturn;
	}
}

/// <summary>
/// Reads and writes the player's own base from the player config.
/// </summary>
public class BuildingManagerPlayer : BuildingManager {

	protected override SavedPlacementData PlayerStateBuildings {
		get {
			return PlayerStateManager.Instance.Data.config.player_base.buildings;
		}
	}

	/// <summary>
	/// Keys are copied first so entries can be removed while walking them. Any guid missing from
	/// the saved buildings and rubble is removed, deselected if selected, and destroyed. Missing
	/// saved buildings are then created without being re-added to saved data, and existing ones are
	/// updated.
	/// </summary>
	protected override void SynchronizeBuildingsAndZoneState() {
		List<string> buildingsSet = new List<string>(buildings.Count);
		foreach (KeyValuePair<string, Building> keyValuePair in buildings) {
			buildingsSet.Add(keyValuePair.Key);
		}

		// Rubble uids are included so that debris objects created from placements are not
		// destroyed.
		HashSet<string> savedStateBuildings = new HashSet<string>();
		foreach (BuildingState buildingState in PlayerStateBuildings.EnumeratedBuildingStates) {
			savedStateBuildings.Add(buildingState.guid);
		}

		foreach (var rp in PlayerStateBuildings.EnumerateRubblePlacements()) {
			savedStateBuildings.Add(rp.uid);
		}

		foreach (string keyBuildingSet in buildingsSet) {
			if(savedStateBuildings.Contains(keyBuildingSet)) {
				continue;
			}

			Building building = buildings[keyBuildingSet];
			buildings.Remove(keyBuildingSet);

			building.RemoveMapNodes();

			if (SelectedBuilding == building as BaseBuilding) {
				Select(null);
			}
			Destroy(building.gameObject);
		}

		foreach (var buildingState in PlayerStateBuildings.EnumeratedBuildingStates) {
			if (!buildings.ContainsKey(buildingState.guid)) {
				MakeBuilding(buildingState, false, true);
			}
			else if (buildings[buildingState.guid] != null) {
				(buildings[buildingState.guid] as BaseBuilding).PlayerUpdateFromState(buildingState);
			}
		}
	}
}

/// <summary>
/// Works on the placement data most recently loaded by BaseLoader.
/// </summary>
public class BuildingManagerResource : BuildingManager {
	protected override SavedPlacementData PlayerStateBuildings {
		get {
			return BaseLoader.Instance.LastSavedPlacementData;
		}
	}

	/// <summary>
	/// Each building other than debris and the outpost HQ is checked against every other entry,
	/// including debris. On its first overlap, it is moved by a server MoveBuilding command if a
	/// different valid location exists. Otherwise its state is queued for removal.
	/// </summary>
	protected override void SynchronizeBuildingsAndZoneState() {
		// This only applies to the resource map.
		List<BuildingState> badBuildings = new List<BuildingState>();
		foreach (var keyValuePair in buildings) {
			Building building = keyValuePair.Value;
			if (building.ourData.buildingType == "Debris") {
				continue;
			}
			if (building.ourData.type == "outpostHQ") {
				continue;
			}

			foreach(var keyPair in buildings) {
				// Entries are compared by state guid, so a building never overlaps itself.
				if(keyPair.Value.State.guid == building.State.guid) {
					//this represents a self comparison.
					continue;
				} 

				if(building.Rectangle.IsOverlapping(keyPair.Value.Rectangle)) {
					IntVector2 suggestedPosition = Map.Instance.FindClosestValidBuildingLocation(building.State.position, building.ourData);
					if(suggestedPosition != building.State.position) {
						ServerInterface.Instance.Execute(new MoveBuilding(building as BaseBuilding, suggestedPosition, BaseLoader.Instance.CurrentSettings.zoneStateID));
					} else {

						badBuildings.Add(building.State);
					}
					break;
				}
			}
		}

		// Removal happens after both loops because RemoveBuilding changes buildings, which is
		// still being enumerated above. A building that overlaps several others is moved or
		// queued once.
		foreach (var badBuilding in badBuildings) {
			RemoveBuilding(badBuilding);
		}
	}
}
