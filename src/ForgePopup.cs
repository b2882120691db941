using TALROLOR.UI;
using UnityEngine;

/// <summary>
/// The forge's popup: it opens the relic enhancing screen, and trades the relics that screen sends up
/// for their shard value.
/// </summary>
public class ForgePopup : MonoBehaviour
{
	public ForgeEnhancingRelicsController enhancing;

	void Start()
	{
		UIPopupManager.Instance.RegisterPopup(gameObject);
		enhancing.Init();
		enhancing.Reactivate();
	}

	void TradeRelic(RelicInfo relic)
	{
		ServerInterface.Instance.Execute(new TradeRelicAction(relic));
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
