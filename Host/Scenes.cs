using System;
using TALROLOR.UI;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The scenes: there are no scene files, so each creates its root objects with the project's classes
	/// and boots them as the game's bootstrap would.
	/// </summary>
	public static class Scenes
	{
		public static readonly string[] Names = { "base", "resource", "battle", "world", "audit" };

		public static bool Build(string name)
		{
			switch (name)
			{
			case "base":
				Base(null, "PlayerBase");
				return true;
			case "resource":
				Base("resource_01", "ResourceMap");
				return true;
			case "battle":
			case "world":
			case "audit":
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Game data loaded, the server stand-in started on the player state (PLAYER_STATE names its file),
		/// the managers created.
		/// </summary>
		public static GameObject Boot()
		{
			GameDataManager.Load("Assets/Data/Definitions");
			new ServerInterface(new GameServer(Environment.GetEnvironmentVariable("PLAYER_STATE") ?? "Assets/Data/PlayerState.json"));
			var managers = new GameObject("Managers");
			managers.AddComponent<PlayerStateManager>();
			managers.AddComponent<SoundManager>();
			managers.AddComponent<ParticleManager>();
			managers.AddComponent<MainUI>();
			managers.AddComponent<TutorialManager>();
			managers.AddComponent<UIPopupManager>();
			managers.AddComponent<AccountManager>();
			managers.AddComponent<ContextDisplayManager>();
			return managers;
		}

		/// <summary>
		/// A base seen from above: the player's own (zoneStateID null) or a zone's. Its loader loads it in the
		/// first frame.
		/// </summary>
		public static BuildingManager Base(string zoneStateID, string environment)
		{
			GameObject managers = Boot();
			managers.AddComponent<Map>();
			managers.AddComponent<BaseLoader>().CurrentSettings = new LoaderSettings { zoneStateID = zoneStateID, environmentConfig = environment };

			var camera = new GameObject("Main Camera").AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 24;
			camera.transform.position = new Vector3(24, 50, 24);
			camera.transform.localEulerAngles = new Vector3(90, 0, 0);
			var tracker = camera.gameObject.AddComponent<TouchTracker>();
			Wire(tracker, "activeLayers", (LayerMask)LayerMask.GetMask("Ground", "Buildings"));
			Wire(tracker, "blockingLayers", (LayerMask)LayerMask.GetMask("UI"));
			camera.gameObject.AddComponent<TouchInputOrthograpicCameraMover>();
			camera.gameObject.AddComponent<DragonManager>();

			var ground = new GameObject("Ground");
			ground.layer = LayerMask.NameToLayer("Ground");
			ground.transform.position = new Vector3(31.5f, -1, 63.5f);
			ground.AddComponent<BoxCollider>().size = new Vector3(64, 1, 128);
			new GameObject("RallyZoneRubble").AddComponent<RallyZoneRubbleController>();

			var root = new GameObject("BuildingManager");
			var highlight = new GameObject("Highlight").AddComponent<BuildingHighlight>();
			highlight.transform.parent = root.transform;
			highlight.grid = new GameObject("HighlightGrid").AddComponent<Renderer>();
			highlight.grid.transform.parent = highlight.transform;
			highlight.gameObject.SetActive(false);
			var grid = new GameObject("Grid");
			grid.transform.parent = root.transform;
			grid.SetActive(false);
			BuildingManager manager = zoneStateID == null ? (BuildingManager)root.AddComponent<BuildingManagerPlayer>() : root.AddComponent<BuildingManagerResource>();
			Wire(manager, "buildingHighlight", highlight);
			manager.grid = grid;
			return manager;
		}

		/// <summary>
		/// A reference or value set as the scene would hold it.
		/// </summary>
		static void Wire(object target, string field, object value)
		{
			ViewLoader.SetMember(target, field, type => value);
		}
	}
}
