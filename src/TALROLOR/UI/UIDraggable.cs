using UnityEngine;
namespace TALROLOR.UI {
	/// <summary>
	/// A UI element that can be dragged onto a UIDraggableTarget.
	/// </summary>
	public class UIDraggable : MonoBehaviour {
	}
}
