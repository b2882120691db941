using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// The game's definitions and constants, read from the JSON files of a folder (Assets/Data/Definitions).
/// Each file fills the members it names.
/// </summary>
public class GameDataManager {
	public static GameDataManager Instance { get; private set; }

	public Dictionary<string, string> stringConstants = new Dictionary<string, string>();
	[JsonProperty] Dictionary<string, int> integerConstants = new Dictionary<string, int>();
	[JsonProperty] Dictionary<string, float> floatConstants = new Dictionary<string, float>();

	[JsonProperty] List<BuildingData> buildings = new List<BuildingData>();
	[JsonProperty] List<DebrisData> debris = new List<DebrisData>();
	[JsonProperty] List<DefenseBuildingData> defenseBuildings = new List<DefenseBuildingData>();
	[JsonProperty] List<RallyZoneBuildingData> rallyZones = new List<RallyZoneBuildingData>();

	[JsonIgnore] public Dictionary<string, BuildingData> buildingTypeData = new Dictionary<string, BuildingData>();
	[JsonIgnore] public Dictionary<string, DebrisData> debrisDataById = new Dictionary<string, DebrisData>();

	public static void Load(string folder) {
		var data = new GameDataManager();
		foreach (string file in Directory.GetFiles(folder, "*.json")) {
			JsonConvert.PopulateObject(File.ReadAllText(file), data);
		}
		var all = new List<BuildingData>(data.buildings);
		all.AddRange(data.debris);
		all.AddRange(data.defenseBuildings);
		all.AddRange(data.rallyZones);
		foreach (BuildingData building in all) {
			data.buildingTypeData[building.id] = building;
		}
		foreach (DebrisData rubble in data.debris) {
			data.debrisDataById[rubble.id] = rubble;
		}
		Instance = data;
	}

	public int GetIntegerConstant(string name, int defaultValue) {
		int value;
		return integerConstants.TryGetValue(name, out value) ? value : defaultValue;
	}

	public float GetFloatConstant(string name, float defaultValue) {
		float value;
		return floatConstants.TryGetValue(name, out value) ? value : defaultValue;
	}
}
