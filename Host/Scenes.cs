using System;
using System.IO;
using Newtonsoft.Json.Linq;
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
				Battle("Assets/Data/Battles/battle_01.json");
				return true;
			case "world":
				World();
				return true;
			case "audit":
				Boot();
				var auditor = new GameObject("MapAuditor");
				auditor.AddComponent<Map>();
				auditor.AddComponent<MapAuditor>();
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
			managers.AddComponent<LocalizationManager>();
			managers.AddComponent<SuperSonicAdsManager>();
			managers.AddComponent<PushNotificationManager>();
			managers.AddComponent<NotificationHandler>();
			PushNotificationManager.Instance.Init();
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
		/// The world map with three story-node placeholders, each carrying LoadPrefabInPlace and the story
		/// node view as its prefab; as each wakes it is replaced.
		/// </summary>
		public static WorldMapController World()
		{
			Boot();
			var world = new GameObject("WorldMap").AddComponent<WorldMapController>();
			var prefab = Resources.Load<GameObject>("World/StoryNode");
			for (int i = 0; i < 3; i++)
			{
				var placeholder = new GameObject("StoryNode" + (i + 1));
				placeholder.SetActive(false);
				placeholder.transform.parent = world.transform;
				placeholder.transform.position = new Vector3(10 * i, 0, 5 * i);
				Wire(placeholder.AddComponent<LoadPrefabInPlace>(), "prefab", prefab);
				world.storyNodes.Add(placeholder);
				placeholder.SetActive(true);
			}
			return world;
		}

		/// <summary>
		/// A battle from its file: the relics each team brought, the map's buildings, and the creatures, each
		/// with the controller script its definition names, as the game's spawner would make them. The
		/// ExecutionManager then runs their logic steps.
		/// </summary>
		public static GameObject Battle(string file)
		{
			Boot();
			var battle = new GameObject("Battle");
			battle.AddComponent<Map>();
			battle.AddComponent<ExecutionManager>();
			battle.AddComponent<GameManager>();
			battle.AddComponent<RelicManager>();
			battle.AddComponent<UserKilledAppManager>();
			JObject data = JObject.Parse(File.ReadAllText(file));
			foreach (JToken team in data["relics"])
			{
				RelicManager.Instance.SetRelicsInPlay((int)team["team"], team["relics"].ToObject<System.Collections.Generic.List<RelicInfo>>());
			}
			foreach (JToken entry in data["buildings"])
			{
				BuildingData building = GameDataManager.Instance.buildingTypeData[(string)entry["typeID"]];
				var position = entry["position"].ToObject<IntVector2>();
				var made = (Building)BuildingManager.CreateBuildingOnMap(building, position, battle.transform, SceneType.COMBAT, (int)entry["team"]);
				made.UpdateFromState(new BuildingState(Guid.NewGuid().ToString(), building.id, position, BuildingActionType.Active, DateTime.MinValue, false, 0, false, 0), null);
			}
			var units = new GameObject("Units");
			foreach (JToken entry in data["units"])
			{
				var go = new GameObject((string)entry["name"]);
				go.transform.parent = units.transform;
				go.transform.position = new Vector3((int)entry["position"]["x"], 0, (int)entry["position"]["y"]);
				var creature = new Creature((string)entry["type"], (int)entry["level"], (string)entry["legion"], (bool?)entry["hero"] ?? false);
				var controller = (CreatureController)go.AddComponent(ViewLoader.FindType(creature.Definition.script));
				controller.SetCreature(creature, (int)entry["team"], "rallyZone-" + entry["slot"], new CreatureCompany { slot = (int)entry["slot"] });
				controller.DamageReceiver.SetHealth((long)entry["health"], controller.DamageReceiver.MaxHealth);
			}
			return battle;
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
