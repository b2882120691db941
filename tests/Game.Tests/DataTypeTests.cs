/*
 * Checks data types against definitions loaded in the constructor: gear level limits, new-item
 * tracking and JSON, resource paths for icons, particles and prefabs, map geometry records, grid
 * overlap, and the JSON names of definition classes. Each assertion pins an exact string or value,
 * so renaming a serialized member or reordering fields changes the expected output.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DataTypeTests : Stage
	{
		public DataTypeTests()
		{
			GameDataManager.Load("Assets/Data/Definitions");
		}

		[Fact]
		public void GearLevelsSeenStateAndOptInJson()
		{
			var gear = new PlayerGear(4, "Power Sword", 9);
			// Level 9 is one short of the maximum, and setting 10 reaches it.
			Assert.False(gear.IsMaxLevel());
			gear.Level = 10;
			Assert.True(gear.IsMaxLevel());
			// A plain Gear is never new; a PlayerGear stays new until SetSeen, which raises
			// OnChanged with the gear itself.
			Assert.False(new Gear("Bolter", 1).IsNew());
			PlayerGear changed = null;
			gear.OnChanged += g => changed = g;
			Assert.True(gear.IsNew());
			gear.SetSeen();
			Assert.False(gear.IsNew());
			Assert.Same(gear, changed);
			gear.equipCreatureID = 12;
			// Only the opted-in members are written, in this order and under these names.
			Assert.Equal("{\"id\":4,\"equipCreatureID\":12,\"isNew\":false,\"gearLevel\":10,\"gearName\":\"Power Sword\"}", JsonConvert.SerializeObject(gear));
			// A JSON object with no isNew reads back as new.
			PlayerGear read = JsonConvert.DeserializeObject<PlayerGear>("{\"id\":5,\"equipCreatureID\":null,\"gearLevel\":2,\"gearName\":\"Bolter\"}");
			Assert.Null(read.equipCreatureID);
			Assert.Equal(2, read.Level);
			Assert.True(read.IsNew());
			Assert.Equal("[GearSpec id: Power Sword lvl: 10]", GearSpec.FromPlayerGear(gear).ToString());
		}

		[Fact]
		public void IconsParticlesAndPrefabsLoadByPath()
		{
			Assert.Equal("Icons/Elements/fire", new Element { id = "fire" }.GetIcon().name);
			Assert.Equal("Particles/FusionAndAscension/fire_spirit", new Element { id = "fire" }.GetFuseParticle().name);
			Assert.Equal("Icons/GearTypes/blade", new GearType { id = "blade" }.GetIcon().name);
			var capturePoint = new CapturePointData { path = "MapObjects/CapturePoint" };
			Assert.Equal("CapturePoint", capturePoint.GetPrefab("Traitor", "ironWarriors").name);
			Object loaded = null;
			string loadedId = null;
			capturePoint.GetPrefab("Traitor", "ironWarriors", "cp-1", (o, id) => { loaded = o; loadedId = id; });
			// The callback overload passes the id straight through, and it delivers the same
			// prefab asset whatever faction arguments are given.
			Assert.Same(capturePoint.GetPrefab("Loyalist", null), loaded);
			Assert.Equal("cp-1", loadedId);
		}

		[Fact]
		public void MapDataKeepsItsRectangleBufferSquaresAndPolygonSquares()
		{
			var blood = new BloodMapObjectData(2, 3, 4, 5, "crater", true);
			// The third and fourth constructor arguments show up in the rectangle's size in
			// reverse order, 4 and 5 giving (5,4).
			Assert.Equal(new IntRect2(new IntVector2(2, 3), new IntVector2(5, 4)).ToString(), blood.Rectangle.ToString());
			blood.Position = new IntVector2(7, 8);
			blood.Dimensions = new IntVector2(1, 2);
			Assert.Equal(new IntRect2(new IntVector2(7, 8), new IntVector2(1, 2)).ToString(), blood.Rectangle.ToString());
			Assert.Equal(blood.Rectangle.ToString(), new BloodMapObjectData(blood).Rectangle.ToString());
			Assert.Equal(new IntRect2(IntVector2.zero, IntVector2.zero).ToString(), new BloodMapObjectData().Rectangle.ToString());

			var path = new PathSizeSaveData();
			path.AddBufferSquare(new IntVector2(3, 5));
			path.AddBufferSquare(7, 2);
			// Both overloads store squares as flat x,y pairs.
			Assert.Equal(new[] { 3, 5, 7, 2 }, path.bufferSquares);
			Assert.Equal(new[] { new IntVector2(3, 5), new IntVector2(7, 2) }, path.GetBufferSquares());

			var triangle = new IntConvexPolygon2();
			var save = new IntConvexPolygon2SaveState();
			save.vertices.AddRange(new[] { new IntVector2(0, 0), new IntVector2(2, 0), new IntVector2(0, 2) });
			triangle.ReInitialize(save);
			// The triangle covers every lattice point on or inside its edges, listed by x and then
			// by y.
			Assert.Equal(new[] { new IntVector2(0, 0), new IntVector2(0, 1), new IntVector2(0, 2), new IntVector2(1, 0), new IntVector2(1, 1), new IntVector2(2, 0) }, triangle.AllPositions);

			var fractional = new GameObject().AddComponent<Snap>();
			var whole = new GameObject().AddComponent<Snap>();
			fractional.length = fractional.width = whole.length = whole.width = 1;
			fractional.TopCornerPos = new Vector2(2.6f, 3);
			whole.TopCornerPos = new Vector2(3, 3);
			// A square at x 2.6 and length 1 reaches past 3, so it overlaps its neighbour; both
			// directions are checked to confirm the test is symmetric.
			Assert.True(fractional.Overlaps(whole));
			Assert.True(whole.Overlaps(fractional));
		}

		/// <summary>
		/// Gives the test its own concrete component type to add in place of GridSnapObject.
		/// </summary>
		class Snap : GridSnapObject
		{
		}

		[Fact]
		public void DefinitionsKeepTheirJsonNamesAndValues()
		{
			var settings = new RateAppSettings { requestOccasion = "victory", canTriggerRateApp = true, requirements = new Dictionary<string, int> { { "wins", 3 } } };
			// Members that are null or false are still written, under their snake-case names.
			Assert.Equal("{\"trigger_req\":{\"wins\":3},\"request_occasion\":\"victory\",\"sequence\":null,\"completed\":false,\"trigger\":true,\"trigger_on\":null}", JsonConvert.SerializeObject(settings));
			Assert.Equal("ID: crit Value: 5 }", new GearModifierData { id = "crit", value = 5 }.ToString());
			Assert.Equal(BonusModifierType.Percent, new BonusTypeData("Damage").type);
			Assert.Equal("lvl3", new GearLevelData { id = "lvl3" }.GetId());
			var scroller = new GameObject("s").AddComponent<CreatureScrollerPrefab>();
			scroller.textMesh = scroller.gameObject.AddComponent<TextMesh>();
			scroller.iconMount = scroller.gameObject.AddComponent<Renderer>();
			scroller.SetText("Guardsman");
			var icon = new Texture2D();
			scroller.MountIcon(icon);
			Assert.Equal("Guardsman", scroller.textMesh.text);
			Assert.Same(icon, scroller.iconMount.material.mainTexture);
		}
	}
}
