using UnityEngine;

/// <summary>
/// Previews, as rubble, the rally zones the player can still build.
/// </summary>
public class RallyZoneRubbleController : MonoBehaviour {
	public int rubbleShown;

	public void DoRefresh() {
		rubbleShown = Mathf.Max(0, GameDataManager.Instance.GetIntegerConstant("max_rally_zones", 0) - BuildingManager.Instance.GetRallyZoneCount());
	}
}
