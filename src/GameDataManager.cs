/*
 * Reads every JSON file in a folder into one object, then builds lookup tables of buildings and
 * debris by id and of troops and heroes by type and level. Instance is set only after all tables
 * are built. Lookups differ on a missing key: some throw, some return null, the constant getters
 * return the caller's default.
 */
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

	public string ParseApplicationID;
	public string ParseClientKey;
	public Dictionary<string, string> stringConstants = new Dictionary<string, string>();
	/// <summary>
	/// Private but JsonProperty, so the files fill it; callers read it through GetIntegerConstant.
	/// </summary>
	[JsonProperty] Dictionary<string, int> integerConstants = new Dictionary<string, int>();
	[JsonProperty] Dictionary<string, float> floatConstants = new Dictionary<string, float>();

	[JsonProperty] List<BuildingData> buildings = new List<BuildingData>();
	[JsonProperty] List<DebrisData> debris = new List<DebrisData>();
	[JsonProperty] List<DefenseBuildingData> defenseBuildings = new List<DefenseBuildingData>();
	[JsonProperty] List<RallyZoneBuildingData> rallyZones = new List<RallyZoneBuildingData>();

	[JsonProperty] List<CombatUnitData> troops = new List<CombatUnitData>();
	[JsonProperty] List<HeroData> heroes = new List<HeroData>();
	[JsonProperty] List<Legion> legions = new List<Legion>();
	[JsonProperty] List<AbilityAtLevel> abilities = new List<AbilityAtLevel>();

	/// <summary>
	/// Troop and hero definitions by type, then level.
	/// </summary>
	[JsonIgnore] public Dictionary<string, Dictionary<int, CombatUnitData>> TroopLevelMap = new Dictionary<string, Dictionary<int, CombatUnitData>>();
	/// <summary>
	/// Filled only by Load from the heroes list, not from JSON; GetHeroData reads it.
	/// </summary>
	[JsonIgnore] public Dictionary<string, Dictionary<int, CombatUnitData>> HeroLevelMap = new Dictionary<string, Dictionary<int, CombatUnitData>>();
	/// <summary>
	/// Relic inventory slots by forge level, and the prices of the premium slots in buying order.
	/// </summary>
	public List<int> relicSlotsByForgeLevel = new List<int>();
	public List<int> premiumRelicSlotPrices = new List<int>();
	[JsonProperty] Dictionary<RELIC_RARITY, Pair<ShardTypes, int>> relicSaleValues = new Dictionary<RELIC_RARITY, Pair<ShardTypes, int>>();
	public Dictionary<ShardTypes, ShardData> shardData = new Dictionary<ShardTypes, ShardData>();

	[JsonIgnore] public Dictionary<string, BuildingData> buildingTypeData = new Dictionary<string, BuildingData>();
	[JsonIgnore] public Dictionary<string, DebrisData> debrisDataById = new Dictionary<string, DebrisData>();

	public static void Load(string folder) {
		var data = new GameDataManager();
		// PopulateObject reuses existing lists, so a list spread over several files accumulates
		// entries. GetFiles order is unspecified, so a plain member set in two files keeps
		// whichever file is read last.
		foreach (string file in Directory.GetFiles(folder, "*.json")) {
			JsonConvert.PopulateObject(File.ReadAllText(file), data);
		}
		// Four lists feed one id table in this order, so an id repeated in a later list replaces
		// the earlier entry.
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
		foreach (CombatUnitData troop in data.troops) {
			AddLevel(data.TroopLevelMap, troop);
		}
		foreach (HeroData hero in data.heroes) {
			AddLevel(data.HeroLevelMap, hero);
		}
		Instance = data;
	}

	/// <summary>
	/// Two definitions with the same type and level: the one later in the list wins.
	/// </summary>
	static void AddLevel(Dictionary<string, Dictionary<int, CombatUnitData>> map, CombatUnitData unit) {
		if (!map.ContainsKey(unit.type)) {
			map[unit.type] = new Dictionary<int, CombatUnitData>();
		}
		map[unit.type][unit.level] = unit;
	}

	/// <summary>
	/// The kind and number of shards a relic trades for, by its rarity.
	/// </summary>
	public Pair<ShardTypes, int> getSaleValueForRelic(RelicInfo relic) {
		// Throws KeyNotFoundException when the rarity has no sale value.
		return relicSaleValues[relic.rarity];
	}

	public Legion GetLegion(string id) {
		// Null when no legion has the id.
		return legions.Find(l => l.id == id);
	}

	public CombatUnitData GetHeroData(string type, int level) {
		// Throws when the type or the level is missing.
		return HeroLevelMap[type][level];
	}

	public AbilityAtLevel GetSpecificAbility(AbilityType type, int level) {
		return abilities.Find(a => a.type == type && a.level == level);
	}

	public int GetIntegerConstant(string name, int defaultValue) {
		int value;
		return integerConstants.TryGetValue(name, out value) ? value : defaultValue;
	}

	/// <summary>
	/// "2d 5h", "3h 20m", "4m 9s" or "9s".
	/// </summary>
	public string ConvertTimeToString(TimeSpan time) {
		// Negative durations show as "0s".
		if (time < TimeSpan.Zero) {
			time = TimeSpan.Zero;
		}
		if (time.TotalDays >= 1) {
			// Lower parts are dropped: 2 days 5 hours 30 minutes gives "2d 5h".
			return (int)time.TotalDays + "d " + time.Hours + "h";
		}
		if (time.TotalHours >= 1) {
			return time.Hours + "h " + time.Minutes + "m";
		}
		// 4 minutes 9 seconds gives "4m 9s"; 59 seconds gives "59s".
		return time.TotalMinutes >= 1 ? time.Minutes + "m " + time.Seconds + "s" : time.Seconds + "s";
	}

	public float GetFloatConstant(string name, float defaultValue) {
		float value;
		return floatConstants.TryGetValue(name, out value) ? value : defaultValue;
	}
}
