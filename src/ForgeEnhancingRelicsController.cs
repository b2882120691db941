/*
 * Runs a relic-enhancing screen as a small state machine. The player picks a relic to enhance from
 * an inventory scroller and confirms it, then picks a second relic to sacrifice through its info
 * popup and may target one bonus before the request goes to the server. Each tap handler changes
 * curState and the selected item controllers, then calls UpdateDisplay, which redraws animators,
 * icons, text, the trade value and the premium-slot button from those fields alone. Init must run
 * before Reactivate, because Init loads the scroller prefab and subscribes to the inventory
 * events. Inventory rebuilds run as coroutines spread over frames and refill lastScrollerItems,
 * which later selections index into.
 */
#pragma warning disable 114

using UnityEngine;

public class ForgeEnhancingRelicsController : MonoBehaviour
{
	/// <summary>
	/// The values are pushed as integers to the forger animator and compared with &lt; in
	/// UpdateDisplay, so the numbers and their order must stay in step with that animator.
	/// </summary>
	private enum ForgeEnhancingRelicsControllerState
	{
		START = -1,
		IDLE = 0,
		ENHANCE_SELECTED = 1,
		CONSUME_READY = 2,
		ENHANCING = 3,
		ENHANCE_COMPLETE = 4
	}

	[SerializeField]
	private TALROLOR.UI.UIScroller inventoryScroller;

	[SerializeField]
	private TALROLOR.UI.UIToggleGroup scrollerGroup;

	[SerializeField]
	private TALROLOR.UI.UIButtonBasic buyPremiumSlotButton;

	[SerializeField]
	private TALROLOR.UI.UITextField machineSpiritCostForPremiumSlot;

	[SerializeField]
	private Animator forgerAnimator;

	[SerializeField]
	private Renderer EnhancingItemRenderer;

	[SerializeField]
	private Animator EnhancingItemColourAnimator;

	[SerializeField]
	private TALROLOR.UI.UITextField EnhancingRelicNameTextField;

	[SerializeField]
	private TALROLOR.UI.UITextField EnhancingRelicRarityTextField;

	[SerializeField]
	private Renderer ConsumingItemRenderer;

	/// <summary>
	/// One highlighter per bonus position; the server's bonusImprovedIndex indexes straight into
	/// this array.
	/// </summary>
	[SerializeField]
	private HighlightingRelicBonusDisplayController[] enhancingItemBonusDisplayHighlighters;

	[SerializeField]
	private Animator clampArmAnimator;

	/// <summary>
	/// Highlighter i is given entry i - 1, so the first highlighter gets the entry before index 0.
	/// </summary>
	[SerializeField]
	private GameObject[] bonusSeparatorLines;

	[SerializeField]
	private TALROLOR.UI.UIButton tradeButton;

	[SerializeField]
	private Renderer tradeButtonIconRenderer;

	[SerializeField]
	private TALROLOR.UI.UITextField tradeButtonShardCountTextField;

	private ForgeEnhancingRelicsControllerState curState = ForgeEnhancingRelicsControllerState.START;

	private ForgeEnhancingResult curEnhancingResult;

	private ForgeEnhancingScrollerItemController curEnhancingItemController;

	/// <summary>
	/// The relic being previewed as a sacrifice with its popup open but not yet confirmed.
	/// </summary>
	private ForgeEnhancingScrollerItemController curConsumingItemController;

	/// <summary>
	/// The sacrifice confirmed through its info box; this relic is sent to the server as the one
	/// consumed.
	/// </summary>
	private ForgeEnhancingScrollerItemController curLockedInConsumingItemController;

	/// <summary>
	/// Every slot built by the last rebuild, in order: relics sorted by rarity, then empty open
	/// slots, then forge-level-locked slots. Index 0 is therefore the first relic whenever any
	/// exist.
	/// </summary>
	private System.Collections.Generic.List<ForgeEnhancingScrollerItemController> lastScrollerItems = new System.Collections.Generic.List<ForgeEnhancingScrollerItemController>();

	/// <summary>
	/// Null means no targeted bonus, and the server is then sent -1.
	/// </summary>
	private HighlightingRelicBonusDisplayController curSelectedRelicBonusToEnhance;

	/// <summary>
	/// Set only by serverSuccess; it keeps the result on show while in ENHANCE_COMPLETE.
	/// </summary>
	private RelicEnhancingResultServerResponse lastServerResponse;

	public GameObject forger;

	public GameObject forgeEnhance;

	/// <summary>
	/// The icon caches are reloaded only after their field is set back to null, which happens
	/// whenever the relic they belong to changes.
	/// </summary>
	private Texture2D loadedEnhancingItemIcon;

	private Texture2D loadedConsumingItemIcon;

	private Texture2D loadedTradeButtonShardIcon;

	private GameObject scrollerItemPrefab;

	private GameObject relicInfoBoxPrefab;

	private const string INVENTORY_SCROLLER_PREFAB_LOCATION = "UI/Popups/_DynamicItems/forgeEnhance_item";

	private const string FORGER_ANIMATOR_PARAM = "forgingState";

	private const string CLAMP_ARM_POSITION_PARAM = "armState";

	private const string CLAMP_ARM_CHARGE_PARAM = "charge";

	private void OnGUIButtonClicked(TALROLOR.UI.UIButton b)
	{
		// Dispatches on the clicked button's GameObject name.
		switch (b.name)
		{
		case "btn_addSlot":
		{
			// UpdateDisplay disables this button at the maximum, so a click while at the maximum
			// throws.
			if (AccountManager.Instance.hasPurchasedMaxPremiumRelicInventorySlots())
			{
				throw new System.Exception("Not sure how we got here but we tapped the buy more premium inventroy button when we area already at max");
			}
			int price = AccountManager.Instance.getNextPremiumRelicInventoryPrice();
			ConfirmPopup confirmPopup = ConfirmPopup.MakePopupAndSetSpendPremiumMode(TALROLOR.UI.LocalizationManager.Instance.GetText("Expand Relic Inventory?"), string.Format(TALROLOR.UI.LocalizationManager.Instance.GetText("Expand your Relic Inventory for {0} Machine Spirit. Continue?"), new TALROLOR.UI.LocalizedInteger(price)), price);
			// The analytics event is sent for either answer, with the balance read when the player
			// answers and whether they accepted.
			confirmPopup.Callback = delegate(TALROLOR.UI.UIPopupResult result)
			{
				int machineSpiritPoints = PlayerStateManager.Instance.Data.config.machineSpiritPoints;
				WHDAAnalyticsEventBuilder.SendPremiumCurrencyPromptEvent(PlayerStateManager.Instance.Data, new WHDAAnaltycs.PremiumCurrencySpendPrompt(price, "relic_inventory", "relic_inventory", machineSpiritPoints, result == TALROLOR.UI.UIPopupResult.YES));
				if (result == TALROLOR.UI.UIPopupResult.YES)
				{
					// Affordability is checked again after confirmation; a player who cannot pay
					// is sent to the treasury popup instead.
					if (AccountManager.Instance.CanAffordMachineSpiritCost(price))
					{
						ServerInterface.Instance.Execute(new PurchasePremiumRelicInventoryAction());
						// Refreshes the button and price right after the purchase action runs,
						// using the same rule as UpdateDisplay.
						if (AccountManager.Instance.hasPurchasedMaxPremiumRelicInventorySlots())
						{
							buyPremiumSlotButton.Disabled = true;
							machineSpiritCostForPremiumSlot.SetOverrideText(string.Empty);
						}
						else
						{
							buyPremiumSlotButton.Disabled = false;
							machineSpiritCostForPremiumSlot.SetOverrideText(AccountManager.Instance.getNextPremiumRelicInventoryPrice().ToString());
						}
					}
					else
					{
						TreasuryPopup treasuryPopup = ComplexGuiUtilities.createGameObjectAndGetComponent<TreasuryPopup>("UI/Popups/treasuryPopup");
						treasuryPopup.Setup();
					}
				}
			};
			break;
		}
		case "btn_enhance":
		{
			// Moves the flow forward one step. IDLE goes to ENHANCE_SELECTED, CONSUME_READY goes
			// to ENHANCING and sends the request, and ENHANCE_COMPLETE goes back to IDLE. Clicks
			// in any other state do nothing.
			switch (curState)
			{
			case ForgeEnhancingRelicsControllerState.IDLE:
				curState = ForgeEnhancingRelicsControllerState.ENHANCE_SELECTED;
				// Disables the chosen relic's scroller item while a sacrifice is being picked;
				// cancelEnhance enables it again.
				curEnhancingItemController.Disabled = true;
				UpdateDisplay();
				break;
			case ForgeEnhancingRelicsControllerState.CONSUME_READY:
				// The state is drawn before the request is sent, so the forger animator shows
				// ENHANCING while the request waits for its callback.
				curState = ForgeEnhancingRelicsControllerState.ENHANCING;
				UpdateDisplay();
				ServerInterface.Instance.EnhanceRelic(curEnhancingItemController.OurRelic, curLockedInConsumingItemController.OurRelic, curSelectedRelicBonusToEnhance == null ? -1 : curSelectedRelicBonusToEnhance.OurIndex, serverSuccess, serverFailure);
				break;
			case ForgeEnhancingRelicsControllerState.ENHANCE_COMPLETE:
				curState = ForgeEnhancingRelicsControllerState.IDLE;
				lastServerResponse = null;
				UpdateDisplay();
				break;
			}
			break;
		}
		case "btn_trade":
			if (curEnhancingItemController != null && curEnhancingItemController.OurRelic != null)
			{
				// Passes the relic to a TradeRelic handler on this object or one of its parents.
				SendMessageUpwards("TradeRelic", curEnhancingItemController.OurRelic);
			}
			break;
		case "btn_cancelEnhance":
			cancelEnhance();
			break;
		case "btn_cancelConsume":
			// Drops both the previewed and the confirmed sacrifice but keeps the relic being
			// enhanced, so the player returns to picking a sacrifice.
			curConsumingItemController = null;
			curLockedInConsumingItemController = null;
			curState = ForgeEnhancingRelicsControllerState.ENHANCE_SELECTED;
			RemoveAllInfoPopups();
			UpdateDisplay();
			break;
		}
	}

	public void Init()
	{
		AccountManager.Instance.relicInventoryUpdated += Reactivate;
		AccountManager.Instance.relicInventorySizeUpdated += InventorySizeUpdated;
		// Must load before any rebuild, since every scroller slot is instantiated from this
		// prefab.
		scrollerItemPrefab = ResourceManager.Load(INVENTORY_SCROLLER_PREFAB_LOCATION) as GameObject;
	}

	public void OnDestroy()
	{
		// Unity's overloaded != is used here, so a destroyed manager also skips the unsubscribe
		// during shutdown.
		if (AccountManager.Instance != null)
		{
			AccountManager.Instance.relicInventoryUpdated -= Reactivate;
			AccountManager.Instance.relicInventorySizeUpdated -= InventorySizeUpdated;
		}
	}

	public void Reactivate()
	{
		// Turns the forger animator's object off and on before the display is pushed to it;
		// UpdateDisplay only writes to animators that are active and enabled.
		forgerAnimator.gameObject.SetActive(false);
		forgerAnimator.gameObject.SetActive(true);
		inventoryScroller.gameObject.SetActive(false);
		// Clears the old selection before the rebuild, because the old item controllers are thrown
		// away.
		cancelEnhance();
		InventoryUpdated();
		// InventoryUpdated's coroutine runs only up to its first yield before control returns
		// here. The info box prefab is therefore loaded before the relic items that take it are
		// created.
		if (AccountManager.Instance.GetTotalInventoryListSortedByRarity().Count > 0)
		{
			relicInfoBoxPrefab = ResourceManager.Load("UI/InfoBoxes/Infobox_relicPedestal_UI") as GameObject;
		}
	}

	private System.Collections.IEnumerator delayedAutoSelectFirstItem(bool active)
	{
		// Waits one frame so the scroller entries built so far exist before the toggles are
		// searched.
		yield return null;
		System.Collections.Generic.List<RelicInfo> curRelics = AccountManager.Instance.GetTotalInventoryListSortedByRarity();
		if (curRelics.Count > 0)
		{
			scrollerGroup.SearchForToggleButtons();
			// Index 0 is a relic here, since relics come first in lastScrollerItems and the count
			// was just checked.
			ForgeScrollerItemTapped(lastScrollerItems[0]);
			lastScrollerItems[0].SendMessage("OnClicked");
			disableEmptyText(active);
		}
	}

	private void ForgeScrollerItemTapped(ForgeEnhancingScrollerItemController tappedItemController)
	{
		// Taps in CONSUME_READY or ENHANCING fall through every case and are ignored.
		switch (curState)
		{
		case ForgeEnhancingRelicsControllerState.START:
		case ForgeEnhancingRelicsControllerState.IDLE:
		case ForgeEnhancingRelicsControllerState.ENHANCE_COMPLETE:
			curEnhancingItemController = tappedItemController;
			// ENHANCE_COMPLETE is kept only when the tap lands on the exact relic object the
			// server returned, so reselecting the result keeps it on show. Any other tap drops
			// back to IDLE and forgets the response.
			if (curState != ForgeEnhancingRelicsControllerState.ENHANCE_COMPLETE || tappedItemController == null || tappedItemController.OurRelic == null || tappedItemController.OurRelic != lastServerResponse.resultingRelic)
			{
				curState = ForgeEnhancingRelicsControllerState.IDLE;
				lastServerResponse = null;
			}
			// Clearing these caches makes UpdateDisplay load the icons for the newly tapped relic.
			loadedTradeButtonShardIcon = null;
			loadedEnhancingItemIcon = null;
			UpdateDisplay();
			break;
		case ForgeEnhancingRelicsControllerState.ENHANCE_SELECTED:
			// Taps on an empty or locked slot, on the relic already being previewed, or on the one
			// already locked in as the sacrifice, are ignored so its popup is not reopened.
			if (tappedItemController.OurRelic == null || (curConsumingItemController != null && tappedItemController.OurRelic._id == curConsumingItemController.OurRelic._id) || curLockedInConsumingItemController != null && tappedItemController.OurRelic._id == curLockedInConsumingItemController.OurRelic._id)
			{
				break;
			}
			// Only one info popup is open at a time.
			RemoveAllInfoPopups();
			curConsumingItemController = tappedItemController;
			curConsumingItemController.OpenInfoPopup();
			break;
		}
	}

	private void ForgeScrollerInfoBoxButtonTapped(ForgeEnhancingScrollerItemController tappedItemController)
	{
		// Confirms the previewed relic as the sacrifice. The consuming icon cache is cleared so
		// its icon loads, and any earlier bonus target is reset.
		RemoveAllInfoPopups();
		curLockedInConsumingItemController = tappedItemController;
		loadedConsumingItemIcon = null;
		curConsumingItemController = null;
		curState = ForgeEnhancingRelicsControllerState.CONSUME_READY;
		curSelectedRelicBonusToEnhance = null;
		UpdateDisplay();
	}

	private void RemoveAllInfoPopups()
	{
		foreach (ForgeEnhancingScrollerItemController lastScrollerItem in lastScrollerItems)
		{
			// Closes the popup on every slot, including empty and locked ones.
			lastScrollerItem.CloseInfoPopup();
		}
	}

	private void RelicBonusSelected(HighlightingRelicBonusDisplayController selectedHighlight)
	{
		// Tapping the already selected bonus again clears it. For example, tapping bonus 1 twice
		// leaves no target, and the request then carries -1.
		if (curSelectedRelicBonusToEnhance == selectedHighlight)
		{
			curSelectedRelicBonusToEnhance = null;
		}
		else
		{
			curSelectedRelicBonusToEnhance = selectedHighlight;
		}
		UpdateDisplay();
	}

	private void cancelEnhance()
	{
		// START is pushed to the animators while the old selection still exists; the second
		// UpdateDisplay then draws the emptied screen.
		curState = ForgeEnhancingRelicsControllerState.START;
		UpdateDisplay();
		if (curEnhancingItemController != null)
		{
			// Undoes the Disabled set when the relic was chosen for enhancing.
			curEnhancingItemController.Disabled = false;
		}
		curEnhancingItemController = null;
		curConsumingItemController = null;
		curLockedInConsumingItemController = null;
		RemoveAllInfoPopups();
		UpdateDisplay();
	}

	private void serverSuccess(RelicEnhancingResultServerResponse serversResponse)
	{
		// Stored before the coroutine starts so that the result is available when the display
		// redraws.
		lastServerResponse = serversResponse;
		// The coroutine searches the toggles now, then reselects the resulting relic on the next
		// frame.
		StartCoroutine(waitAFrameThenForciblySelectItem(serversResponse.resultingRelic._id));
		curState = ForgeEnhancingRelicsControllerState.ENHANCE_COMPLETE;
		UpdateDisplay();
	}

	private System.Collections.IEnumerator waitAFrameThenForciblySelectItem(string relicGUID)
	{
		// Toggles are searched before the frame wait; deselection and reselection happen after it.
		scrollerGroup.SearchForToggleButtons();
		yield return null;
		scrollerGroup.DeselectAll();
		foreach (ForgeEnhancingScrollerItemController curScrollerItem in lastScrollerItems)
		{
			// The result is matched by its _id string rather than by controller, and null slots or
			// empty relics are skipped.
			if (curScrollerItem != null && curScrollerItem.OurRelic != null && curScrollerItem.OurRelic._id == relicGUID)
			{
				curEnhancingItemController = curScrollerItem;
				curEnhancingItemController.SendMessage("OnClicked");
				break;
			}
		}
		UpdateDisplay();
	}

	private void serverFailure(ServerRequest request, Error error)
	{
		// Returns to IDLE with the chosen relics left in place.
		MainUI.GetInstance().DisplayError(this, "Sorry an error has occured, your resources have been refunded!", Color.red);
		curState = ForgeEnhancingRelicsControllerState.IDLE;
		UpdateDisplay();
	}

	private void UpdateDisplay()
	{
		// Redraws the whole screen from the current fields, so it can be called after any change.
		if (AccountManager.Instance.hasPurchasedMaxPremiumRelicInventorySlots())
		{
			buyPremiumSlotButton.Disabled = true;
			machineSpiritCostForPremiumSlot.SetOverrideText(string.Empty);
		}
		else
		{
			buyPremiumSlotButton.Disabled = false;
			machineSpiritCostForPremiumSlot.SetOverrideText(AccountManager.Instance.getNextPremiumRelicInventoryPrice().ToString());
		}
		if (forgerAnimator.isActiveAndEnabled)
		{
			// Sends the state's number, for example CONSUME_READY as 2 and START as -1.
			forgerAnimator.SetInteger(FORGER_ANIMATOR_PARAM, (int)curState);
		}
		tradeButton.Disabled = curEnhancingItemController == null || curEnhancingItemController.OurRelic == null;
		// With no relic chosen, everything is cleared and all highlighters show no box.
		if (curEnhancingItemController == null || curEnhancingItemController.OurRelic == null)
		{
			loadedEnhancingItemIcon = null;
			EnhancingItemRenderer.material.mainTexture = null;
			if (EnhancingItemColourAnimator.isActiveAndEnabled)
			{
				EnhancingItemColourAnimator.SetInteger("relicType", RelicInfo.GetColourIndexForRarity(RELIC_RARITY.None));
			}
			EnhancingRelicNameTextField.SetOverrideText(string.Empty);
			EnhancingRelicRarityTextField.SetOverrideText(string.Empty);
			foreach (HighlightingRelicBonusDisplayController highlighter in enhancingItemBonusDisplayHighlighters)
			{
				highlighter.Init(null);
				highlighter.SetState(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.NO_BOX);
			}
			foreach (GameObject separatorLine in bonusSeparatorLines)
			{
				separatorLine.SetActive(false);
			}
		}
		else
		{
			if (loadedEnhancingItemIcon == null)
			{
				loadedEnhancingItemIcon = curEnhancingItemController.OurRelic.GetOurIcon();
			}
			if (EnhancingItemColourAnimator.isActiveAndEnabled)
			{
				EnhancingItemColourAnimator.SetInteger("relicType", curEnhancingItemController.OurRelic.GetRarityColourIndex());
			}
			EnhancingItemRenderer.material.mainTexture = loadedEnhancingItemIcon;
			EnhancingRelicNameTextField.SetOverrideText(curEnhancingItemController.OurRelic.name);
			EnhancingRelicRarityTextField.SetLocalizationKey(curEnhancingItemController.OurRelic.rarityAsDisplayString);
			// Boxes appear only once a sacrifice is locked in. The chosen bonus is CHECKED, other
			// existing bonuses get WITH_BOX, and positions past the relic's bonus count get
			// NO_BOX. For a relic with 2 bonuses, 3 highlighters and no target, the states are
			// WITH_BOX, WITH_BOX, NO_BOX.
			for (int i = 0; i < enhancingItemBonusDisplayHighlighters.Length; i++)
			{
				enhancingItemBonusDisplayHighlighters[i].Init(curEnhancingItemController.OurRelic, i, ComplexGuiUtilities.GetSafe(bonusSeparatorLines, i - 1));
				if (curLockedInConsumingItemController != null)
				{
					if (curSelectedRelicBonusToEnhance == enhancingItemBonusDisplayHighlighters[i])
					{
						enhancingItemBonusDisplayHighlighters[i].SetState(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.CHECKED);
					}
					else if (i < curEnhancingItemController.OurRelic.bonuses.Count && curEnhancingItemController.OurRelic.bonuses[i] != null)
					{
						enhancingItemBonusDisplayHighlighters[i].SetState(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.WITH_BOX);
					}
					else
					{
						enhancingItemBonusDisplayHighlighters[i].SetState(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.NO_BOX);
					}
				}
				else
				{
					enhancingItemBonusDisplayHighlighters[i].SetState(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.NO_BOX);
				}
			}
		}
		// The arm rests at 0 unless a bonus is targeted and the state is at least CONSUME_READY.
		// Otherwise it moves to index + 1, so bonus 0 maps to position 1.
		if (curSelectedRelicBonusToEnhance == null || curState < ForgeEnhancingRelicsControllerState.CONSUME_READY)
		{
			if (clampArmAnimator.isActiveAndEnabled)
			{
				clampArmAnimator.SetInteger(CLAMP_ARM_POSITION_PARAM, 0);
			}
		}
		else if (clampArmAnimator.isActiveAndEnabled)
		{
			clampArmAnimator.SetInteger(CLAMP_ARM_POSITION_PARAM, curSelectedRelicBonusToEnhance.OurIndex + 1);
		}
		if (clampArmAnimator.isActiveAndEnabled)
		{
			// The charge is shown only after completion with a targeted bonus.
			clampArmAnimator.SetBool(CLAMP_ARM_CHARGE_PARAM, curState == ForgeEnhancingRelicsControllerState.ENHANCE_COMPLETE && curSelectedRelicBonusToEnhance != null);
		}
		// The trade value is shown only in IDLE with a relic chosen.
		if (curState != ForgeEnhancingRelicsControllerState.IDLE || curEnhancingItemController == null || curEnhancingItemController.OurRelic == null)
		{
			loadedTradeButtonShardIcon = null;
			tradeButtonIconRenderer.material.mainTexture = null;
			tradeButtonShardCountTextField.SetOverrideText(string.Empty);
		}
		else
		{
			// The pair's a is the shard type used to look up the icon, and b is the shard count
			// shown on the button.
			Pair<ShardTypes, int> saleValueForRelic = GameDataManager.Instance.getSaleValueForRelic(curEnhancingItemController.OurRelic);
			ShardData shardData = GameDataManager.Instance.shardData[saleValueForRelic.a];
			if (loadedTradeButtonShardIcon == null)
			{
				loadedTradeButtonShardIcon = shardData.GetIcon();
			}
			tradeButtonIconRenderer.material.mainTexture = loadedTradeButtonShardIcon;
			tradeButtonShardCountTextField.SetOverrideText(saleValueForRelic.b.ToString());
		}
		// The consumed relic's icon is cached until another sacrifice is locked in.
		if (curLockedInConsumingItemController != null && curLockedInConsumingItemController.OurRelic != null)
		{
			if (loadedConsumingItemIcon == null)
			{
				loadedConsumingItemIcon = curLockedInConsumingItemController.OurRelic.GetOurIcon();
			}
			ConsumingItemRenderer.material.mainTexture = loadedConsumingItemIcon;
			ConsumingItemRenderer.material.color = Color.white;
		}
		switch (curState)
		{
		// After completion the result overrides the arm and highlighter states drawn above.
		case ForgeEnhancingRelicsControllerState.ENHANCE_COMPLETE:
			if (lastServerResponse == null)
			{
				break;
			}
			switch (lastServerResponse.ourResult)
			{
			case ForgeEnhancingResult.FAILURE:
				if (clampArmAnimator.isActiveAndEnabled)
				{
					clampArmAnimator.SetInteger(CLAMP_ARM_POSITION_PARAM, 0);
					clampArmAnimator.SetBool(CLAMP_ARM_CHARGE_PARAM, false);
				}
				break;
			case ForgeEnhancingResult.SUCCESS:
				if (clampArmAnimator.isActiveAndEnabled)
				{
					// Moves the arm to the improved bonus's position, for example index 2 to
					// position 3.
					clampArmAnimator.SetInteger(CLAMP_ARM_POSITION_PARAM, lastServerResponse.bonusImprovedIndex + 1);
					clampArmAnimator.SetBool(CLAMP_ARM_CHARGE_PARAM, true);
				}
				// bonusImprovedIndex must be a valid index into the highlighter array.
				enhancingItemBonusDisplayHighlighters[lastServerResponse.bonusImprovedIndex].SetState(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.ENHANCED);
				break;
			case ForgeEnhancingResult.RARITY_INCREASE:
				foreach (HighlightingRelicBonusDisplayController highlighter in enhancingItemBonusDisplayHighlighters)
				{
					highlighter.SetState(HighlightingRelicBonusDisplayController.HighlightingRelicBonusDisplayControllerState.ENHANCED);
				}
				break;
			case ForgeEnhancingResult.NONE:
			// NONE or any unknown result throws while in ENHANCE_COMPLETE.
			default:
				throw new System.Exception("Somehow we got into a state where we are in Enhance complete but our result enum is set to unknown value: " + lastServerResponse.ourResult);
			}
			break;
		}
	}

	private void InventoryUpdated()
	{
		StartCoroutine(_InventoryUpdate());
	}

	private System.Collections.IEnumerator _InventoryUpdate()
	{
		// When the object is inactive, the rebuild logs and stops, leaving the old list untouched.
		if (!gameObject.activeInHierarchy)
		{
			UnityEngine.Debug.LogError("Not active right now, skipping InventoryUpdate");
			yield break;
		}
		inventoryScroller.gameObject.SetActive(true);
		inventoryScroller.Clear(true);
		// Cleared together with the scroller so that list positions match the scroller's entries.
		lastScrollerItems.Clear();
		System.Collections.Generic.List<RelicInfo> curRelics = AccountManager.Instance.GetTotalInventoryListSortedByRarity();
		// An empty inventory hides the forger objects; a non-empty one shows them after
		// auto-select.
		if (curRelics.Count < 1)
		{
			disableEmptyText(false);
		}
		UpdateDisplay();
		// Each yield spreads the build over frames, one entry per frame. For example, 3 relics, 2
		// open slots and 1 locked slot take 6 frames and leave 6 list entries, with relics at
		// indexes 0 to 2.
		yield return null;
		foreach (RelicInfo curRelic in curRelics)
		{
			ForgeEnhancingScrollerItemController newScrollerItem = ComplexGuiUtilities.InstantiateGameObject<ForgeEnhancingScrollerItemController>(scrollerItemPrefab);
			lastScrollerItems.Add(newScrollerItem);
			newScrollerItem.OurRelic = curRelic;
			// Only relic entries get the info box prefab; empty and locked slots have no popup
			// content.
			newScrollerItem.infoBoxPrefab = relicInfoBoxPrefab;
			inventoryScroller.AddEntry(newScrollerItem.gameObject);
			yield return null;
		}
		int numOpenInventorySpots = AccountManager.Instance.getNumOpenInventorySpots();
		for (int j = 0; j < numOpenInventorySpots; j++)
		{
			ForgeEnhancingScrollerItemController newScrollerItem = ComplexGuiUtilities.InstantiateGameObject<ForgeEnhancingScrollerItemController>(scrollerItemPrefab);
			lastScrollerItems.Add(newScrollerItem);
			// A null relic marks an open, empty slot.
			newScrollerItem.OurRelic = null;
			inventoryScroller.AddEntry(newScrollerItem.gameObject);
			yield return null;
		}
		System.Collections.Generic.List<int> forgeLevelLockedInventorySlots = AccountManager.Instance.getForgeLevelsForRemainingInventorySpots();
		foreach (int nextLevelLock in forgeLevelLockedInventorySlots)
		{
			ForgeEnhancingScrollerItemController newScrollerItem = ComplexGuiUtilities.InstantiateGameObject<ForgeEnhancingScrollerItemController>(scrollerItemPrefab);
			lastScrollerItems.Add(newScrollerItem);
			// Each locked slot carries the forge level that unlocks it.
			newScrollerItem.ForgeLevelUnlock = nextLevelLock;
			inventoryScroller.AddEntry(newScrollerItem.gameObject);
			yield return null;
		}
		if (curRelics.Count >= 1)
		{
			// Auto-select runs only when at least one relic exists, which keeps index 0 valid.
			StartCoroutine(delayedAutoSelectFirstItem(true));
		}
	}

	private void disableEmptyText(bool active)
	{
		// Sets both objects' active state to the argument, so true shows them and false hides
		// them.
		forger.SetActive(active);
		forgeEnhance.SetActive(active);
	}

	private void InventorySizeUpdated(int newSize)
	{
		// Any size change rebuilds the whole scroller.
		InventoryUpdated();
	}
}
