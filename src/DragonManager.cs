using UnityEngine;

/// <summary>
/// Drags the selected building: a press on it and a move take it to the square under the finger, the
/// grid showing whether it fits there; lifting the finger drops it.
/// </summary>
public class DragonManager : MonoBehaviour {
	public static DragonManager Instance { get; private set; }

	public BaseBuilding CurrentlyDraggingBuilding { get; private set; }

	public bool ValidPosition { get; set; }

	BaseBuilding pressed;
	int finger;
	IntVector2 grabOffset;

	void Awake() {
		Instance = this;
		ValidPosition = true;
		TouchTracker tracker = GetComponent<TouchTracker>();
		tracker.TouchStarted += OnTouchStarted;
		tracker.TouchMovedValid += OnTouchMoved;
		tracker.TouchEnded += OnTouchEnded;
	}

	static IntVector2 Square(RaycastHit hit) {
		return new IntVector2(Mathf.RoundToInt(hit.point.x), Mathf.RoundToInt(hit.point.z));
	}

	void OnTouchStarted(TouchTracker.TouchTrackingEventData data, ref LayerMask fingerMask) {
		BaseBuilding selected = BuildingManager.Instance.SelectedBuilding;
		if (selected != null && selected.ourData.moveable && data.hitInfo.collider.gameObject == selected.gameObject) {
			pressed = selected;
			finger = data.fingerId;
			grabOffset = selected.Position - Square(data.hitInfo);
		}
	}

	void OnTouchMoved(TouchTracker.TouchTrackingEventData data, ref LayerMask fingerMask) {
		if (pressed == null || data.fingerId != finger) {
			return;
		}
		IntVector2 square = Square(data.hitInfo) + grabOffset;
		if (CurrentlyDraggingBuilding == null) {
			if (square == pressed.Position) {
				return;
			}
			CurrentlyDraggingBuilding = pressed;
			BuildingManager.Instance.OnStartDragging();
		}
		pressed.transform.position = new Vector3(square.x, 0, square.y);
		ValidPosition = BuildingManager.Instance.UpdateGridColor(square, pressed);
	}

	void OnTouchEnded(TouchTracker.TouchTrackingEventData data, ref LayerMask fingerMask) {
		if (data.fingerId == finger) {
			if (CurrentlyDraggingBuilding != null) {
				EndDrag();
			}
			pressed = null;
		}
	}

	/// <summary>
	/// Drops the dragged building: it moves when the square is valid and goes back when it is not.
	/// </summary>
	public void EndDrag() {
		BaseBuilding building = CurrentlyDraggingBuilding;
		CurrentlyDraggingBuilding = null;
		pressed = null;
		BuildingManager.Instance.OnStopDragging(ValidPosition);
		if (!ValidPosition) {
			building.StopDrag(false);
		}
		ValidPosition = true;
		BuildingManager.Instance.RefreshContextUI();
	}
}
