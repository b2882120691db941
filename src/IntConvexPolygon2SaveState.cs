using System.Collections.Generic;

/// <summary>
/// A convex polygon as saved: its corner squares in order.
/// </summary>
public class IntConvexPolygon2SaveState
{
	public List<IntVector2> vertices = new List<IntVector2>();
}
