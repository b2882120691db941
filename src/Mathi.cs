/// <summary>
/// Integer maths for the deterministic battle logic.
/// </summary>
public static class Mathi
{
	public static int SquareRoot(int value)
	{
		int root = (int)System.Math.Sqrt(value);
		while (root * root > value)
		{
			root--;
		}
		return root;
	}

	public static int Max(int a, int b)
	{
		return a > b ? a : b;
	}

	public static int Min(int a, int b)
	{
		return a < b ? a : b;
	}

	/// <summary>
	/// a / b rounded to the nearest integer. Dividing by zero gives the largest int of a's sign (0 for 0).
	/// </summary>
	public static int divRound(int a, int b)
	{
		if (b == 0)
		{
			return a == 0 ? 0 : a > 0 ? int.MaxValue : int.MinValue;
		}
		return (int)System.Math.Round((double)a / b, System.MidpointRounding.AwayFromZero);
	}

	/// <summary>
	/// The maximum is excluded.
	/// </summary>
	public static int RandomNumber(int min, int max)
	{
		return UnityEngine.Random.Range(min, max);
	}
}
