/*
 * Checks how TouchTracker handles touches and the mouse, plus two small view helpers. The
 * constructor puts an orthographic camera above the origin looking down, sets the tracker's active
 * and blocking layer masks through ViewLoader, and records every event as a string, so each test
 * compares the whole event sequence. Touch feeds one input for finger 1 at the given x and
 * advances a frame.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TouchTrackerTests : Stage
	{
		/// <summary>
		/// Layer numbers turned into single-bit masks for the tracker's active and blocking layers.
		/// </summary>
		const int Active = 10, Blocking = 5;
		readonly TouchTracker tracker;
		readonly List<string> events = new List<string>();

		public TouchTrackerTests()
		{
			tracker = Camera(0, new Vector3(0, 10, 0)).gameObject.AddComponent<TouchTracker>();
			ViewLoader.SetField(tracker, "activeLayers", 1 << Active, null);
			ViewLoader.SetField(tracker, "blockingLayers", 1 << Blocking, null);
			tracker.TouchStarted += (TouchTracker.TouchTrackingEventData d, ref LayerMask m) => events.Add("Start " + d.fingerId + " " + d.hitInfo.collider.name);
			tracker.TouchMovedValid += (TouchTracker.TouchTrackingEventData d, ref LayerMask m) => events.Add("Valid " + d.hitInfo.collider.name);
			tracker.TouchMovedInvalid += (TouchTracker.TouchTrackingEventData d, ref LayerMask m) => events.Add("Invalid " + d.hasHit);
			tracker.TouchEnded += (TouchTracker.TouchTrackingEventData d, ref LayerMask m) => events.Add("End " + d.fingerId);
		}

		static Camera Camera(float depth, Vector3 position)
		{
			var camera = new GameObject("camera").AddComponent<Camera>();
			camera.orthographic = true;
			camera.depth = depth;
			camera.transform.position = position;
			// A 90-degree turn about x points the camera straight down at the colliders.
			camera.transform.localEulerAngles = new Vector3(90, 0, 0);
			return camera;
		}

		static BoxCollider Box(string name, int layer, Vector3 position)
		{
			var go = new GameObject(name);
			go.layer = layer;
			go.transform.position = position;
			return go.AddComponent<BoxCollider>();
		}

		static void Touch(float x, TouchPhase phase)
		{
			Input.SetTouch(1, new Vector2(x, 384), phase);
			Engine.Frame();
		}

		[Fact]
		public void ATouchStartsOnAnActiveColliderThenMovesAndEnds()
		{
			ViewLoader.SetField(tracker, "disableMouse", true, null);
			Box("house", Active, Vector3.zero);
			Touch(512, TouchPhase.Began);
			Touch(512, TouchPhase.Moved);
			Touch(100, TouchPhase.Moved);
			Touch(100, TouchPhase.Ended);
			Touch(512, TouchPhase.Moved);
			Touch(512, TouchPhase.Began);
			Touch(512, TouchPhase.Canceled);
			Touch(512, TouchPhase.Began);
			// An end or cancel first reports a move at its position and then ends; a move with no
			// touch in progress reports nothing, as after the first end.
			Assert.Equal(new[] { "Start 1 house", "Valid house", "Invalid False", "Invalid False", "End 1", "Start 1 house", "Valid house", "End 1", "Start 1 house" }, events);
		}

		[Fact]
		public void ABlockingHitStartsNothingAndAHandlersMaskStaysWithItsFinger()
		{
			ViewLoader.SetField(tracker, "disableMouse", true, null);
			Box("house", Active, Vector3.zero);
			BoxCollider roof = Box("roof", Blocking, new Vector3(0, 2, 0));
			// The roof above the house is on the blocking layer, so the touch starts nothing.
			Touch(512, TouchPhase.Began);
			Assert.Empty(events);

			roof.enabled = false;
			tracker.TouchStarted += (TouchTracker.TouchTrackingEventData d, ref LayerMask m) => m = m | (1 << Active);
			Touch(512, TouchPhase.Began);
			Touch(512, TouchPhase.Moved);
			// With the roof disabled the start reaches the house; the extra handler's mask stays
			// with finger 1, and the next move is reported invalid even though it hits.
			Assert.Equal(new[] { "Start 1 house", "Invalid True" }, events);
		}

		[Fact]
		public void TheHigherDepthCameraIsTriedFirst()
		{
			ViewLoader.SetField(tracker, "disableMouse", true, null);
			Box("near", Active, Vector3.zero);
			Camera(5, new Vector3(100, 10, 0));
			Box("far", Active, new Vector3(100, 0, 0));
			Touch(512, TouchPhase.Began);
			// The depth 5 camera is tried before the depth 0 one, so the touch reaches the far
			// box.
			Assert.Equal(new[] { "Start 1 far" }, events);
		}

		[Fact]
		public void TheMouseIsFingerHundredUnlessDisabled()
		{
			Box("house", Active, Vector3.zero);
			Input.SetMouse(new Vector2(512, 384), true, false);
			Engine.Frame();
			Input.SetMouse(new Vector2(512, 384), false, true);
			Engine.Frame();
			ViewLoader.SetField(tracker, "disableMouse", true, null);
			Input.SetMouse(new Vector2(512, 384), true, false);
			Engine.Frame();
			// The mouse reports as finger 100; once disableMouse is set, a further press produces
			// no event.
			Assert.Equal(new[] { "Start 100 house", "Valid house", "End 100" }, events);
		}
	}

	public class ScrollerAndTileTests : Stage
	{
		[Fact]
		public void MountSpriteLayersParentsScalesAndPlacesTheIcon()
		{
			var prefab = new GameObject("scroller");
			var mount = new GameObject("mount").transform;
			mount.parent = prefab.transform;
			prefab.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(1, 2, 1));
			var scroller = prefab.AddComponent<BuildingScrollerPrefab>();
			scroller.mountPoint = mount;
			var icon = new GameObject("icon");
			icon.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(4, 1, 1));

			scroller.MountSprite(icon);

			Assert.Equal(LayerMask.NameToLayer("GUI"), icon.layer);
			Assert.Same(mount, icon.transform.parent);
			// The icon moves to the GUI layer under the mount and receives the asserted scale and
			// offset.
			Assert.Equal(Vector3.one * 1.5f, icon.transform.localScale);
			Assert.Equal(new Vector3(0, -10, 0), icon.transform.localPosition);
		}

		[Fact]
		public void SetDestroysTheTileObjectItReplaces()
		{
			var old = new GameObject("old");
			var entries = new[] { new MapTileEntry(1, old, new TileEntry(0, 0)) };
			var replacement = new GameObject("new");
			entries[0].Set(2, replacement, new TileEntry(3, 90));
			// Unity destroys the replaced object only at the end of the frame, so a frame must run
			// before the check.
			Engine.Frame();
			Assert.True(old == null);
			Assert.Same(replacement, entries[0].tileObject);
			Assert.Equal(2, entries[0].type);
		}
	}
}
