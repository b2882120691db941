/*
 * Audits saved zone layouts. Setting auditMaps starts one coroutine, which reads each zone-state
 * text file and its environment's path settings, builds walkability data for the size-1 path, and
 * tests every cell of each building and rubble footprint against the map's walkable polygon.
 * Failing cells are gathered per file and per id, then logged as three text reports once all files
 * are done. A file that throws is logged and skipped, and one frame passes between files.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class MapAuditor : MonoBehaviour {

    public bool auditMaps;
    public bool running;

	// Update is called once per frame
	void Update () {
	    // running blocks a second audit while one is still in progress.
	    if (auditMaps && !running)
	    {
	        // Clearing the request flag makes one request start exactly one audit.
	        auditMaps = false;
	        running = true;
            StartCoroutine(AuditMaps());
	    }
	}

    IEnumerator AuditMaps()
    {
        // badMaps lists file names, badGuidsByMap maps a file to its offending ids, and
        // badSquaresByGuid maps a file and id to every failing cell.
        List<string> badMaps = new List<string>();
        Dictionary<string, List<string>> badGuidsByMap = new Dictionary<string, List<string>>();
        Dictionary<string, Dictionary<string, List<IntVector2>>> badSquaresByGuid =
            new Dictionary<string, Dictionary<string, List<IntVector2>>>();

        Debug.Log("Auditing Maps!");
        // This relative folder path resolves against the process working directory.
        DirectoryInfo zoneStatesDir = new DirectoryInfo("Assets/NotBundled/ZoneStates");
        FileInfo[] zoneStateFiles = zoneStatesDir.GetFiles("*.txt");

        foreach (var info in zoneStateFiles)
        {
            Debug.Log("Deserializing: " + info.Name);
            var text = File.ReadAllText("Assets/NotBundled/ZoneStates/" + info.Name);

            try
            {
                // psi stays null when no path entry has size 1, and is passed on as it is.
                PathSizeInfo psi = null;
                var data = JsonConvert.DeserializeObject<InterpolatablePlacementData>(text);
                var pathSettings =
                    (SavedPathData) JsonConvert.DeserializeObject(File.ReadAllText("Assets/NotBundled/Env/" + data.environmentConfig + ".txt"), typeof (SavedPathData));
                foreach (var pathSize in pathSettings.pathData)
                {
                    // Only the first size-1 entry is used; the break ignores any later ones.
                    if (pathSize.size == 1)
                    {
                        psi = GetPathSizeInfo(pathSize);
                        break;
                    }
                }
                foreach (var bie in data.buildings.EnumerateInterpolationEntries())
                {
                    // Any exception in this block abandons the rest of the current file, and the
                    // catch below logs it.
                    var length = GameDataManager.Instance.buildingTypeData[bie.buildingType].length;
                    var width = GameDataManager.Instance.buildingTypeData[bie.buildingType].width;
                    for (var i = 0; i < length; ++i)
                    {
                        for (var j = 0; j < width; ++j)
                        {
                            // A footprint with length 2 and width 3 at (5, 7) checks the six cells
                            // from (5, 7) to (6, 9).
                            var pos = bie.position + new IntVector2(i, j);
                            if (!Map.Instance.IsInWalkablePolygon(pos, psi))
                            {
                                // The Contains checks keep each file name and each id listed once,
                                // however many of its cells fail.
                                if (!badMaps.Contains(info.Name))
                                    badMaps.Add(info.Name);
                                if (!badGuidsByMap.ContainsKey(info.Name))
                                    badGuidsByMap.Add(info.Name, new List<string>());
                                if (!badGuidsByMap[info.Name].Contains(bie.guid))
                                    badGuidsByMap[info.Name].Add(bie.guid);
                                if (!badSquaresByGuid.ContainsKey(info.Name))
                                    badSquaresByGuid.Add(info.Name, new Dictionary<string, List<IntVector2>>());
                                if (!badSquaresByGuid[info.Name].ContainsKey(bie.guid))
                                    badSquaresByGuid[info.Name].Add(bie.guid, new List<IntVector2>());
                                // Cells are not deduplicated; every failing cell of the entry is
                                // appended.
                                badSquaresByGuid[info.Name][bie.guid].Add(pos);
                                Debug.LogError("Building: " + bie.guid + " is placed in invalid spot: " + pos);
                            }
                        }
                    }
                }
                // Rubble footprints come from the same type table, keyed by rubbleId, and their
                // uid goes into the same per-file id lists as building guids.
                foreach (var rp in data.rubble.EnumerateRubblePlacements())
                {
                    var length = GameDataManager.Instance.buildingTypeData[rp.rubbleId].length;
                    var width = GameDataManager.Instance.buildingTypeData[rp.rubbleId].width;
                    for (var i = 0; i < length; ++i)
                    {
                        for (var j = 0; j < width; ++j)
                        {
                            var pos = rp.position + new IntVector2(i, j);
                            if (!Map.Instance.IsInWalkablePolygon(pos, psi))
                            {
                                if (!badMaps.Contains(info.Name))
                                    badMaps.Add(info.Name);
                                if (!badGuidsByMap.ContainsKey(info.Name))
                                    badGuidsByMap.Add(info.Name, new List<string>());
                                if (!badGuidsByMap[info.Name].Contains(rp.uid))
                                    badGuidsByMap[info.Name].Add(rp.uid);
                                if (!badSquaresByGuid.ContainsKey(info.Name))
                                    badSquaresByGuid.Add(info.Name, new Dictionary<string, List<IntVector2>>());
                                if (!badSquaresByGuid[info.Name].ContainsKey(rp.uid))
                                    badSquaresByGuid[info.Name].Add(rp.uid, new List<IntVector2>());
                                badSquaresByGuid[info.Name][rp.uid].Add(pos);
                                Debug.LogError("Rubble: " + rp.uid + " is placed in invalid spot: " + pos);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // After logging, the loop moves on to the next file, keeping results already
                // recorded for this one.
                Debug.LogError("FAILED! " + info.Name + "\n" + e);
            }
            // Yielding after each file, including failed ones, spreads the audit over frames.
            yield return new WaitForEndOfFrame();
        }
        var badMapsReport = "Bad Maps:\n";
        var badGuidsReport = "Bad Guids By Map\n";
        var badSquaresReport = "Bad Squares By GUID";
        foreach (var map in badMaps)
        {
            badMapsReport += map + "\n";
        }
        foreach (var map in badGuidsByMap.Keys)
        {
            badGuidsReport += map + "\n";
            foreach (var guid in badGuidsByMap[map])
            {
                badGuidsReport += guid + "\n";
            }
            badGuidsReport += "\n";
        }
        // Each file name is followed by its ids, each id by its cell positions, with a blank line
        // after every id and every file.
        foreach (var map in badSquaresByGuid.Keys)
        {
            badSquaresReport += map + "\n";
            foreach (var guid in badSquaresByGuid[map].Keys)
            {
                badSquaresReport += guid + "\n";
                foreach (var pos in badSquaresByGuid[map][guid])
                {
                    badSquaresReport += pos + "\n";
                }
                badSquaresReport += "\n";
            }
            badSquaresReport += "\n";
        }
        Debug.Log(badMapsReport);
        Debug.Log(badGuidsReport);
        Debug.Log(badSquaresReport);
        // Clearing running lets Update accept the next audit request.
        running = false;
    }

    /// <summary>
    /// Builds a PathSizeInfo grid from saved data: every cell is first set to -2, buffer squares to
    /// -3, then each walkable polygon's cells take that polygon's list index. Because polygons are
    /// written last, a cell that is both buffer and polygon ends up with the polygon index.
    /// </summary>
    PathSizeInfo GetPathSizeInfo(PathSizeSaveData data)
    {
        var psi = new PathSizeInfo();
        psi.size = data.size;
        for (var i = 0; i < PathSizeInfo.WIDTH; ++i)
        {
            for (var j = 0; j < PathSizeInfo.HEIGHT; ++j)
            {
                psi.walkableAreasByPosition[i, j] = -2; //-2 is out of bounds, -1 is in bounds but not traversable
            }
        }
        foreach (var pos in data.GetBufferSquares())
        {
            psi.walkableAreasByPosition[pos.x, pos.y] = -3; //-2 is out of bounds, -1 is in bounds but not traversable, -3 is in bounds but buffer so non-traversable
        }
        // The loop index i becomes the area id, so cells of the first polygon hold 0, the second
        // 1, and so on.
        for (var i = 0; i < data.walkableAreas.Count; ++i)
        {
            var wa = data.walkableAreas[i];
            var walkableArea = new IntConvexPolygon2();
            walkableArea.ReInitialize(wa);
            psi.walkableAreas.Add(walkableArea);
            for (var j = 0; j < walkableArea.Count; ++j)
            {
                psi.walkableAreasByPosition[walkableArea.AllPositions[j].x, walkableArea.AllPositions[j].y] = i;
            }
        }
        if (psi.walkableAreaAdjacencies == null)
        {
            psi.walkableAreaAdjacencies = new List<List<List<IntVector2>>>(128);
        }
        // The saved adjacency list object itself is assigned to psi.
        psi.walkableAreaAdjacencies = data.adjacencies;
        return psi;
    }
}
