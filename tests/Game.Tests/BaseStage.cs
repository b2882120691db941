/*
 * Gives tests a loaded base scene and touch helpers. The constructor loads the base through the
 * Host and runs one frame. Touch turns a square into a screen point from the camera's current x
 * and z, sets touch 1 and runs a frame, so Tap takes two frames and Drag three.
 */
using System.Linq;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>
	/// The Host's base scene, loaded. With the camera over (24,24), square (x,y) is at screen
	/// (512 + 16(x-24), 384 + 16(y-24)).
	/// </summary>
	public abstract class BaseStage : Stage
	{
		protected readonly BuildingManager manager;

		protected BaseStage(string zoneStateID = null, string environment = "PlayerBase")
		{
			manager = Host.Scenes.Base(zoneStateID, environment);
			Frames(1);
		}

		protected static BaseBuilding Building(string guid)
		{
			return BuildingManager.Instance.GetBuildingForGUID(guid);
		}

		protected static void Touch(int x, int y, TouchPhase phase)
		{
			Vector3 camera = Camera.main.transform.position;
			// With the camera over (24,24), square (30,20) maps to (512+96, 384-64) = (608, 320).
			Input.SetTouch(1, new Vector2(512 + 16 * (x - camera.x), 384 + 16 * (y - camera.z)), phase);
			Engine.Frame();
		}

		protected static void Tap(int x, int y)
		{
			Touch(x, y, TouchPhase.Began);
			Touch(x, y, TouchPhase.Ended);
		}

		protected static void Drag(int fromX, int fromY, int toX, int toY)
		{
			Touch(fromX, fromY, TouchPhase.Began);
			Touch(toX, toY, TouchPhase.Moved);
			Touch(toX, toY, TouchPhase.Ended);
		}

		protected BaseWorkerController[] Builders
		{
			get { return manager.GetComponentsInChildren<BaseWorkerController>(); }
		}
	}
}
