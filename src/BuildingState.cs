using System;
using Newtonsoft.Json;

/// <summary>
/// A building as saved: where it stands, which type it is and what it is doing since when.
/// </summary>
public class BuildingState {
	public string guid;
	public string typeID;
	public IntVector2 position;
	public BuildingActionType actionType;
	public DateTime actionStartTime;
	public bool isStowed;
	/// <summary>
	/// Seconds the current action takes.
	/// </summary>
	public int actionDuration;
	public bool rotated;
	public int storedResources;

	[JsonConstructor]
	private BuildingState() {
	}

	public BuildingState(string guid, string typeID, IntVector2 position, BuildingActionType actionType, DateTime actionStartTime, bool isStowed, int actionDuration, bool rotated, int storedResources) {
		this.guid = guid;
		this.typeID = typeID;
		this.position = position;
		this.actionType = actionType;
		this.actionStartTime = actionStartTime;
		this.isStowed = isStowed;
		this.actionDuration = actionDuration;
		this.rotated = rotated;
		this.storedResources = storedResources;
	}

	/// <summary>
	/// The definition its typeID names, or null when there is none.
	/// </summary>
	[JsonIgnore]
	public BuildingData BuildingData {
		get {
			BuildingData data;
			return typeID != null && GameDataManager.Instance.buildingTypeData.TryGetValue(typeID, out data) ? data : null;
		}
	}

	public static int BuildingLevelComparisonLowToHigh(BuildingState a, BuildingState b) {
		return a.BuildingData.level.CompareTo(b.BuildingData.level);
	}

	public static int BuildingLevelComparisonHighToLow(BuildingState a, BuildingState b) {
		return b.BuildingData.level.CompareTo(a.BuildingData.level);
	}

	public override string ToString() {
		return string.Format("[BuildingState {0} {1} at {2} {3}]", guid, typeID, position, actionType);
	}
}
