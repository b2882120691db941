using System.Collections.Generic;

/// <summary>
/// A convex polygon on the square grid, with every square inside it or on its edges.
/// </summary>
public class IntConvexPolygon2
{
	readonly List<IntVector2> allPositions = new List<IntVector2>();
	List<IntVector2> vertices = new List<IntVector2>();

	public IList<IntVector2> AllPositions { get { return allPositions; } }

	public int Count { get { return allPositions.Count; } }

	public void ReInitialize(IntConvexPolygon2SaveState saveState)
	{
		vertices = new List<IntVector2>(saveState.vertices);
		allPositions.Clear();
		if (vertices.Count == 0)
		{
			return;
		}
		int minX = int.MaxValue, minY = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue;
		foreach (IntVector2 v in vertices)
		{
			minX = System.Math.Min(minX, v.x);
			minY = System.Math.Min(minY, v.y);
			maxX = System.Math.Max(maxX, v.x);
			maxY = System.Math.Max(maxY, v.y);
		}
		for (int x = minX; x <= maxX; x++)
		{
			for (int y = minY; y <= maxY; y++)
			{
				if (Contains(new IntVector2(x, y)))
				{
					allPositions.Add(new IntVector2(x, y));
				}
			}
		}
	}

	/// <summary>
	/// True when the square is inside or on an edge, whichever way round the corners go.
	/// </summary>
	public bool Contains(IntVector2 point)
	{
		bool anyLeft = false, anyRight = false;
		for (int i = 0; i < vertices.Count; i++)
		{
			IntVector2 a = vertices[i], b = vertices[(i + 1) % vertices.Count];
			long cross = (long)(b.x - a.x) * (point.y - a.y) - (long)(b.y - a.y) * (point.x - a.x);
			anyLeft |= cross > 0;
			anyRight |= cross < 0;
		}
		return !(anyLeft && anyRight);
	}
}
