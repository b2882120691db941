// Stand-in for the SuperSonic ads service: an ad is ready unless its type is on cooldown; running one rewards at once and starts that type's cooldown (ad_cooldown_TYPE seconds in the definitions).
using System;
using System.Collections.Generic;
using UnityEngine;

public class SuperSonicAdsManager : MonoBehaviour {
	public static SuperSonicAdsManager Instance { get; private set; }

	readonly Dictionary<UnityAdType, float> cooldownEnds = new Dictionary<UnityAdType, float>();

	void Awake() {
		Instance = this;
	}

	public bool IsAdReadyAndNotOnCooldown(UnityAdType adType, string placement) {
		float end;
		return !cooldownEnds.TryGetValue(adType, out end) || Time.time >= end;
	}

	public TimeSpan GetCooldownTimeForAdType(UnityAdType adType) {
		return TimeSpan.FromSeconds(GameDataManager.Instance.GetIntegerConstant("ad_cooldown_" + adType, 0));
	}

	public void RunAd(UnityAdType adType, string placement, Action onReward, Action onFailed) {
		if (!IsAdReadyAndNotOnCooldown(adType, placement)) {
			if (onFailed != null) {
				onFailed();
			}
			return;
		}
		cooldownEnds[adType] = Time.time + (float)GetCooldownTimeForAdType(adType).TotalSeconds;
		Debug.Log("Ad " + adType + " played for " + placement);
		onReward();
	}
}
