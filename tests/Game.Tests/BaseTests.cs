/*
 * Exercises the player's base scene: loading a saved base, reacting to later state changes,
 * showing a login-time attack notice, tap selection, dragging buildings and map placement queries.
 * BaseStage subclasses start with the base already loaded, so their tests reach buildings through
 * Building and act through Tap, Drag and Touch. BaseLoginTests uses the plain Stage instead, so it
 * can seed the stored login time before it loads the scene itself. Assertions read singleton
 * managers and the shared Log that collects engine and UI output.
 */
using System;
using System.Linq;
using TALROLOR.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BaseLoadTests : BaseStage
	{
		[Fact]
		public void LoadingCreatesTheSavedBaseAndShowsTheAttackThreeSecondsLater()
		{
			// Counts only saved states that produced a live building, so a state that failed to
			// spawn brings the total below 8.
			Assert.Equal(8, PlayerStateManager.Instance.EnumeratedBuildingStates.Count(s => Building(s.guid) != null));
			Assert.Equal("rubble_stone", Building("rubble-stone").ourData.id);
			Assert.Equal(3, Builders.Length);
			// Single throws unless exactly one builder is busy, and that builder must be working
			// on the barracks.
			Assert.Same(Building("barracks"), Builders.Single(b => b.workingOn != null).workingOn);
			Assert.Single(PlayerStateManager.Instance.RallyZones);
			Assert.Equal(50, AccountManager.Instance.DefensePoints);
			Assert.Equal(new[] { "medbay" }, MainUI.GetInstance().availableSupportBuildings);
			// The attack notice must be absent after 89 frames and present after 91, which pins
			// its delay to that two-frame window.
			Frames(89);
			Assert.DoesNotContain("superior force", Log);
			Frames(2);
			Assert.Contains("MainUI shows: We have been destroyed by a superior force!", Log);
			// Loading also stores a fresh login time, and it must be later than the times the
			// login tests seed.
			Assert.True(DateTime.Parse(PlayerPrefs.GetString("LastLoginForAchievements")) > new DateTime(2026, 12, 6));
		}

		[Fact]
		public void AnotherStateChangeAddsNoBuildersAndRemovesUnsavedObjects()
		{
			BuildingManager manager = BuildingManager.Instance;
			// Toggling the manager off and on must neither replace the singleton nor add builders
			// when the state changes below.
			manager.enabled = false;
			manager.enabled = true;
			Assert.Same(manager, BuildingManager.Instance);
			BuildingState turret = PlayerStateManager.Instance.Data.config.player_base.buildings.GetBuildingState("turret");
			PlayerStateManager.Instance.Data.config.player_base.buildings.RemoveBuildingState(turret);
			// Removing the turret from the config takes effect only after listeners are notified
			// and a frame runs; the turret supplied all 50 defense points.
			PlayerStateManager.Instance.Data.NotifyListeners();
			Frames(1);
			Assert.Equal(3, Builders.Length);
			Assert.Null(Building("turret"));
			Assert.Equal(0, AccountManager.Instance.DefensePoints);
		}
	}

	public class BaseLoginTests : Stage
	{
		[Fact]
		public void ASecondRunWithNoNewAttackShowsNothing()
		{
			// A stored login at this time counts as after the saved attack, so 100 frames pass
			// with nothing shown.
			PlayerPrefs.SetString("LastLoginForAchievements", new DateTime(2026, 12, 6).ToString());
			Host.Scenes.Base(null, "PlayerBase");
			Frames(100);
			Assert.DoesNotContain("MainUI shows", Log);
		}

		[Fact]
		public void AnAttackSinceTheStoredLoginIsShownAndAnUnparsableStoredTimeIsReported()
		{
			// An earlier stored login leaves the attack unseen, so the notice appears.
			PlayerPrefs.SetString("LastLoginForAchievements", new DateTime(2026, 12, 3).ToString());
			Host.Scenes.Base(null, "PlayerBase");
			Frames(100);
			Assert.Contains("MainUI shows: We have been destroyed", Log);
			PlayerPrefs.SetString("LastLoginForAchievements", "not a time");
			// Calling the activity-log handler again re-reads the stored string, so the unparsable
			// value is reported as an error.
			BuildingManager.Instance.RespondToActivityLogUpdated();
			Frames(100);
			Assert.Contains("[Error] Failed to parse a DateTime out of the provided string: not a time", Log);
		}
	}

	public class SelectionTests : BaseStage
	{
		[Fact]
		public void ATapSelectsHighlightsSoundsAndShowsTheContextAndASecondTapDeselects()
		{
			// (10,10) lies on the power building, so the tap selects it.
			Tap(10, 10);
			BaseBuilding power = Building("power");
			Assert.Same(power, manager.SelectedBuilding);
			Assert.True(power.IsSelected);
			GameObject highlight = manager.transform.Find("Highlight").gameObject;
			Assert.True(highlight.activeSelf);
			Assert.Equal(new Vector3(10.5f, .05f, 10.5f), highlight.transform.position);
			Assert.Equal(new Vector3(2, 1, 2), highlight.transform.localScale);
			Assert.Contains("SoundManager plays: tap_power_generator", Log);
			Assert.Same(power, ContextDisplayManager.Instance.Context);

			// A second tap on the selected building toggles it off and clears the highlight and
			// the context.
			Tap(10, 10);
			Assert.Null(manager.SelectedBuilding);
			Assert.False(power.IsSelected);
			Assert.False(highlight.activeSelf);
			Assert.Null(ContextDisplayManager.Instance.Context);
		}

		[Fact]
		public void TheGroundDeselects()
		{
			Tap(10, 10);
			Assert.Same(Building("power"), manager.SelectedBuilding);
			// (40,40) is open ground, and tapping it clears the selection.
			Tap(40, 40);
			Assert.Null(manager.SelectedBuilding);
		}

		[Fact]
		public void DebrisPlaysItsMaterialSoundOnly()
		{
			// (9,30) holds debris, which plays only the tap sound for its metal material.
			Tap(9, 30);
			Assert.Contains("SoundManager plays: tap_metal_", Log);
			Assert.DoesNotContain("tap_building", Log);
		}

		[Fact]
		public void NoToggleInADefenseBattleAndPopupsHideTheContext()
		{
			// Taps never select during a defense battle, so the flag is cleared by hand before the
			// rest of the test.
			TutorialManager.Instance.defenseBattleRunning = true;
			Tap(10, 10);
			Assert.Null(manager.SelectedBuilding);
			TutorialManager.Instance.defenseBattleRunning = false;

			Tap(10, 10);
			var popup = new GameObject("popup");
			// Any registered popup hides the context, and unregistering the last one brings back
			// the selected building's context.
			UIPopupManager.Instance.RegisterPopup(popup);
			Assert.Null(ContextDisplayManager.Instance.Context);
			UIPopupManager.Instance.UnregisterPopup(popup);
			Assert.Same(Building("power"), ContextDisplayManager.Instance.Context);
		}

		[Fact]
		public void SelectingAnotherBuildingCancelsTheTemporaryOne()
		{
			BuildingState state = BuildingManager.MakeState(GameDataManager.Instance.buildingTypeData["medbay_1"], new IntVector2(10, 10));
			Building temporary = manager.MakeBuilding(state, true);
			// Selecting the temporary medbay also moves the camera to the asserted position.
			manager.Select(temporary as ISelectable);
			Assert.True(manager.HasTemporaryBuilding());
			Assert.Equal(new Vector3(8, 50, 10), Camera.main.transform.position);
			Tap(24, 12);
			// Unity finishes destroying the cancelled building only after a frame; its overloaded
			// == then reports the destroyed object as null.
			Frames(1);
			Assert.False(manager.HasTemporaryBuilding());
			Assert.True(temporary == null);
			Assert.Same(Building("forge"), manager.SelectedBuilding);
		}
	}

	public class DragTests : BaseStage
	{
		[Fact]
		public void ADropOnFreeGroundMovesTheBuildingThroughTheServer()
		{
			Tap(10, 10);
			// Only the selected building moves, so the drag needs the tap before it.
			Drag(10, 10, 10, 13);
			Assert.Equal(new IntVector2(10, 13), Building("power").Position);
			Assert.Equal(new Vector3(10, 0, 13), Building("power").transform.position);
			Assert.Equal(new IntVector2(10, 13), ServerInterface.Instance.GetPlayerState().config.player_base.GetBuildingState("power").position);
			Assert.True(DragonManager.Instance.ValidPosition);
			Assert.Same(Building("power"), ContextDisplayManager.Instance.Context);
		}

		[Fact]
		public void AnOccupiedSquareTurnsTheGridRedAndTheDropPutsTheBuildingBack()
		{
			Tap(24, 12);
			// Raw touches are used instead of Drag so the mid-drag state can be read while the
			// forge hovers over the square the hq holds.
			Touch(24, 12, TouchPhase.Began);
			Touch(20, 20, TouchPhase.Moved);
			Renderer grid = manager.GetComponentInChildren<BuildingHighlight>().grid;
			// Colors are compared through ToString so small float differences in the components do
			// not fail the check.
			Assert.Equal(new Color(1, 0, 0, .5f).ToString(), grid.material.color.ToString());
			Assert.False(DragonManager.Instance.ValidPosition);
			Assert.True(manager.grid.activeSelf);
			// Dropping on the invalid square puts the forge back at (24,12) both locally and on
			// the server, and hides the grid.
			Touch(20, 20, TouchPhase.Ended);
			Assert.Equal(new Vector3(24, 0, 12), Building("forge").transform.position);
			Assert.Equal(new IntVector2(24, 12), ServerInterface.Instance.GetPlayerState().config.player_base.GetBuildingState("forge").position);
			Assert.False(manager.grid.activeSelf);
		}

		[Fact]
		public void AnUnselectedOrImmovableBuildingIsNotDragged()
		{
			// The first drag has no selection, and the hq is selected but cannot move, so neither
			// building leaves its square.
			Drag(10, 10, 10, 13);
			Tap(20, 20);
			Drag(20, 20, 20, 25);
			Assert.Equal(new IntVector2(10, 10), Building("power").Position);
			Assert.Equal(new IntVector2(20, 20), Building("hq").Position);
		}
	}

	public class MapTests : BaseStage
	{
		[Fact]
		public void ABuildingFitsOnWalkableFreeSquaresOrOverItself()
		{
			BuildingData power = Building("power").ourData;
			Assert.True(Map.Instance.CanBuildingFit(new IntVector2(40, 40), power, null));
			// (45,40) is rejected, and (11,11) overlaps power's own squares.
			Assert.False(Map.Instance.CanBuildingFit(new IntVector2(45, 40), power, null));
			Assert.False(Map.Instance.CanBuildingFit(new IntVector2(11, 11), power, null));
			// When power itself is passed as the building being placed, its own squares count as
			// free.
			Assert.True(Map.Instance.CanBuildingFit(new IntVector2(11, 11), power, Building("power")));
		}

		[Fact]
		public void TheClosestValidLocationIsTheNearestFreeSpotOrTheRequestedOne()
		{
			BuildingData hq = Building("hq").ourData;
			Assert.Equal(new IntVector2(40, 40), Map.Instance.FindClosestValidBuildingLocation(new IntVector2(40, 40), hq));
			// The hq already holds (20,20), so the search returns the nearest free spot, (17,20).
			Assert.Equal(new IntVector2(17, 20), Map.Instance.FindClosestValidBuildingLocation(new IntVector2(20, 20), hq));
			// This request comes back unchanged.
			Assert.Equal(new IntVector2(-20, -20), Map.Instance.FindClosestValidBuildingLocation(new IntVector2(-20, -20), hq));
		}
	}
}
