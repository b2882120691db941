using System.Collections.Generic;

/// <summary>
/// The definition of one building type at one level, from Assets/Data.
/// </summary>
public class BuildingData {
	/// <summary>
	/// The key a BuildingState's typeID names, for example "forge_1".
	/// </summary>
	public string id;
	public string type;
	public string buildingType;
	public int level;
	public int length;
	public int width;
	public bool moveable;
	public bool shouldRotate;
	/// <summary>
	/// Comma-separated component types added to the building in the base and in combat.
	/// </summary>
	public string script;
	public string combatScript;
	/// <summary>
	/// Seconds the construction takes.
	/// </summary>
	public int buildTime;
	public string iconPath;

	public string GetSingleKey() {
		return id;
	}

	public string GetObjectName() {
		return id;
	}

	public override string ToString() {
		return id;
	}
}
