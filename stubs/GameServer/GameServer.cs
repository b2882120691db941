// Stand-in for the game's server: keeps the player's state (from a JSON file) and the zones' placements, keeps its own clock, applies each action once and tells the client, validates promo codes, and computes relic enhancements.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class GameServer {
	public const string ZoneFolder = "Assets/Data/ZoneStates";

	readonly PlayerStateData state;
	readonly Dictionary<string, SavedPlacementData> zones = new Dictionary<string, SavedPlacementData>();
	readonly Dictionary<string, bool> promoCodesRedeemed;
	readonly DateTime clockStart = DateTime.UtcNow;
	readonly float gameTimeAtStart = Time.time;

	/// <summary>
	/// Tells the client each action the server applied.
	/// </summary>
	public event Action<ServerAction> ActionApplied;

	/// <summary>
	/// The clock starts at the real time and advances with the game time that frames play.
	/// </summary>
	public GameServer(string stateFile) {
		state = JsonConvert.DeserializeObject<PlayerStateData>(File.ReadAllText(stateFile));
		promoCodesRedeemed = new Dictionary<string, bool>();
		foreach (string code in JsonConvert.DeserializeObject<string[]>(File.ReadAllText("stubs/GameServer/PromoCodes.json"))) {
			promoCodesRedeemed[code] = false;
		}
	}

	public DateTime Now {
		get { return clockStart.AddSeconds(Time.time - gameTimeAtStart); }
	}

	public PlayerStateData GetPlayerState() {
		return Copy(state);
	}

	public SavedPlacementData GetZoneState(string zoneStateID) {
		return Copy(Zone(zoneStateID));
	}

	SavedPlacementData Zone(string zoneStateID) {
		SavedPlacementData zone;
		if (!zones.TryGetValue(zoneStateID, out zone)) {
			zone = JsonConvert.DeserializeObject<SavedPlacementData>(File.ReadAllText(Path.Combine(ZoneFolder, zoneStateID + ".json")));
			zones[zoneStateID] = zone;
		}
		return zone;
	}

	public void Execute(ServerAction action) {
		SavedPlacementData placements = action.ZoneStateID == null ? state.config.player_base.buildings : Zone(action.ZoneStateID);
		if (!action.Apply(state, placements, Now)) {
			Debug.LogWarning("Server refused " + action);
			return;
		}
		Debug.Log("Server applied " + action);
		if (ActionApplied != null) {
			ActionApplied(action);
		}
	}

	/// <summary>
	/// A code on the server's list that has not been redeemed succeeds, once; any other fails.
	/// </summary>
	public void RedeemPromoCode(string code, Action onSuccess, Action<string> onFail) {
		bool redeemed;
		if (code == null || !promoCodesRedeemed.TryGetValue(code, out redeemed)) {
			onFail("Unknown promo code: " + code);
		} else if (redeemed) {
			onFail("Promo code already redeemed: " + code);
		} else {
			promoCodesRedeemed[code] = true;
			onSuccess();
		}
	}

	/// <summary>
	/// Enhances the target relic by consuming the sacrifice, two different relics the player owns; the
	/// chosen bonus must be one of the target's (-1 chooses its first). A sacrifice rarer than the target
	/// raises the target's rarity by one and every bonus by the sacrifice's rarity (RARITY_INCREASE); one
	/// as rare raises the chosen bonus by twice that (SUCCESS); a less rare one improves nothing (FAILURE).
	/// </summary>
	public void EnhanceRelic(string targetId, string sacrificeId, int bonusIndex, Action<RelicEnhancingResultServerResponse> onSuccess, Action<string> onFail) {
		RelicInfo target = state.config.relics.Find(r => r._id == targetId);
		RelicInfo sacrifice = state.config.relics.Find(r => r._id == sacrificeId);
		int index = bonusIndex < 0 ? 0 : bonusIndex;
		if (target == null || sacrifice == null || target == sacrifice || index >= target.bonuses.Count) {
			onFail("Cannot enhance " + targetId + " with " + sacrificeId);
			return;
		}
		state.config.relics.Remove(sacrifice);
		var response = new RelicEnhancingResultServerResponse { bonusImprovedIndex = index, ourResult = ForgeEnhancingResult.FAILURE };
		int power = (int)sacrifice.rarity;
		if (sacrifice.rarity > target.rarity) {
			response.ourResult = ForgeEnhancingResult.RARITY_INCREASE;
			target.rarity = (RELIC_RARITY)Math.Min((int)target.rarity + 1, (int)RELIC_RARITY.Legendary);
			target.bonuses.ForEach(b => b.amount += power);
		} else if (sacrifice.rarity == target.rarity) {
			response.ourResult = ForgeEnhancingResult.SUCCESS;
			target.bonuses[index].amount += 2 * power;
		}
		response.resultingRelic = Copy(target);
		Debug.Log("Server enhanced " + targetId + " with " + sacrificeId + ": " + response.ourResult);
		onSuccess(response);
	}

	static T Copy<T>(T value) {
		return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
	}
}
