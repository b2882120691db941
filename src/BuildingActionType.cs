/// <summary>
/// What a building is doing: NONE for a new state that is not placed yet.
/// </summary>
public enum BuildingActionType {
	NONE,
	ConstructionState,
	Constructing,
	Upgrading,
	Active
}
