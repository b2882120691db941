/*
 * Moves a builder toward a target each frame at a fixed speed: beside the BaseBuilding it was
 * assigned, or, when idle, toward random walkable squares on the Map. CreateBuilder parents it
 * under the BuildingManager and picks the mode.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A builder: it works beside the building it was sent to, or wanders between walkable squares.
/// </summary>
public class BaseWorkerController : MonoBehaviour {
	const float SPEED = 2f;

	public BaseBuilding workingOn;
	Vector3 destination;

	public static BaseWorkerController CreateBuilder(Building building) {
		var builder = new GameObject("Builder").AddComponent<BaseWorkerController>();
		builder.transform.parent = BuildingManager.Instance.transform;
		if (building is BaseBuilding) {
			builder.StartWorkingOnBuilding((BaseBuilding)building);
		} else {
			builder.StartWanderingAround();
		}
		return builder;
	}

	public void StartWorkingOnBuilding(BaseBuilding building) {
		workingOn = building;
		// The builder stands one square back on x and z from the building's origin; a building at
		// (10,0,6) puts it at (9,0,5).
		destination = building.transform.position + new Vector3(-1, 0, -1);
	}

	public void StartWanderingAround() {
		workingOn = null;
		destination = RandomWalkableSquare();
	}

	Vector3 RandomWalkableSquare() {
		PathSizeInfo walkable = Map.Instance.GetPathInfo(1);
		// A random area is picked first, then a random square in it, so squares in small areas
		// come up more often.
		IList<IntVector2> squares = walkable.walkableAreas[Random.Range(0, walkable.walkableAreas.Count)].AllPositions;
		IntVector2 square = squares[Random.Range(0, squares.Count)];
		return new Vector3(square.x, 0, square.y);
	}

	void Update() {
		Vector3 step = destination - transform.position;
		// When the remaining distance fits within one frame's step, the builder snaps to the
		// destination instead of overshooting. An idle builder then picks a new square, while a
		// working one stays put.
		if (step.magnitude > SPEED * Time.deltaTime) {
			transform.position = transform.position + step.normalized * (SPEED * Time.deltaTime);
		} else {
			transform.position = destination;
			if (workingOn == null) {
				destination = RandomWalkableSquare();
			}
		}
	}
}
