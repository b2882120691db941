/// <summary>
/// A rectangle of squares: Origin is its first square and Size its extent along x and y.
/// </summary>
public struct IntRect2
{
	public IntVector2 Origin;
	public IntVector2 Size;

	public IntRect2(IntVector2 origin, IntVector2 size)
	{
		Origin = origin;
		Size = size;
	}

	public override string ToString()
	{
		return Origin + " size " + Size;
	}

	/// <summary>
	/// True when the two rectangles share at least one square.
	/// </summary>
	public bool IsOverlapping(IntRect2 other)
	{
		return Origin.x < other.Origin.x + other.Size.x && other.Origin.x < Origin.x + Size.x
			&& Origin.y < other.Origin.y + other.Size.y && other.Origin.y < Origin.y + Size.y;
	}
}
