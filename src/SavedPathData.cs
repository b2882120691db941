using System.Collections.Generic;

/// <summary>
/// A map environment's path data: the walkable areas for each unit size.
/// </summary>
public class SavedPathData
{
	public List<PathSizeSaveData> pathData = new List<PathSizeSaveData>();
}
