using TALROLOR.UI;
using UnityEngine;

/// <summary>
/// An entry of the forge's relic list: an owned relic, an empty slot, or a slot locked until a forge
/// level. A tap selects it; its info box offers the relic as a sacrifice.
/// </summary>
public class ForgeEnhancingScrollerItemController : MonoBehaviour, UIToggleButton
{
	public GameObject infoBoxPrefab;
	GameObject infoBox;

	int forgeLevelUnlock;

	public RelicInfo OurRelic { get; set; }
	public bool Disabled { get; set; }
	public bool IsActive { get; set; }
	public bool Locked { get; set; }

	/// <summary>
	/// The forge level that opens this slot; the slot is locked until then.
	/// </summary>
	public int ForgeLevelUnlock
	{
		get { return forgeLevelUnlock; }
		set { forgeLevelUnlock = value; Locked = value > 0; }
	}

	public string Label
	{
		get { return OurRelic != null ? OurRelic.name : Locked ? "Unlocks at forge level " + ForgeLevelUnlock : "Empty slot"; }
	}

	void OnClicked()
	{
		if (Disabled)
		{
			return;
		}
		IsActive = true;
		SendMessageUpwards("OnToggleButtonActivated", this, SendMessageOptions.DontRequireReceiver);
		SendMessageUpwards("ForgeScrollerItemTapped", this);
	}

	/// <summary>
	/// Shows the relic's info box; an empty or locked slot has none.
	/// </summary>
	public void OpenInfoPopup()
	{
		CloseInfoPopup();
		if (OurRelic == null)
		{
			return;
		}
		infoBox = (GameObject)Instantiate(infoBoxPrefab, transform);
		infoBox.name = infoBoxPrefab.name;
		infoBox.GetComponent<UITextField>().SetOverrideText(OurRelic.name + ": " + string.Join(", ", OurRelic.bonuses));
	}

	public void CloseInfoPopup()
	{
		if (infoBox != null)
		{
			Destroy(infoBox);
			infoBox = null;
		}
	}

	/// <summary>
	/// The info box's confirm button offers this relic as the sacrifice.
	/// </summary>
	void OnGUIButtonClicked(UIButton button)
	{
		if (button.name == "btn_confirm")
		{
			SendMessageUpwards("ForgeScrollerInfoBoxButtonTapped", this);
		}
	}
}
