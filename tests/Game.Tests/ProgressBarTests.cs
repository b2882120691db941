/*
 * Tests the progress bars over buildings in the default base: their time text and fill, the ad
 * button and its speed-up, and which ad type a bar offers. Boot edits a copy of the repository's
 * player state and points PLAYER_STATE at it only while the scene loads, then runs one frame.
 * Dispose deletes that copy before Stage's own cleanup.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using TALROLOR.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ProgressBarTests : Stage
	{
		readonly string stateFile = Path.GetTempFileName();

		/// <summary>
		/// The default base with the barracks 5 s into a 10 s construction, the munitions 10 h from the end
		/// of its upgrade, and research running or not.
		/// </summary>
		void Boot(bool researching = true, bool tutorialCompleted = true)
		{
			JObject state = JObject.Parse(File.ReadAllText("Assets/Data/PlayerState.json"));
			JArray buildings = (JArray)state["config"]["player_base"]["buildings"]["buildings"];
			DateTime now = DateTime.UtcNow;
			// barracks is 5 s into a 10 s build, so its bar starts about half full.
			buildings.Single(b => (string)b["guid"] == "barracks")["actionStartTime"] = now.AddSeconds(-5);
			buildings.Single(b => (string)b["guid"] == "barracks")["actionDuration"] = 10;
			// munitions starts now with 36000 s, which is 10 h.
			buildings.Single(b => (string)b["guid"] == "munitions")["actionStartTime"] = now;
			buildings.Single(b => (string)b["guid"] == "munitions")["actionDuration"] = 36000;
			if (!researching)
			{
				// Without research, no bar is expected over the tech building.
				state["config"]["research"] = null;
			}
			state["config"]["tutorialCompleted"] = tutorialCompleted;
			File.WriteAllText(stateFile, state.ToString());
			Environment.SetEnvironmentVariable("PLAYER_STATE", stateFile);
			Host.Scenes.Base(null, "PlayerBase");
			Environment.SetEnvironmentVariable("PLAYER_STATE", null);
			Frames(1);
		}

		public override void Dispose()
		{
			File.Delete(stateFile);
			base.Dispose();
		}

		static ProgressBar Bar(string guid)
		{
			return BuildingManager.Instance.GetBuildingForGUID(guid).GetComponentInChildren<ProgressBar>();
		}

		static GameObject AdButton(string guid)
		{
			return Bar(guid).transform.Find("btn_watchVideo").gameObject;
		}

		[Fact]
		public void WatchingTheAdCutsTheBuildTimeOnceTellsTheServerAndHidesTheButton()
		{
			Boot();
			// 31 frames of 1/30 s are just over one second, so 10 h shows as 9h 59m.
			Frames(31);
			Assert.True(AdButton("munitions").activeSelf);
			Assert.Equal("9h 59m", Bar("munitions").timeDisplay.Text);
			AdButton("munitions").SendMessage("OnClicked");
			// The ad cuts 3600 s, one hour, from the duration both on the server and locally, so
			// the text drops to 8h 59m.
			Assert.Equal(36000 - 3600, ServerInterface.Instance.GetPlayerState().config.player_base.GetBuildingState("munitions").actionDuration);
			Assert.Equal(36000 - 3600, PlayerStateManager.Instance.Data.config.player_base.GetBuildingState("munitions").actionDuration);
			Assert.Equal("8h 59m", Bar("munitions").timeDisplay.Text);
			Assert.Contains("[Log] MainUI notice: Build timer reduced! Next in: 30m 0s", Log);
			Assert.Contains("Server applied AdRewardAction speedUpBuildings for munitions", Log);
			Assert.False(AdButton("munitions").activeSelf);
			// The button stays hidden after another second, while tech's still shows.
			Frames(31);
			Assert.False(AdButton("munitions").activeSelf);
			Assert.True(AdButton("tech").activeSelf);
		}

		[Fact]
		public void TheTimeTextAndBarFollowServerTimeAndEndFullAndEmpty()
		{
			Boot();
			ProgressBar bar = Bar("barracks");
			// Just under 5 s remain, and the text truncates this to 4s.
			Assert.Equal("4s", bar.timeDisplay.Text);
			Assert.InRange(bar.statusBar.Value, 0.5f, 0.6f);
			// 60 frames are 2 s, so 4s becomes 2s; 90 more frames pass the end, leaving a full bar
			// and empty text.
			Frames(60);
			Assert.Equal("2s", bar.timeDisplay.Text);
			Frames(90);
			Assert.Equal(1f, bar.statusBar.Value);
			Assert.Equal("", bar.timeDisplay.Text);
		}

		[Fact]
		public void TheAdTypeFollowsTheBuildingsWork()
		{
			Boot(researching: false);
			Assert.Equal(UnityAdType.speedUpBuildings, Bar("munitions").ourAdType);
			Assert.Equal(UnityAdType.speedUpBuildings, Bar("barracks").ourAdType);
			Assert.Equal(3600, Bar("munitions").ourSpeedUpSeconds);
			Assert.Null(Bar("tech"));
			// A bar made from the prefab outside any building offers no ad for the tech id or for
			// an unknown id, and its button label shows -0s.
			ProgressBar other = ComplexGuiUtilities.InstantiateGameObject<ProgressBar>(Resources.Load<GameObject>("UI/ProgressBar"));
			other.SetState(new ProgressBarState("tech", "Icons/Research/x", DateTime.UtcNow, TimeSpan.FromHours(3)));
			Assert.Equal(UnityAdType.NONE, other.ourAdType);
			Assert.Equal(0, other.ourSpeedUpSeconds);
			Assert.Equal("-0s", other.transform.Find("btn_watchVideo/Text").GetComponent<UITextField>().Text);
			other.SetState(new ProgressBarState("nothing", "Icons/Research/x", DateTime.UtcNow, TimeSpan.FromHours(3)));
			Assert.Equal(UnityAdType.NONE, other.ourAdType);
		}

		[Fact]
		public void ResearchShowsOverTheTechBuildingWithItsOwnAd()
		{
			Boot();
			Assert.Equal(UnityAdType.speedUpResearch, Bar("tech").ourAdType);
			Frames(31);
			int before = PlayerStateManager.Instance.Data.config.research.duration;
			AdButton("tech").SendMessage("OnClicked");
			Assert.True(PlayerStateManager.Instance.Data.config.research.duration < before);
			// After its ad, the research speed-up is on cooldown for tech.
			Assert.False(SuperSonicAdsManager.Instance.IsAdReadyAndNotOnCooldown(UnityAdType.speedUpResearch, "tech"));
		}

		[Fact]
		public void TheAdButtonHidesInTheTutorialAndOverTheSelectedBuilding()
		{
			Boot(tutorialCompleted: false);
			Frames(31);
			// While the tutorial is not completed, the button stays hidden.
			Assert.False(AdButton("munitions").activeSelf);
			PlayerStateManager.Instance.Data.config.tutorialCompleted = true;
			// Selecting munitions hides its own button but not tech's.
			BuildingManager.Instance.Select(BuildingManager.Instance.GetBuildingForGUID("munitions"));
			Frames(31);
			Assert.False(AdButton("munitions").activeSelf);
			Assert.True(AdButton("tech").activeSelf);
		}
	}
}
