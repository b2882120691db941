using System.Collections.Generic;

/// <summary>
/// The buildings of a zone state.
/// </summary>
public class InterpolatableBuildingData
{
	public List<BuildingInterpolationEntry> entries = new List<BuildingInterpolationEntry>();

	public IEnumerable<BuildingInterpolationEntry> EnumerateInterpolationEntries()
	{
		return entries;
	}
}
