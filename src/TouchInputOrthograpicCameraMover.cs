using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base's touch input on its top-down camera: a tap on a building toggles its selection, a tap on
/// the ground deselects. SetCameraTarget moves the camera over a point.
/// </summary>
public class TouchInputOrthograpicCameraMover : MonoBehaviour {
	/// <summary>
	/// A touch that ends within this many pixels of where it began is a tap.
	/// </summary>
	const float TAP_DISTANCE = 10f;

	public static TouchInputOrthograpicCameraMover Instance { get; private set; }

	readonly Dictionary<int, KeyValuePair<Vector2, ISelectable>> touches = new Dictionary<int, KeyValuePair<Vector2, ISelectable>>();

	void Awake() {
		Instance = this;
		TouchTracker tracker = GetComponent<TouchTracker>();
		tracker.TouchStarted += OnTouchStarted;
		tracker.TouchEnded += OnTouchEnded;
	}

	void OnTouchStarted(TouchTracker.TouchTrackingEventData data, ref LayerMask fingerMask) {
		touches[data.fingerId] = new KeyValuePair<Vector2, ISelectable>(data.screenPosition, data.hitInfo.collider.GetComponentInParent<ISelectable>());
	}

	void OnTouchEnded(TouchTracker.TouchTrackingEventData data, ref LayerMask fingerMask) {
		KeyValuePair<Vector2, ISelectable> start;
		if (!touches.TryGetValue(data.fingerId, out start)) {
			return;
		}
		touches.Remove(data.fingerId);
		Vector2 moved = data.screenPosition - start.Key;
		if (moved.x * moved.x + moved.y * moved.y <= TAP_DISTANCE * TAP_DISTANCE) {
			BuildingManager.Instance.ToggleSelect(start.Value);
		}
	}

	public void SetCameraTarget(Vector3 target) {
		transform.position = new Vector3(target.x, transform.position.y, target.z);
	}
}
