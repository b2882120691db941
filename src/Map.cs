using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The map: where units of each size can walk, from the environment's path data, and the footprints of
/// the buildings on it.
/// </summary>
public class Map : MonoBehaviour {
	public enum WorkableBuildingType {
		CONSTRUCTING_ONLY
	}

	/// <summary>
	/// How many squares away FindClosestValidBuildingLocation looks.
	/// </summary>
	const int SEARCH_RANGE = 6;

	public static Map Instance { get; private set; }

	readonly Dictionary<int, PathSizeInfo> pathInfos = new Dictionary<int, PathSizeInfo>();
	readonly Dictionary<Building, IntRect2> footprints = new Dictionary<Building, IntRect2>();
	/// <summary>
	/// Each team's map objects by coarse cell (8 by 8 squares).
	/// </summary>
	readonly Dictionary<int, LinkedList<MapObject>[,]> coarseCells = new Dictionary<int, LinkedList<MapObject>[,]>();

	void Awake() {
		Instance = this;
	}

	public void LoadEnvironment(SavedPathData pathData) {
		pathInfos.Clear();
		foreach (PathSizeSaveData data in pathData.pathData) {
			pathInfos[data.size] = PathSizeInfo.Load(data);
		}
	}

	/// <summary>
	/// Null until an environment with paths for that size is loaded.
	/// </summary>
	public PathSizeInfo GetPathInfo(int size) {
		PathSizeInfo info;
		return pathInfos.TryGetValue(size, out info) ? info : null;
	}

	public bool IsInWalkablePolygon(IntVector2 pos, PathSizeInfo psi) {
		return psi != null && pos.x >= 0 && pos.y >= 0 && pos.x < PathSizeInfo.WIDTH && pos.y < PathSizeInfo.HEIGHT && psi.walkableAreasByPosition[pos.x, pos.y] >= 0;
	}

	public void SetFootprint(Building building, IntRect2 rectangle) {
		footprints[building] = rectangle;
	}

	public void RemoveFootprint(Building building) {
		footprints.Remove(building);
	}

	public IList<string> LoadedBuildings {
		get { return footprints.Keys.Where(b => b != null).Select(b => b.State.typeID).ToList(); }
	}

	public bool IsInMapCoarseBounds(int x, int y) {
		return x >= 0 && y >= 0 && x < PathSizeInfo.WIDTH / MapHelper.COARSE_SIZE && y < PathSizeInfo.HEIGHT / MapHelper.COARSE_SIZE;
	}

	/// <summary>
	/// The team's map objects in a coarse cell.
	/// </summary>
	public LinkedList<MapObject> GetMapObjectsByCoarsePosition(IntVector2 cell, int team) {
		LinkedList<MapObject>[,] cells;
		if (!coarseCells.TryGetValue(team, out cells)) {
			cells = new LinkedList<MapObject>[PathSizeInfo.WIDTH / MapHelper.COARSE_SIZE, PathSizeInfo.HEIGHT / MapHelper.COARSE_SIZE];
			coarseCells[team] = cells;
		}
		return cells[cell.x, cell.y] ?? (cells[cell.x, cell.y] = new LinkedList<MapObject>());
	}

	static IntVector2 CoarseCell(MapObject mapObject) {
		return new IntVector2(mapObject.Center.x / MapHelper.COARSE_SIZE, mapObject.Center.y / MapHelper.COARSE_SIZE);
	}

	public void AddMapObject(MapObject mapObject) {
		GetMapObjectsByCoarsePosition(CoarseCell(mapObject), mapObject.TeamID).AddLast(mapObject);
	}

	public void RemoveMapObject(MapObject mapObject) {
		GetMapObjectsByCoarsePosition(CoarseCell(mapObject), mapObject.TeamID).Remove(mapObject);
	}

	/// <summary>
	/// The shield of another owner that covers the square, unless the hero shooting stands inside it.
	/// </summary>
	public DamageRedirectionInstance? CheckForShieldOnSquare(int ownerId, IntVector2 pos, IntVector2? heroCenter, bool heroIsFlying = false) {
		foreach (ShieldSource shield in FindObjectsOfType<ShieldSource>()) {
			int radiusSquared = shield.shieldSize * shield.shieldSize;
			bool heroInside = heroCenter.HasValue && (heroCenter.Value - shield.mapObject.Center).SqrMagnitude <= radiusSquared;
			if (shield.mapObject.TeamID != ownerId && (pos - shield.mapObject.Center).SqrMagnitude <= radiusSquared && !heroInside) {
				return new DamageRedirectionInstance { shieldSize = shield.shieldSize, source = shield };
			}
		}
		return null;
	}

	public List<Building> GetListOfWorkableBuildings(WorkableBuildingType type) {
		return footprints.Keys.Where(b => b != null && b.State.actionType == BuildingActionType.Constructing).ToList();
	}

	/// <summary>
	/// True when every square of the footprint at pos is walkable and no other building stands on it.
	/// </summary>
	public bool CanBuildingFit(IntVector2 pos, BuildingData data, BaseBuilding buildingToIgnore) {
		var rectangle = new IntRect2(pos, new IntVector2(data.length, data.width));
		PathSizeInfo walkable = GetPathInfo(1);
		for (int i = 0; i < data.length; i++) {
			for (int j = 0; j < data.width; j++) {
				if (!IsInWalkablePolygon(pos + new IntVector2(i, j), walkable)) {
					return false;
				}
			}
		}
		return !footprints.Any(f => f.Key != null && f.Key != buildingToIgnore && f.Value.IsOverlapping(rectangle));
	}

	/// <summary>
	/// The nearest position within SEARCH_RANGE where the building fits, or pos itself when there is none.
	/// </summary>
	public IntVector2 FindClosestValidBuildingLocation(IntVector2 pos, BuildingData data) {
		for (int range = 0; range <= SEARCH_RANGE; range++) {
			IntVector2 best = pos;
			int bestDistance = int.MaxValue;
			foreach (IntVector2 offset in MapHelper.GetPointsAtRange(range)) {
				if (offset.SqrMagnitude < bestDistance && CanBuildingFit(pos + offset, data, null)) {
					best = pos + offset;
					bestDistance = offset.SqrMagnitude;
				}
			}
			if (bestDistance < int.MaxValue) {
				return best;
			}
		}
		return pos;
	}
}
