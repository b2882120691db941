/*
 * Tests that drive scenes through the shared Stage host: each builds or boots a scene, advances
 * frames, then checks scene objects or the captured log. The audit tests show the audit running
 * across frames, with its report logged only once it finishes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WorldAuditPushTests : Stage
	{
		[Fact]
		public void EachPlaceholderIsReplacedByItsPrefabInPlaceAndInTheList()
		{
			WorldMapController world = Host.Scenes.World();
			Frames(1);
			Assert.Equal(new[] { "StoryNode1", "StoryNode2", "StoryNode3" }, world.storyNodes.Select(n => n.name));
			Assert.All(world.storyNodes, n => Assert.NotNull(n.GetComponent<BoxCollider>()));
			Assert.All(world.storyNodes, n => Assert.Null(n.GetComponent<LoadPrefabInPlace>()));
			// The replacement keeps its placeholder's position.
			Assert.Equal(new Vector3(10, 0, 5), world.storyNodes[1].transform.position);
			Assert.Same(world.transform, world.storyNodes[2].transform.parent);
			// Three children means no placeholder is left beside its prefab.
			Assert.Equal(3, world.transform.childCount);
		}

		/// <summary>
		/// Boots first, then adds Map before MapAuditor on one object.
		/// </summary>
		static MapAuditor Auditor()
		{
			Host.Scenes.Boot();
			var go = new GameObject("MapAuditor");
			go.AddComponent<Map>();
			return go.AddComponent<MapAuditor>();
		}

		[Fact]
		public void TheAuditReportsEachSquareOutsideTheWalkableAreaAndSkipsABrokenFile()
		{
			MapAuditor auditor = Auditor();
			auditor.auditMaps = true;
			// After two frames the audit is still running and has logged no report.
			Frames(2);
			Assert.True(auditor.running);
			Assert.DoesNotContain("Bad Maps", Log);
			Frames(3);
			Assert.False(auditor.running);
			Assert.Contains("[Error] FAILED! outpost_broken.txt", Log);
			Assert.Contains("[Log] Bad Maps:\noutpost_bad.txt\n\n", Log);
			Assert.Contains("[Log] Bad Guids By Map\noutpost_bad.txt\nbad-power\nbad-rubble\n\n", Log);
			// Each bad guid is followed by its squares, with a blank line between guids.
			Assert.Contains("outpost_bad.txt\nbad-power\n(21, 10)\n(21, 11)\n\nbad-rubble\n(4, 8)\n(4, 9)\n", Log);
			Assert.DoesNotContain("good-", Log);
			Assert.DoesNotContain("fine-turret", Log);
		}

		[Fact]
		public void AZoneWithNoSizeOnePathsHasEverySquareReported()
		{
			MapAuditor auditor = Auditor();
			// A fresh temp tree holding only these two files, so the audit reads nothing else.
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(dir, "Assets/NotBundled/Env"));
			Directory.CreateDirectory(Path.Combine(dir, "Assets/NotBundled/ZoneStates"));
			// Only size 2 path data exists, so the turret at (3, 4) must be reported.
			File.WriteAllText(Path.Combine(dir, "Assets/NotBundled/Env/Wide.txt"), "{ \"pathData\": [ { \"size\": 2, \"walkableAreas\": [], \"bufferSquares\": [] } ] }");
			File.WriteAllText(Path.Combine(dir, "Assets/NotBundled/ZoneStates/wide.txt"), "{ \"environmentConfig\": \"Wide\", \"buildings\": { \"entries\": [ { \"guid\": \"t\", \"buildingType\": \"turret_1\", \"position\": { \"x\": 3, \"y\": 4 } } ] } }");
			Directory.SetCurrentDirectory(dir);
			auditor.auditMaps = true;
			Frames(3);
			Assert.Contains("[Error] Building: t is placed in invalid spot: (3, 4)", Log);
			Assert.Contains("Bad Maps:\nwide.txt", Log);
		}

		[Fact]
		public void BootSubscribesTheDeviceToTheCurrentLanguagesChannel()
		{
			GameObject managers = Host.Scenes.Boot();
			Assert.NotNull(managers.GetComponent<AndroidNotificationService>());
			Assert.Contains("english", ParseAndroid.subscribedChannels);
			Assert.Contains("[Log] Parse: device subscribed to channel english", Log);
			// A second manager is created and destroyed; after a frame the booted one must still
			// be Instance.
			Object.Destroy(new GameObject().AddComponent<PushNotificationManager>().gameObject);
			Frames(1);
			Assert.Same(managers.GetComponent<PushNotificationManager>(), PushNotificationManager.Instance);
		}
	}
}
