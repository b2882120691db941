using TALROLOR.UI;
using UnityEngine;

/// <summary>
/// The store, where premium currency is bought through the app store's billing.
/// </summary>
public class TreasuryPopup : MonoBehaviour {
	public void Setup() {
		UIPopupManager.Instance.RegisterPopup(gameObject);
		Debug.Log("Treasury opened");
	}

	void OnGUIButtonClicked(UIButton button) {
		if (button.name == "btn_buy") {
			BillingService.Purchase("machine_spirit_pack", paid => Debug.Log(paid ? "Treasury: purchased" : "Treasury: nothing was bought"));
		} else if (button.name == "btn_close") {
			UIPopupManager.Instance.UnregisterPopup(gameObject);
			Destroy(gameObject);
		}
	}
}
