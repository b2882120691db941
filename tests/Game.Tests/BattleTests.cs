/*
 * Runs battle scenes built from JSON to check archmagos healing, the skulls that carry each heal,
 * and how BattleTracker records and reports a battle; it also covers SpellFX visuals and audio and
 * the stat and JSON rules of Creature. Battle writes a scene file from compact unit strings and
 * loads it. Steps advances the simulation one execution step at a time so heal timings can be
 * counted exactly, and Unit finds a unit by name. Expected health values depend on the slot-1
 * relic and on the one turret every generated battle includes.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleTests : Stage
	{
		/// <summary>
		/// Single throws if no unit or several units carry the name, so names within a battle must
		/// be unique.
		/// </summary>
		static DamageReceiver Unit(string name)
		{
			return GameObject.FindObjectsOfType<DamageReceiver>().Single(d => d.name == name);
		}

		/// <summary>
		/// Drives the execution manager directly rather than rendering frames, so counts in these
		/// tests are simulation steps.
		/// </summary>
		static void Steps(int count)
		{
			for (int i = 0; i < count; i++)
			{
				ExecutionManager.Instance.Step();
			}
		}

		/// <summary>
		/// A battle of the given units, entries "name type team x y health slot", team 0 holding a +20%
		/// healing relic for archmagos in slot 1.
		/// </summary>
		void Battle(params string[] units)
		{
			// The scene loader takes a path, so the definition goes through a temporary file that
			// is deleted right after loading; the loader must read it during the call.
			string file = Path.GetTempFileName();
			File.WriteAllText(file, JsonConvert.SerializeObject(new
			{
				relics = new[] { new { team = 0, relics = new[] { new { _id = "r", name = "Mercy", slot = 1, bonuses = new[] { new { type = "specific_troop_healing", amount = 20, target = "archmagos" } } } } } },
				buildings = new[] { new { typeID = "turret_1", position = new { x = 60, y = 60 }, team = 1 } },
				units = units.Select(u => u.Split(' ')).Select(u => new { name = u[0], type = u[1], level = 1, legion = "ultramarines", team = int.Parse(u[2]), position = new { x = int.Parse(u[3]), y = int.Parse(u[4]) }, health = int.Parse(u[5]), slot = int.Parse(u[6]), hero = u[1] == "captain" })
			}));
			Host.Scenes.Battle(file);
			File.Delete(file);
		}

		[Fact]
		public void TheArchmagosHealsHurtAlliesInRangeOnly()
		{
			Host.Scenes.Battle("Assets/Data/Battles/battle_01.json");
			// The shared battle file holds heal range and skull speed values that cannot be
			// parsed; both are logged as errors and the battle still runs.
			Assert.Contains("[Error] could not parse the heal range on the archmagos!", Log);
			Assert.Contains("[Error] could not parse skull speed on the archmagos!", Log);
			Frames(90);
			// Only hurt allies in range gain health; the full, far, enemy and vehicle units end
			// exactly at their starting values.
			Assert.True(Unit("HurtGuardsman").Health > 400);
			Assert.True(Unit("HurtDreadnought").Health > 1000);
			Assert.True(Unit("MedicaePatient").Health > 500);
			Assert.Equal(1000, Unit("FullGuardsman").Health);
			Assert.Equal(300, Unit("FarGuardsman").Health);
			Assert.Equal(200, Unit("Enemy").Health);
			Assert.Equal(1500, Unit("MedicaeVehicle").Health);
		}

		[Fact]
		public void EachHealIsBasePlusHundredthsOfMaxRaisedByTheRelicBonus()
		{
			Battle("A archmagos 0 20 20 800 1", "B archmagosMedicae 0 50 20 800 0", "P guardsman 0 21 20 100 0", "Q guardsman 0 51 20 100 0");
			// Six steps pass with no heal, and the seventh lands both heals.
			Steps(6);
			Assert.Equal(100, Unit("P").Health);
			Steps(1);
			// P gains 18 from the slot-1 archmagos and Q gains 15 from the slot-0 medicae unit, so
			// 18 is 15 raised by the relic's 20 percent.
			Assert.Equal(118, Unit("P").Health);
			Assert.Equal(115, Unit("Q").Health);
		}

		[Fact]
		public void ASkullSlowerThanOneSquareAStepArrivesAfterItsTravelTime()
		{
			Battle("P guardsman 0 21 20 100 0");
			var creature = new Creature("archmagos", 1, "ultramarines", false);
			// The archmagos is built and attached by hand here so that its skull travel comes from
			// this extra data rather than from the scene file.
			creature.Definition.extraData = "1,12,8,5,100";
			var archmagos = new GameObject("A");
			archmagos.transform.position = new Vector3(20, 0, 20);
			archmagos.AddComponent<ArchmagosController>().SetCreature(creature, 0, "rallyZone-0", new CreatureCompany { slot = 0 });
			Steps(12);
			// The heal lands on step 13 instead of step 7, and the difference is the slow skull's
			// travel time.
			Assert.Equal(100, Unit("P").Health);
			Steps(1);
			Assert.Equal(115, Unit("P").Health);
		}

		[Fact]
		public void OneSkullATargetAndNoneForTheDeadOrTheUntagged()
		{
			Battle("A archmagos 0 20 20 800 0", "B archmagos 0 22 20 800 0", "P guardsman 0 21 20 100 0", "Dead guardsman 0 21 21 0 0", "V dreadnought 0 51 21 100 0", "M archmagosMedicae 0 50 20 800 0");
			Steps(7);
			// Two archmagi stand beside P, yet it gains only one 15-point heal, so each target
			// holds at most one skull.
			Assert.Equal(115, Unit("P").Health);
			Assert.Equal(0, Unit("Dead").Health);
			Assert.Equal(100, Unit("V").Health);
			Assert.True(SkullController.IsTargettedByASkull(Unit("P").GetComponent<MapObject>()));
		}

		[Fact]
		public void SkullsReturnFromFullOrDeadTargetsAndADyingArchmagosFreesItsTargets()
		{
			Battle("A archmagos 0 20 20 800 0", "P guardsman 0 21 20 990 0", "Q guardsman 0 20 21 100 0");
			MapObject p = Unit("P").GetComponent<MapObject>(), q = Unit("Q").GetComponent<MapObject>();
			Steps(7);
			// P starts at 990 and ends at 1000 rather than 1005, so a heal stops at maximum
			// health.
			Assert.Equal(1000, Unit("P").Health);
			Steps(1);
			// One step later the skull has left the now full P and targets Q.
			Assert.False(SkullController.IsTargettedByASkull(p));
			Assert.True(SkullController.IsTargettedByASkull(q));
			// 5000 damage kills A's 800 health, and in the same step its skull releases Q.
			Unit("A").TakeDamage(5000);
			Steps(1);
			Assert.False(SkullController.IsTargettedByASkull(q));
			Assert.Contains("[Log] A died", Log);
		}

		[Fact]
		public void BattleTrackingRecordsMergesAndSnapshots()
		{
			Battle("A archmagos 0 20 20 800 0", "C captain 0 10 10 2500 0");
			var tracker = new BattleTracker(2);
			CombatUnitData guardsman = GameDataManager.Instance.TroopLevelMap["guardsman"][1], captain = GameDataManager.Instance.HeroLevelMap["captain"][1];
			tracker.TroopDeployed(0, guardsman, "rz1", 3);
			tracker.TroopDeployed(0, guardsman, "rz1", 2);
			tracker.TroopDeployed(0, captain, "rz1", 1);
			tracker.TroopDeployed(0, guardsman, "rz1", 1);
			// Consecutive deployments of one unit merge, so 3 and 2 make 5; the captain breaks the
			// run, so the last guardsman starts a new record.
			Assert.Equal(new[] { 5, 1, 1 }, tracker.reportInProgress.deploymentRecords[0].Select(u => u.units));

			tracker.TroopKilled(0, guardsman, "rz1", 4);
			tracker.TroopKilled(0, captain, "rz1", 1);
			tracker.TroopKilled(1, guardsman, "rz9", 1);
			// Team 0 lost 4 guardsmen and 1 captain, 5 in all; the team 1 kill at rz9 is not
			// counted by rally zone.
			Assert.Equal(5, tracker.GetTroopsKilled(0));
			Assert.Equal(1, UserKilledAppManager.Instance.troopsKilled["rz1"]);
			Assert.Equal(1, UserKilledAppManager.Instance.heroesKilled["rz1"]);
			Assert.False(UserKilledAppManager.Instance.troopsKilled.ContainsKey("rz9"));
			tracker.TroopResurrected(GameManager.Instance.GetHeroForPlayer(0), 1);
			Assert.False(UserKilledAppManager.Instance.heroesKilled.ContainsKey("rallyZone-0"));
			Assert.Single(tracker.reportInProgress.resurrectionRecords[0]);

			tracker.MortalBlowStruck(0, "guardsman", "orc");
			tracker.AbilityUsed(0, "orbitalStrike");
			tracker.AbilityUsed(0, "orbitalStrike");
			tracker.UpdatePoints(0, 40);
			tracker.EnergyRemaing(1, 7);
			tracker.BattleDuration(120);
			tracker.GameEnded(BattleEndType.TimeOut);
			tracker.TeamHasWon(1);
			var settings = new WHDAGameSettings();
			settings.playerSettings.Add(new WarhammerPlayerSetup { playerId = "p1", playerName = "Uriel" });
			// GetReport takes a snapshot, so the deployment and ability use recorded after it
			// leave the report unchanged.
			BattleReport report = tracker.GetReport("battle-1", "node-7", AttackSource.WorldMap, settings);
			tracker.TroopDeployed(0, captain, "rz2", 1);
			tracker.AbilityUsed(0, "orbitalStrike");
			Assert.Equal(3, report.deploymentRecords[0].Count);
			Assert.Equal(2, report.abilityCounts[0]["orbitalStrike"]);
			Assert.Equal(new[] { "turret_1" }, report.mapBuildings);
			Assert.Equal(BattleEndType.TimeOut, report.battleEndType);
			Assert.Equal(120, report.battleDuration);

			EndOfGameResult result = report.GetFakeResult();
			// Scores come from UpdatePoints, 40 for team 0 and 0 for team 1; the victor comes from
			// TeamHasWon, and TroopsDestroyed is the report's own death list object.
			Assert.Equal(new[] { 40, 0 }, result.endingScores);
			Assert.Equal(new[] { "Uriel" }, result.playerNames);
			Assert.Equal(1, result.victorIndex);
			Assert.Equal("node-7", result.nodeID);
			Assert.Same(report.deathRecords[0], result.TroopsDestroyed);
		}
	}

	public class SpellFXTests : Stage
	{
		[Fact]
		public void VisualStatesSwitchAndAOneShotClipPlaysForItsLength()
		{
			var go = new GameObject("spell");
			AudioSource source = go.AddComponent<AudioSource>();
			SpellFX fx = go.AddComponent<SpellFX>();
			var states = new[] { new GameObject("a"), new GameObject("b") };
			var clip = new AudioClip { name = "boom", length = 1f };
			// SetMember fills in the effect's audio source, clips and particle system, which the
			// test has no other way to set.
			ViewLoader.SetMember(fx, "audioSource", t => source);
			ViewLoader.SetMember(fx, "clipsOnActivated", t => new[] { clip });
			ViewLoader.SetMember(fx, "particleSystemOnActivated", t => go.AddComponent<ParticleSystem>());
			fx.visStates = states;

			fx.SetVisState(1);
			fx.SetVisState(0);
			Assert.True(states[0].activeSelf);
			Assert.False(states[1].activeSelf);
			// An index past the last state deactivates every state.
			fx.SetVisState(2);
			Assert.False(states[0].activeSelf);

			Assert.False(fx.HasPlayingAudioSource);
			fx.OnActivated();
			Assert.Equal(new[] { clip }, source.playedOneShots);
			Assert.True(go.GetComponent<ParticleSystem>().isPlaying);
			// The one-second clip keeps HasPlayingAudioSource true after 29 frames, and it is
			// false after 31.
			Frames(29);
			Assert.True(fx.HasPlayingAudioSource);
			Frames(2);
			Assert.False(fx.HasPlayingAudioSource);
		}
	}

	public class CreatureTests : Stage
	{
		public CreatureTests()
		{
			// xUnit creates a new instance for each test, so every test starts with freshly loaded
			// definitions.
			GameDataManager.Load("Assets/Data/Definitions");
		}

		[Fact]
		public void ACreatureComesFromItsTablesAndKeepsOnlyItsOptInFields()
		{
			var creature = new Creature("guardsman", 2, "ultramarines");
			Assert.Equal("guardsman_2", creature.Definition.id);
			Assert.Same(GameDataManager.Instance.GetLegion("ultramarines"), creature.Legion);
			creature.SetBonusHealth(100);
			// The bonus adds 100 to the level 2 hitpoints, 1300 in all.
			Assert.Equal(1300, creature.GetAdjustedStat("hitpoints"));
			Assert.Equal(3, creature.GetAdjustedStat("armor"));
			Assert.Equal(50, creature.GetAdjustedStat("damage"));
			Assert.Equal(3, creature.GetAdjustedStat("movementSpeed"));
			Assert.Equal(6, creature.GetAdjustedStat("criticalChance"));
			// An unknown stat returns 0 and logs an error instead of throwing.
			Assert.Equal(0, creature.GetAdjustedStat("luck"));
			Assert.Contains("[Error] Trying to get attribute: luck but it's not a valid case", Log);
			// Only type, level and legion are serialized, and deserializing those three rebuilds
			// stats from the tables, giving 3000 hitpoints for the dreadnought.
			Assert.Equal("{\"troopType\":\"guardsman\",\"troopLevel\":2,\"legionId\":\"ultramarines\"}", JsonConvert.SerializeObject(creature));
			var copy = JsonConvert.DeserializeObject<Creature>("{\"troopType\":\"dreadnought\",\"troopLevel\":1,\"legionId\":\"ironWarriors\"}");
			Assert.Equal(3000, copy.GetAdjustedStat("hitpoints"));
		}

		[Fact]
		public void APlayerCreatureIsAHeroOnlyWithAnAbilityLevelAndCarriesGear()
		{
			var captain = new PlayerCreature(7, "captain", 1, "ultramarines", true);
			// The constructor's last flag does not make a hero; only setting an ability level
			// does.
			Assert.False(captain.IsHero);
			captain.SetAbilityLevel(1);
			Assert.True(captain.IsHero);
			Assert.Equal(25, captain.GetAbility().tacticAnimationSteps);
			var relic = new RelicInfo { _id = "r" };
			captain.AddGear(relic);
			Assert.Equal(new[] { relic }, captain.Gear);
			captain.RemoveGear(relic);
			Assert.Empty(captain.Gear);
			Assert.Equal("{\"id\":7,\"troopType\":\"captain\",\"troopLevel\":1,\"legionId\":\"ultramarines\"}", JsonConvert.SerializeObject(captain));
		}
	}
}
