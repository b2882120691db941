using TALROLOR.UI;
using UnityEngine;

/// <summary>
/// A YES or NO question; the answer goes to Callback and the popup closes.
/// </summary>
public class ConfirmPopup : MonoBehaviour
{
	public const string VIEW = "UI/Popups/confirmPopup";

	public UITextField title;
	public UITextField message;
	public UITextField price;

	public UIPopupCallback Callback { get; set; }

	/// <summary>
	/// Opens the popup, showing the price in premium currency.
	/// </summary>
	public static ConfirmPopup MakePopupAndSetSpendPremiumMode(string title, string message, int price)
	{
		ConfirmPopup popup = ComplexGuiUtilities.createGameObjectAndGetComponent<ConfirmPopup>(VIEW);
		popup.title.SetOverrideText(title);
		popup.message.SetOverrideText(message);
		popup.price.SetOverrideText(price.ToString());
		UIPopupManager.Instance.RegisterPopup(popup.gameObject);
		return popup;
	}

	void OnGUIButtonClicked(UIButton button)
	{
		if (button.name != "btn_yes" && button.name != "btn_no")
		{
			return;
		}
		UIPopupManager.Instance.UnregisterPopup(gameObject);
		Destroy(gameObject);
		if (Callback != null)
		{
			Callback(button.name == "btn_yes" ? UIPopupResult.YES : UIPopupResult.NO);
		}
	}
}
