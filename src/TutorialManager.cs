using UnityEngine;

/// <summary>
/// Where the player is in the first-time tutorial, and whether a defense battle is running.
/// </summary>
public class TutorialManager : MonoBehaviour {
	public static TutorialManager Instance { get; private set; }

	public bool defenseBattleRunning;

	void Awake() {
		Instance = this;
	}

	public bool isInDefenseBattle() {
		return defenseBattleRunning;
	}

	/// <summary>
	/// In the first-time user experience until the player's tutorial is completed.
	/// </summary>
	public bool inFTUE() {
		return !PlayerStateManager.Instance.Data.config.tutorialCompleted;
	}
}
