using System.Linq;
using UnityEngine;

/// <summary>
/// The player's account figures that come from the state: defense points.
/// </summary>
public class AccountManager : MonoBehaviour {
	public static AccountManager Instance { get; private set; }

	public int DefensePoints { get; private set; }

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// The sum of the defense points of the defense buildings placed in the base.
	/// </summary>
	public void UpdateDefensePoints() {
		DefensePoints = PlayerStateManager.Instance.EnumeratedBuildingStates.Select(s => s.BuildingData as DefenseBuildingData).Where(d => d != null).Sum(d => d.defensePoints);
	}
}
