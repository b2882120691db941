/// <summary>
/// Types of ingame resources
/// </summary>
public enum Resource {
	/// <summary>
	/// Explicit values keep the numbers fixed if members are reordered.
	/// </summary>
	NONE = 0,
	XP = 1,
	MUNITIONS = 2,
	POWER = 3,
	GLORY = 4,
	DP = 5,
	PREMIUM = 6
}
