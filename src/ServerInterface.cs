using System;

/// <summary>
/// Hands the game's requests to the server, and applies what the server applied to the client's copy of
/// the player's state, telling its listeners.
/// </summary>
public class ServerInterface {
	public static ServerInterface Instance { get; private set; }

	readonly GameServer server;

	public ServerInterface(GameServer server) {
		this.server = server;
		server.ActionApplied += OnActionApplied;
		Instance = this;
	}

	public DateTime ServerTime { get { return server.Now; } }

	public PlayerStateData GetPlayerState() {
		return server.GetPlayerState();
	}

	public SavedPlacementData GetZoneState(string zoneStateID) {
		return server.GetZoneState(zoneStateID);
	}

	public void Execute(object action) {
		server.Execute((ServerAction)action);
	}

	public void RedeemPromoCode(string code, Action onSuccess, Action<string> onFail) {
		server.RedeemPromoCode(code, onSuccess, onFail);
	}

	void OnActionApplied(ServerAction action) {
		PlayerStateData data = PlayerStateManager.Instance.Data;
		if (action.ZoneStateID == null) {
			action.Apply(data, data.config.player_base.buildings, ServerTime);
			action.OnApplied();
			data.NotifyListeners();
		} else {
			action.Apply(data, BaseLoader.Instance.LastSavedPlacementData, ServerTime);
			action.OnApplied();
		}
	}
}
