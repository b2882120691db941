using TALROLOR.UI;
using UnityEngine;

/// <summary>
/// The store's popup, opened when the player cannot afford a purchase.
/// </summary>
public class TreasuryPopup : MonoBehaviour
{
	public void Setup()
	{
		UIPopupManager.Instance.RegisterPopup(gameObject);
		Debug.Log("Treasury opened");
	}

	void OnGUIButtonClicked(UIButton button)
	{
		if (button.name == "btn_close")
		{
			UIPopupManager.Instance.UnregisterPopup(gameObject);
			Destroy(gameObject);
		}
	}
}
