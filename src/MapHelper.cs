using System.Collections.Generic;

/// <summary>
/// Offsets on the map's coarse grid (cells of 8 by 8 squares).
/// </summary>
public static class MapHelper
{
	public const int COARSE_SIZE = 8;

	/// <summary>
	/// The largest ring that can still fall on the coarse grid.
	/// </summary>
	public static int MaxRange()
	{
		return PathSizeInfo.HEIGHT / COARSE_SIZE;
	}

	/// <summary>
	/// The cells at exactly this many cells from the center, along either axis.
	/// </summary>
	public static IntVector2[] GetPointsAtRange(int range)
	{
		var points = new List<IntVector2>();
		for (int x = -range; x <= range; x++)
		{
			for (int y = -range; y <= range; y++)
			{
				if (System.Math.Max(System.Math.Abs(x), System.Math.Abs(y)) == range)
				{
					points.Add(new IntVector2(x, y));
				}
			}
		}
		return points.ToArray();
	}
}
