using UnityEngine;

/// <summary>
/// The display of what the selected object offers; null hides it.
/// </summary>
public class ContextDisplayManager : MonoBehaviour {
	public static ContextDisplayManager Instance { get; private set; }

	public ISelectable Context { get; private set; }

	void Awake() {
		Instance = this;
	}

	public void SetContext(ISelectable selected) {
		Context = selected;
	}
}
