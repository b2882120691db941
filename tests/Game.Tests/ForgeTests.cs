/*
 * Drives the forge popup prefab inside a loaded base: the relic list, the selected relic's
 * details, enhancing one relic by sacrificing another, trading a relic for shards and buying
 * premium slots. Open must run first, because Find, Press, Items, ForgingState and Bonus all look
 * up children under the popup's Enhancing node. Presses are simulated by sending OnClicked. Each
 * test shapes the player config before Open or changes it through the popup, then checks both the
 * local config and the server interface's copy.
 */
using System.Linq;
using TALROLOR.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ForgeTests : BaseStage
	{
		/// <summary>
		/// Set only by Open, so every helper throws if Open has not run.
		/// </summary>
		GameObject popup;

		void Open()
		{
			popup = (GameObject)Object.Instantiate(Resources.Load<GameObject>("UI/Popups/ForgePopup"));
			// Ten frames give the popup time to build its list before the assertions.
			Frames(10);
		}

		T Find<T>(string path) where T : Component
		{
			return popup.transform.Find("Enhancing/" + path).GetComponent<T>();
		}

		void Press(string path)
		{
			popup.transform.Find("Enhancing/" + path).gameObject.SendMessage("OnClicked");
		}

		ForgeEnhancingScrollerItemController[] Items
		{
			get { return Find<UIScroller>("Scroller").GetComponentsInChildren<ForgeEnhancingScrollerItemController>(); }
		}

		/// <summary>
		/// The values these tests see are -1 after cancelling enhancement, 0 when a flow finishes
		/// or fails, 1 while choosing a sacrifice, 2 once one is locked in, and 4 after enhancing.
		/// </summary>
		int ForgingState
		{
			get { return Find<Animator>("Forger").GetInteger("forgingState"); }
		}

		HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState Bonus(int i)
		{
			return Find<HighlightingRelicBonusDisplayController>("Bonus" + i).State;
		}

		static PlayerConfig Config
		{
			get { return PlayerStateManager.Instance.Data.config; }
		}

		/// <summary>
		/// Enters sacrifice mode, picks the item and confirms it in its info box, which leaves
		/// ForgingState at 2.
		/// </summary>
		void LockInSacrifice(int item)
		{
			Press("btn_enhance");
			Items[item].SendMessage("OnClicked");
			Items[item].transform.Find("Infobox_relicPedestal_UI/btn_confirm").SendMessage("OnClicked");
		}

		[Fact]
		public void TheListHoldsRelicsRarestFirstThenOpenThenLockedSlotsAndSelectsTheFirst()
		{
			Open();
			// Relics come first, rarest leading, then open slots and then locked ones; the list
			// always shows six entries even when it is empty.
			Assert.Equal(new[] { "Eye of Vengeance", "Iron Halo", "Servo Arm", "Empty slot", "Unlocks at forge level 2", "Unlocks at forge level 3" }, Items.Select(i => i.Label));
			Assert.True(Items[0].IsActive);
			Assert.Equal("Eye of Vengeance", Find<UITextField>("RelicName").Text);
			Assert.Equal(1, UIPopupManager.Instance.NumPopups);
		}

		[Fact]
		public void WithNoRelicsTheForgerAndForgeHide()
		{
			Config.relics.Clear();
			Open();
			Assert.False(popup.transform.Find("Enhancing/Forger").gameObject.activeSelf);
			Assert.False(popup.transform.Find("Enhancing/ForgeEnhance").gameObject.activeSelf);
			Assert.Equal(6, Items.Length);
		}

		[Fact]
		public void TheSelectedRelicShowsItsBonusesAndTradeValueAndEmptyOrLockedSlotsCannotTrade()
		{
			Open();
			Assert.Equal("RARITY_Epic", Find<UITextField>("RelicRarity").Text);
			Assert.Equal("+5 global_troop_health", Find<HighlightingRelicBonusDisplayController>("Bonus1").BonusText);
			Assert.True(popup.transform.Find("Enhancing/Separator1").gameObject.activeSelf);
			// The epic relic trades for ten greater shards.
			Assert.Equal("10", Find<UITextField>("btn_trade/ShardCount").Text);
			Assert.Equal("Icons/Shards/greater", Find<Renderer>("btn_trade/ShardIcon").material.mainTexture.name);
			Assert.False(Find<UIButton>("btn_trade").Disabled);
			Items[1].SendMessage("OnClicked");
			Assert.False(popup.transform.Find("Enhancing/Separator1").gameObject.activeSelf);
			// Item 3 is an empty slot and item 4 is locked, so trading is disabled for both and
			// the name is blank.
			Items[3].SendMessage("OnClicked");
			Assert.True(Find<UIButton>("btn_trade").Disabled);
			Assert.Equal("", Find<UITextField>("RelicName").Text);
			Items[4].SendMessage("OnClicked");
			Assert.True(Find<UIButton>("btn_trade").Disabled);
		}

		[Fact]
		public void EnhancingConsumesTheSacrificeAndImprovesTheChosenBonus()
		{
			Open();
			LockInSacrifice(1);
			Assert.Equal(2, ForgingState);
			Assert.Equal(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.WITH_BOX, Bonus(2));
			Press("Bonus2");
			Assert.Equal(3, Find<Animator>("ClampArm").GetInteger("armState"));
			Press("btn_enhance");
			Frames(8);
			Assert.Equal(4, ForgingState);
			Assert.Equal(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.ENHANCED, Bonus(2));
			Assert.True(Find<Animator>("ClampArm").GetBool("charge"));
			// The eye's third bonus rises from 3 to 9, and the sacrificed halo is gone from the
			// server's state.
			Assert.Equal(9, Config.relics.Single(r => r._id == "relic-eye").bonuses[2].amount);
			Assert.Null(ServerInterface.Instance.GetPlayerState().config.relics.Find(r => r._id == "relic-halo"));
			Assert.True(Items[0].IsActive);
			// Pressing once more after the enhancement returns the forge to 0.
			Press("btn_enhance");
			Assert.Equal(0, ForgingState);
		}

		[Fact]
		public void ARarerSacrificeRaisesTheRarityAndEveryBonus()
		{
			Open();
			// The arm is selected first, and the rarer eye is sacrificed to it, which lifts the
			// arm to Epic.
			Items[2].SendMessage("OnClicked");
			LockInSacrifice(0);
			Press("btn_enhance");
			Assert.Equal(RELIC_RARITY.Epic, Config.relics.Single(r => r._id == "relic-arm").rarity);
			Assert.Equal(13, Config.relics.Single(r => r._id == "relic-arm").bonuses[0].amount);
			Assert.Equal(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.ENHANCED, Bonus(2));
		}

		[Fact]
		public void ALessRareSacrificeImprovesNothing()
		{
			Open();
			// Sacrificing the less rare arm still consumes it, but the eye's bonuses stay at 12, 5
			// and 3 and the clamp never moves.
			LockInSacrifice(2);
			Press("Bonus1");
			Press("btn_enhance");
			Frames(8);
			Assert.Equal(4, ForgingState);
			Assert.Equal(0, Find<Animator>("ClampArm").GetInteger("armState"));
			Assert.Equal(new[] { 12, 5, 3 }, Config.relics.Single(r => r._id == "relic-eye").bonuses.Select(b => b.amount));
			Assert.DoesNotContain(Config.relics, r => r._id == "relic-arm");
		}

		[Fact]
		public void AServerFailureShowsTheRefundAndReturnsToIdle()
		{
			// This relic exists only locally, so the server rejects the enhancement; the refund
			// notice shows and the server keeps its 3 relics.
			Config.relics.Add(new RelicInfo { _id = "relic-fake", name = "Fake", rarity = RELIC_RARITY.Common });
			Open();
			LockInSacrifice(3);
			Press("btn_enhance");
			Assert.Contains("MainUI shows: Sorry an error has occured, your resources have been refunded!", Log);
			Assert.Equal(0, ForgingState);
			Assert.Equal(3, ServerInterface.Instance.GetPlayerState().config.relics.Count);
		}

		[Fact]
		public void TheStateMachineIgnoresRepeatTapsAndCancels()
		{
			Open();
			// Entering sacrifice mode disables the relic being enhanced, so tapping it leaves the
			// state at 1.
			Press("btn_enhance");
			Assert.True(Items[0].Disabled);
			Items[0].SendMessage("OnClicked");
			Assert.Equal(1, ForgingState);
			Items[1].SendMessage("OnClicked");
			Transform infoBox = Items[1].transform.Find("Infobox_relicPedestal_UI");
			// Tapping item 1 again and then the empty slot must not destroy item 1's info box.
			Items[1].SendMessage("OnClicked");
			Items[3].SendMessage("OnClicked");
			Frames(1);
			Assert.True(infoBox != null);
			infoBox.Find("btn_confirm").SendMessage("OnClicked");
			Press("Bonus0");
			// After two presses on Bonus0 the clamp arm is at 0 and the bonus still shows its box.
			Press("Bonus0");
			Assert.Equal(0, Find<Animator>("ClampArm").GetInteger("armState"));
			Assert.Equal(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.WITH_BOX, Bonus(0));
			// Cancelling the sacrifice goes back to state 1 and removes the bonus boxes.
			Press("btn_cancelConsume");
			Assert.Equal(1, ForgingState);
			Assert.Equal(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.NO_BOX, Bonus(0));
			Items[2].SendMessage("OnClicked");
			Items[2].transform.Find("Infobox_relicPedestal_UI/btn_confirm").SendMessage("OnClicked");
			Assert.Equal("Icons/Relics/arm", Find<Renderer>("ConsumingItem").material.mainTexture.name);
			// Cancelling the enhancement sets -1, re-enables the relic list and blanks the name.
			Press("btn_cancelEnhance");
			Assert.Equal(-1, ForgingState);
			Assert.False(Items[0].Disabled);
			Assert.Equal("", Find<UITextField>("RelicName").Text);
		}

		[Fact]
		public void TradingSellsTheRelicForItsShardsThroughThePopup()
		{
			Open();
			Press("btn_trade");
			Frames(10);
			// The trade reaches the server, and the list shifts up but keeps six entries.
			Assert.Equal(10, ServerInterface.Instance.GetPlayerState().config.shards[ShardTypes.Greater]);
			Assert.DoesNotContain(Config.relics, r => r._id == "relic-eye");
			Assert.Equal("Iron Halo", Items[0].Label);
			Assert.Equal(6, Items.Length);
		}

		[Fact]
		public void APremiumSlotIsBoughtWhenAffordableAndTheTreasuryOpensWhenNot()
		{
			Open();
			// The first slot costs 100, which leaves 50 points, so the balance was 150; the list
			// grows to 7 and the next price is 250.
			Press("btn_addSlot");
			ConfirmPopup confirm = GameObject.FindObjectOfType<ConfirmPopup>();
			Assert.Equal("100", confirm.price.Text);
			confirm.transform.Find("btn_yes").SendMessage("OnClicked");
			Frames(10);
			Assert.Equal(50, Config.machineSpiritPoints);
			Assert.Equal(1, Config.premiumRelicSlots);
			Assert.Equal(7, Items.Length);
			Assert.Equal("250", Find<UITextField>("btn_addSlot/Cost").Text);
			Assert.Contains("accepted=True", Log);

			Press("btn_addSlot");
			GameObject.FindObjectOfType<ConfirmPopup>().transform.Find("btn_no").SendMessage("OnClicked");
			// Declining logs the price, item, location, balance and the refusal.
			Assert.Contains("price=250, item=relic_inventory, location=relic_inventory, balance=50, accepted=False", Log);
			Frames(1);
			Press("btn_addSlot");
			// With 50 points against a price of 250, accepting opens the treasury and spends
			// nothing.
			GameObject.FindObjectOfType<ConfirmPopup>().transform.Find("btn_yes").SendMessage("OnClicked");
			Assert.NotNull(GameObject.FindObjectOfType<TreasuryPopup>());
			Assert.Equal(50, Config.machineSpiritPoints);
			Assert.Equal(1, Config.premiumRelicSlots);
		}

		[Fact]
		public void AtTheMaximumTheSlotButtonIsDisabled()
		{
			// Two premium slots is the limit here, so the button is disabled and its cost is
			// blank.
			Config.premiumRelicSlots = 2;
			Open();
			Assert.True(Find<UIButton>("btn_addSlot").Disabled);
			Assert.Equal("", Find<UITextField>("btn_addSlot/Cost").Text);
		}
	}
}
