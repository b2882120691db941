using System.Collections.Generic;

/// <summary>
/// Where units of one size can walk: for each square of the 64 by 128 grid the index of its walkable
/// area, -1 in bounds but not traversable, -2 out of bounds, -3 a buffer square.
/// </summary>
public class PathSizeInfo
{
	public const int WIDTH = 64;
	public const int HEIGHT = 128;

	public int size;
	public int[,] walkableAreasByPosition = new int[WIDTH, HEIGHT];
	public List<IntConvexPolygon2> walkableAreas = new List<IntConvexPolygon2>();
	public List<List<List<IntVector2>>> walkableAreaAdjacencies;

	public static PathSizeInfo Load(PathSizeSaveData data)
	{
		var psi = new PathSizeInfo();
		psi.size = data.size;
		for (int i = 0; i < WIDTH; ++i)
		{
			for (int j = 0; j < HEIGHT; ++j)
			{
				psi.walkableAreasByPosition[i, j] = -2;
			}
		}
		foreach (var pos in data.GetBufferSquares())
		{
			psi.walkableAreasByPosition[pos.x, pos.y] = -3;
		}
		for (int i = 0; i < data.walkableAreas.Count; ++i)
		{
			var area = new IntConvexPolygon2();
			area.ReInitialize(data.walkableAreas[i]);
			psi.walkableAreas.Add(area);
			foreach (IntVector2 pos in area.AllPositions)
			{
				psi.walkableAreasByPosition[pos.x, pos.y] = i;
			}
		}
		psi.walkableAreaAdjacencies = data.adjacencies;
		return psi;
	}
}
