/*
 * Tests the building manager's calls on the default base: temporary buildings, their confirming
 * and cancelling, moves and removal, stowing, builders and loading a resource map. Each test
 * checks the scene objects, the saved placement data in the player state and the state the server
 * interface holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BuildingCallTests : BaseStage
	{
		static BuildingData Data(string id)
		{
			return GameDataManager.Instance.buildingTypeData[id];
		}

		static SavedPlacementData Saved
		{
			get { return PlayerStateManager.Instance.Data.config.player_base.buildings; }
		}

		[Fact]
		public void ATemporaryBuildingIsConfirmedAndConstructedThroughTheServer()
		{
			BuildingState state = BuildingManager.MakeState(Data("medbay_1"), new IntVector2(40, 40));
			// Made with the true flag, the building is temporary, so its state is not saved until
			// StartConstruct.
			var medbay = (BaseBuilding)manager.MakeBuilding(state, true);
			Assert.Null(Saved.GetBuildingState(state.guid));
			medbay.StartConstruct();
			Assert.False(manager.HasTemporaryBuilding());
			Assert.Same(medbay, manager.GetBuildingForState(state));
			BuildingState server = ServerInterface.Instance.GetPlayerState().config.player_base.GetBuildingState(state.guid);
			Assert.Equal(BuildingActionType.Constructing, server.actionType);
			// The server is expected to record 14400 s, which is 4 h, for a medbay_1.
			Assert.Equal(14400, server.actionDuration);
			Assert.Equal(BuildingActionType.Constructing, Saved.GetBuildingState(state.guid).actionType);
			Assert.Equal(new[] { medbay }, manager.GetBuildingsOfType("medbay").Select(manager.GetBuildingForState));
		}

		[Fact]
		public void MakeStateMovesToAFreeSpotOutsideTheTutorialOnly()
		{
			// Outside the tutorial the requested spot (10,10) is moved to (8,10), and the camera
			// is moved over the result at height 50.
			Assert.Equal(new IntVector2(8, 10), BuildingManager.MakeState(Data("medbay_1"), new IntVector2(10, 10)).position);
			Assert.Equal(new Vector3(8, 50, 10), Camera.main.transform.position);
			// The rally zone moves off (30,30), yet the camera is expected over the requested
			// spot.
			Assert.NotEqual(new IntVector2(30, 30), BuildingManager.MakeState(Data("rallyZone_1"), new IntVector2(30, 30)).position);
			Assert.Equal(new Vector3(30, 50, 30), Camera.main.transform.position);
			PlayerStateManager.Instance.Data.config.tutorialCompleted = false;
			// With the tutorial not completed, the requested spot is kept as given.
			Assert.Equal(new IntVector2(10, 10), BuildingManager.MakeState(Data("medbay_1"), new IntVector2(10, 10)).position);
		}

		[Fact]
		public void ANewTemporaryBuildingReplacesTheOldAndOnlyItCanBeConfirmedOrCancelled()
		{
			Building first = manager.MakeBuilding(BuildingManager.MakeState(Data("medbay_1"), new IntVector2(40, 40)), true);
			BuildingState secondState = BuildingManager.MakeState(Data("barracks_1"), new IntVector2(36, 36));
			Building second = manager.MakeBuilding(secondState, true);
			// The replaced building is expected to be gone only after a frame has run; == lets the
			// engine object's own comparison decide.
			Frames(1);
			Assert.True(first == null);
			// A second MakeState call gives a state the manager does not treat as the one in
			// process, so only an error is logged.
			manager.ConfirmBuilding(BuildingManager.MakeState(Data("barracks_1"), new IntVector2(36, 36)));
			Assert.Contains("[Error] Somehow confirmed a building that wasn't in process", Log);
			manager.CancelBuilding(Building("forge"));
			Assert.Contains("[Error] Tried to cancel a building that wasn't temporary", Log);
			((BaseBuilding)second).CancelBuilding();
			Frames(1);
			Assert.True(second == null);
			Assert.False(manager.HasTemporaryBuilding());
			Assert.True(Map.Instance.CanBuildingFit(new IntVector2(36, 36), Data("barracks_1"), null));
		}

		[Fact]
		public void MakeUpdateRemoveAndRemoveRubbleChangeTheMapAndTheSavedState()
		{
			BuildingState state = BuildingManager.MakeState(Data("medbay_1"), new IntVector2(40, 40));
			// Without the true flag the state is saved at once, as the same object.
			Building medbay = manager.MakeBuilding(state);
			Assert.Same(state, Saved.GetBuildingState(state.guid));
			state.position = new IntVector2(40, 36);
			manager.UpdateBuildingState(state);
			// A grid position (x,y) places the object at world (x,0,y).
			Assert.Equal(new Vector3(40, 0, 36), medbay.transform.position);
			Assert.True(manager.RemoveBuilding(state));
			Assert.Null(Saved.GetBuildingState(state.guid));
			Assert.True(Map.Instance.CanBuildingFit(new IntVector2(40, 36), Data("medbay_1"), null));
			Assert.False(manager.RemoveBuilding(state));

			// The rubble's placement leaves the saved state at once, but its object goes only
			// after the next frame.
			Assert.True(manager.RemoveRubble(Building("rubble-stone").State));
			Assert.DoesNotContain(Saved.EnumerateRubblePlacements(), r => r.uid == "rubble-stone");
			Frames(1);
			Assert.Null(Building("rubble-stone"));
			BuildingOnMap debris = manager.CreateDebris(new RubblePlacement { rubbleId = "rubble_metal", position = new IntVector2(40, 40), uid = "new-rubble" });
			Assert.Same(debris, manager.GetBuildingForGUID("new-rubble"));
		}

		[Fact]
		public void StowingAndTheListsOfBuildingsOfAType()
		{
			BuildingState turret = Saved.GetBuildingState("turret");
			Assert.True(manager.StowBuilding(turret));
			Assert.True(manager.IsStowed(turret));
			Assert.Null(Building("turret"));
			// Two stowed turrets are expected, with turret_2 listed before turret_1.
			Assert.Equal(new[] { "turret_2", "turret_1" }, manager.GetStowedBuildingsOfType("turret").Select(s => s.typeID));
			Assert.True(manager.UnstowBuilding(turret));
			Assert.False(manager.IsStowed(turret));

			BuildingState notOnMap = BuildingManager.MakeState(Data("turret_1"), new IntVector2(40, 40));
			Saved.AddBuildingState(notOnMap);
			// A saved state with no building on the map can't be stowed, and the failed call also
			// drops it from the saved list.
			Assert.False(manager.StowBuilding(notOnMap));
			Assert.Null(Saved.GetBuildingState(notOnMap.guid));

			// A non-defence state forced into the stowed list is skipped with an error, so the
			// forge and turret lists together give one state.
			PlayerStateManager.Instance.Data.config.player_base.stowedBuildings.AddBuildingState(Saved.GetBuildingState("forge"));
			Assert.Single(manager.GetStowedBuildingsOfType("forge").Concat(manager.GetStowedBuildingsOfType("turret")));
			Assert.Contains("[Error] you have a non defence building object stowed", Log);

			Saved.AddBuildingState(BuildingManager.MakeState(Data("munitionProduction_1"), new IntVector2(40, 40)));
			// The added level-1 state is listed before the existing level-2 one.
			Assert.Equal(new[] { 1, 2 }, manager.GetNonStowedBuildingsOfType("munitionProduction").Select(s => s.BuildingData.level));
			Assert.Equal(1, manager.GetRallyZoneCount());
		}

		[Fact]
		public void BuildersGoToAndLeaveBuildingsAndXPFiresOnTheTechBuilding()
		{
			BaseWorkerController working = Builders.Single(b => b.workingOn != null);
			manager.StopWorkerOnBuilding(Building("barracks"));
			Assert.Null(working.workingOn);
			manager.SendBuilderToBuilding(Building("forge"));
			Assert.Equal(1, Builders.Count(b => b.workingOn == Building("forge")));
			manager.SendBuilderToBuilding(Building("rally"));
			Assert.Equal(2, Builders.Count(b => b.workingOn == null));
			// Research XP is expected to go to the tech_1 building.
			manager.ResearchXPParticle(25);
			Assert.Contains("tech_1 earns 25 research XP", Log);
		}
	}

	public class PromoBuildingTests : BaseStage
	{
		PromoBuilding MakePromo(int x)
		{
			BuildingState state = BuildingManager.MakeState(GameDataManager.Instance.buildingTypeData["promoStatue_1"], new IntVector2(x, 40));
			return (PromoBuilding)manager.MakeBuilding(state, true);
		}

		[Fact]
		public void AKnownCodeIsRedeemedOnceAndThenRefused()
		{
			// Stage gives each test an empty PlayerPrefs file, so only the code set here is
			// present.
			PlayerPrefs.SetString("ValidatedPromoCode", "WELCOME2026");
			MakePromo(36).StartConstruct();
			// Constructing with a known code redeems it and deletes the key.
			Assert.False(PlayerPrefs.HasKey("ValidatedPromoCode"));

			PlayerPrefs.SetString("ValidatedPromoCode", "WELCOME2026");
			// The same code a second time is refused and stays in PlayerPrefs, as does an unknown
			// code.
			MakePromo(40).StartConstruct();
			Assert.Equal("WELCOME2026", PlayerPrefs.GetString("ValidatedPromoCode"));
			PlayerPrefs.SetString("ValidatedPromoCode", "NOT-A-CODE");
			MakePromo(32).StartConstruct();
			Assert.Equal("NOT-A-CODE", PlayerPrefs.GetString("ValidatedPromoCode"));
		}

		[Fact]
		public void CancellingDropsTheCode()
		{
			PlayerPrefs.SetString("ValidatedPromoCode", "FORGEMASTER");
			// Cancelling a temporary statue deletes the stored code.
			MakePromo(36).CancelBuilding();
			Assert.False(PlayerPrefs.HasKey("ValidatedPromoCode"));
		}
	}

	public class ResourceMapTests : BaseStage
	{
		/// <summary>
		/// Loads zone state resource_01 into the ResourceMap environment instead of the player
		/// base.
		/// </summary>
		public ResourceMapTests() : base("resource_01", "ResourceMap")
		{
		}

		[Fact]
		public void OverlappingBuildingsMoveToTheClosestSpotOrAreRemoved()
		{
			// Buildings placed over others are expected at the nearest free spot. One with no spot
			// is removed from the map and from the last saved data. Moved positions are written
			// back to the server's zone state.
			Assert.Equal(new IntVector2(11, 12), Building("turret-on-hq").Position);
			Assert.Equal(new IntVector2(18, 20), Building("power").Position);
			Assert.Equal(new IntVector2(21, 21), Building("munitions").Position);
			Assert.Equal(new IntVector2(10, 10), Building("outpost").Position);
			Assert.Null(Building("turret-on-island"));
			Assert.Equal(new IntVector2(40, 20), Building("island-rubble").Position);
			Assert.Null(BaseLoader.Instance.LastSavedPlacementData.GetBuildingState("turret-on-island"));
			SavedPlacementData server = ServerInterface.Instance.GetZoneState("resource_01");
			Assert.Equal(new IntVector2(18, 20), server.GetBuildingState("power").position);
			Assert.Equal(new IntVector2(20, 20), ServerInterface.Instance.GetPlayerState().config.player_base.GetBuildingState("hq").position);
		}
	}
}
