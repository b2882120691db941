using System;

/// <summary>
/// A square on the integer map grid.
/// </summary>
public struct IntVector2
{
	public int x;
	public int y;

	public IntVector2(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public static IntVector2 zero { get { return new IntVector2(0, 0); } }

	public static IntVector2 one { get { return new IntVector2(1, 1); } }

	public int SqrMagnitude { get { return x * x + y * y; } }

	public static IntVector2 operator +(IntVector2 a, IntVector2 b)
	{
		return new IntVector2(a.x + b.x, a.y + b.y);
	}

	public static IntVector2 operator -(IntVector2 a, IntVector2 b)
	{
		return new IntVector2(a.x - b.x, a.y - b.y);
	}

	public static bool operator ==(IntVector2 a, IntVector2 b)
	{
		return a.x == b.x && a.y == b.y;
	}

	public static bool operator !=(IntVector2 a, IntVector2 b)
	{
		return !(a == b);
	}

	/// <summary>
	/// Where the line from 'from' to 'to' first enters the circle; when 'from' is already inside, the
	/// square 'distance' squares from it toward 'to'. Null when the line misses the circle.
	/// </summary>
	public static IntVector2? GetClosestPointOnCircleEdgeOrSpecificDistanceSquaresIfInsideCircle(IntVector2 center, int radius, IntVector2 from, IntVector2 to, int distance)
	{
		int steps = Math.Max(Math.Abs(to.x - from.x), Math.Abs(to.y - from.y));
		if (steps == 0)
		{
			return null;
		}
		bool inside = (from - center).SqrMagnitude <= radius * radius;
		for (int i = 0; i <= steps; i++)
		{
			var point = new IntVector2(from.x + (int)Math.Round((double)(to.x - from.x) * i / steps), from.y + (int)Math.Round((double)(to.y - from.y) * i / steps));
			if (inside ? i >= Math.Min(distance, steps) : (point - center).SqrMagnitude <= radius * radius)
			{
				return point;
			}
		}
		return null;
	}

	public override bool Equals(object obj)
	{
		return obj is IntVector2 && this == (IntVector2)obj;
	}

	public override int GetHashCode()
	{
		return x * 397 ^ y;
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ")";
	}
}
