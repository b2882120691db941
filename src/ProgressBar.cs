/*
 * Shows a building's timed action as an icon, a filling status bar and a countdown, plus an
 * optional ad button that shortens the remaining time. SetState swaps the icon only when its path
 * changes and restarts the updateTime coroutine only when the timing changes. OnEnable resumes the
 * coroutine, since Unity stops coroutines when an object is disabled. Every frame the coroutine
 * recomputes progress from server time, and about once a second it decides whether the ad button
 * shows. Pressing the button runs an ad whose reward applies ourSpeedUpSeconds to the building or
 * to research.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using TALROLOR.UI;

public class ProgressBar : BuildingTag
{
	
	public Renderer iconRenderer;
	public UITextField timeDisplay;
	public UIStatusBar statusBar;
	[SerializeField] private GameObject adSpeedUpButton;
	[SerializeField] private UITextField adSpeedUpTextField;
		
	/// <summary>
	/// Kept so SetRenderersBlocks can reapply it to the renderer.
	/// </summary>
	private Texture iconTexture;
	
	public ProgressBarState currentState { get; private set; }
	private MaterialPropertyBlock mpb = new MaterialPropertyBlock();
	/// <summary>
	/// Last countdown text, so the text field is only rewritten when the formatted string actually
	/// changes.
	/// </summary>
	private string previousTimeString = string.Empty;

    #region AdRewards
	
	/// <summary>
	/// Upgrading and constructing map to a building speed-up, and an Active "tech" building maps to
	/// research only while research runs; a null state, a failed lookup or any other action gives
	/// NONE.
	/// </summary>
	public UnityAdType ourAdType
	{
        get
        {
            if(currentState == null)
            {
                return UnityAdType.NONE;
            }
            BuildingState state = default(BuildingState);
            // A lookup that throws counts as "no ad" instead of reaching the caller.
            try
            {
                state = PlayerStateManager.Instance.Data.config.player_base.GetBuildingState(currentState.objectGUID);
            }
            catch(Exception)
            {
                return UnityAdType.NONE;
            }
            switch(state.actionType)
            {
                case BuildingActionType.Upgrading:
                case BuildingActionType.Constructing:
                    return UnityAdType.speedUpBuildings;
                case BuildingActionType.Active:
                    if(state.BuildingData.type == "tech" && PlayerStateManager.Instance.IsResearching())
                    {
                        return UnityAdType.speedUpResearch;
                    }
                    return UnityAdType.NONE;
            }
            return UnityAdType.NONE;
        }
	}
		
	/// <summary>
	/// Rounds up to whole hours: the constant times the remaining seconds, divided by 3600, ceiled,
	/// times 3600. Example: 0.25 with 10000 s left gives about 0.69, ceiled to 1, so 3600 s; NONE
	/// gives 0.
	/// </summary>
	public int ourSpeedUpSeconds
	{
        get
        {
            float constant = 0f;
            switch(ourAdType)
            {
                case UnityAdType.speedUpBuildings:
                    constant = GameDataManager.Instance.GetFloatConstant("speedUpBuildings_SpeedUpAmount", 0f);
                    break;
                case UnityAdType.speedUpResearch:
                    constant = GameDataManager.Instance.GetFloatConstant("speedUpResearch_SpeedUpAmount", 0f);
                    break;
                default:
                    constant = 0f;
                    break;
            }
            return Mathf.CeilToInt(constant * (float)currentState.timeRemaining.TotalSeconds / 3600f) * 3600;
        }
	}
	
	#endregion
	
    private void SetRenderersBlocks()
    {
        // Clearing first leaves only _MainTex in the block, applied as a per-renderer override.
        this.mpb.Clear();
        this.mpb.SetTexture("_MainTex", this.iconTexture);
        this.iconRenderer.SetPropertyBlock(this.mpb);
    }

    public void SetState(ProgressBarState state)
	{
        if (state == null)
        {
            Debug.LogWarning("you shouldn't be trying to set an empty state to a progress bar");
        }
        else
        {
            // Loading only on a path change avoids a resource load on every state update.
            if (this.currentState == null || this.currentState.iconPath != state.iconPath)
            {
                this.iconTexture = ResourceManager.Load(state.iconPath, true) as Texture;
                this.SetRenderersBlocks();
            }
            // Updates that touch other fields leave a running countdown alone; stopping first
            // keeps a single updateTime running.
            if ((this.currentState == null || this.currentState.startTime != state.startTime) || this.currentState.duration != state.duration)
            {
                base.StopAllCoroutines();
                base.StartCoroutine(this.updateTime(state.startTime, state.duration));
            }
            // Assigned only after the comparisons above, which need the old state.
            this.currentState = state;
            // Computed after the assignment because ourSpeedUpSeconds reads the new state's
            // remaining time.
            this.adSpeedUpTextField.SetLocalizationKey("-{0}", GameDataManager.Instance.ConvertTimeToString(TimeSpan.FromSeconds(this.ourSpeedUpSeconds)).TrimStart());
        }
    }

    /// <summary>
    /// Nothing starts here until SetState has run once.
    /// </summary>
    private void OnEnable()
    {
        if (this.currentState != null)
        {
            base.StopAllCoroutines();
            base.StartCoroutine(this.updateTime(this.currentState.startTime, this.currentState.duration));
        }
    }

    /// <summary>
    /// Loops until server time reaches startTime + duration, then fills the bar and clears the
    /// text.
    /// </summary>
    private IEnumerator updateTime(DateTime startTime, TimeSpan duration)
    {
        // MinValue makes the first pass always run the ad-button check.
        DateTime lastUpdate = DateTime.MinValue;
        while(startTime + duration > ServerInterface.Instance.ServerTime)
        {
            TimeSpan timeProgressed = ServerInterface.Instance.ServerTime - startTime;
            TimeSpan timeRemaining = duration - timeProgressed;
            string newTimeString = GameDataManager.Instance.ConvertTimeToString(timeRemaining);
            if (newTimeString != this.previousTimeString)
            {
                this.timeDisplay.SetOverrideText(newTimeString, null);
                this.previousTimeString = newTimeString;
            }
            float progress = 0f;
            if (duration.TotalSeconds >= 0.0)
            {
                // Example: 30 s into a 120 s duration gives 0.25.
                progress = (float)(timeProgressed.TotalSeconds / duration.TotalSeconds);
            }
            this.statusBar.Value = progress;
            // Ad checks run at most once per second of server time.
            if (ServerInterface.Instance.ServerTime - lastUpdate > TimeSpan.FromSeconds(1.0))
            {
                UnityAdType ourAdType = this.ourAdType;
                bool visible = false;
                // Shown only outside the FTUE, when this building is not the selected one and an
                // ad type applies, and then only if the ad is ready and off cooldown.
                if(TutorialManager.Instance.inFTUE() == false && this.currentState != null 
                    && (BuildingManager.Instance == null || BuildingManager.Instance.SelectedBuilding == null || BuildingManager.Instance.SelectedBuilding.State.guid != this.currentState.objectGUID) 
                    && ourAdType != UnityAdType.NONE)
                {
                    visible = SuperSonicAdsManager.Instance.IsAdReadyAndNotOnCooldown(ourAdType, this.currentState.objectGUID);
                }
                this.adSpeedUpButton.SetActive(visible);
                lastUpdate = ServerInterface.Instance.ServerTime;
            }
            yield return null;
        }
        this.statusBar.Value = 1f;
        this.timeDisplay.SetOverrideText(string.Empty, null);
    }
    
    /// <summary>
    /// Handles only "btn_watchVideo"; the building and ad type are captured at press time.
    /// </summary>
    public void OnGUIButtonPressed(UIButton b)
	{
		if(b.name == "btn_watchVideo")
		{
			BaseBuilding building = BuildingManager.Instance.GetBuildingForGUID(this.currentState.objectGUID);
			UnityAdType localAdType = this.ourAdType;
			
			// Shared reward step: executes AdRewardAction, shows the cooldown notice and hides the
			// button; the null check covers this component being destroyed during the ad.
			Action onAdFinishAndRewardEvent = delegate
			{
				ServerInterface.Instance.Execute(new AdRewardAction(localAdType, this.currentState.objectGUID));
				
				MainUI.GetInstance().PlayVideoCompleteNotice(string.Format(LocalizationManager.Instance.GetText("KEY_Build_timer_reduced!_Next_in:_{0}", true), GameDataManager.Instance.ConvertTimeToString(SuperSonicAdsManager.Instance.GetCooldownTimeForAdType(localAdType))), null);
				if(this != null && this.adSpeedUpButton != null)
				{
					this.adSpeedUpButton.SetActive(false);					
				}
			};
			
			switch(localAdType)
			{
				case UnityAdType.speedUpBuildings: 
				{
					SuperSonicAdsManager.Instance.RunAd(localAdType, this.currentState.objectGUID, delegate
					{
						// The speed-up is read again when the callback fires, from the remaining
						// time at that moment.
						building.AdjustBuildTime(TimeSpan.FromSeconds(this.ourSpeedUpSeconds));
                        onAdFinishAndRewardEvent();
					}, null);
					break;
				}	
				case UnityAdType.speedUpResearch:
				{
					SuperSonicAdsManager.Instance.RunAd(localAdType, this.currentState.objectGUID, delegate
					{
						PlayerStateManager.Instance.ReduceResearchTime(TimeSpan.FromSeconds(this.ourSpeedUpSeconds));
                        onAdFinishAndRewardEvent();
					}, null);
					break;
				}
			}
			
			// Hidden at once so it can't be pressed again during the ad; updateTime's per-second
			// check may show it again.
			adSpeedUpButton.SetActive(false);
		}
	}

}
