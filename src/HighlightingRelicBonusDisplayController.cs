using UnityEngine;

/// <summary>
/// Shows one bonus of the relic in the forge, with a box to choose it for the enhancement.
/// </summary>
public class HighlightingRelicBonusDisplayController : MonoBehaviour
{
	public enum HighlightingRelicBonusDisplayControllerState
	{
		NO_BOX,
		WITH_BOX,
		CHECKED,
		ENHANCED
	}

	[SerializeField]
	int ourIndex;

	public int OurIndex { get { return ourIndex; } }
	public string BonusText { get; private set; }
	public HighlightingRelicBonusDisplayControllerState State { get; private set; }

	public void Init(RelicInfo relic)
	{
		BonusText = string.Empty;
	}

	/// <summary>
	/// Shows bonus index of the relic, and the separator line above it when there is such a bonus.
	/// </summary>
	public void Init(RelicInfo relic, int index, GameObject separator)
	{
		ourIndex = index;
		bool hasBonus = relic != null && index < relic.bonuses.Count && relic.bonuses[index] != null;
		BonusText = hasBonus ? relic.bonuses[index].ToString() : string.Empty;
		if (separator != null)
		{
			separator.SetActive(hasBonus);
		}
	}

	public void SetState(HighlightingRelicBonusDisplayControllerState state)
	{
		State = state;
	}

	void OnClicked()
	{
		if (State == HighlightingRelicBonusDisplayControllerState.WITH_BOX || State == HighlightingRelicBonusDisplayControllerState.CHECKED)
		{
			SendMessageUpwards("RelicBonusSelected", this);
		}
	}
}
