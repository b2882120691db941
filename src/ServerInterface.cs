using System;

/// <summary>
/// Hands the game's requests to the server, and applies what the server applied to the client's copy of
/// the player's state, telling its listeners.
/// </summary>
public class ServerInterface
{
	public static ServerInterface Instance { get; private set; }

	readonly GameServer server;

	public ServerInterface(GameServer server)
	{
		this.server = server;
		server.ActionApplied += OnActionApplied;
		Instance = this;
	}

	public DateTime ServerTime { get { return server.Now; } }

	public PlayerStateData GetPlayerState()
	{
		return server.GetPlayerState();
	}

	public SavedPlacementData GetZoneState(string zoneStateID)
	{
		return server.GetZoneState(zoneStateID);
	}

	public void Execute(ServerAction action)
	{
		server.Execute(action);
	}

	public void RedeemPromoCode(string code, Action onSuccess, Action<string> onFail)
	{
		server.RedeemPromoCode(code, onSuccess, onFail);
	}

	/// <summary>
	/// Enhances a relic by consuming another; the server decides the result, and the client's inventory
	/// takes the relic it returns.
	/// </summary>
	public void EnhanceRelic(RelicInfo target, RelicInfo sacrifice, int bonusIndex, Action<RelicEnhancingResultServerResponse> onSuccess, Action<ServerRequest, Error> onFailure)
	{
		var request = new ServerRequest { name = "EnhanceRelic" };
		server.EnhanceRelic(target._id, sacrifice._id, bonusIndex, response =>
		{
			PlayerStateData data = PlayerStateManager.Instance.Data;
			data.config.relics.RemoveAll(r => r._id == sacrifice._id);
			data.config.relics[data.config.relics.FindIndex(r => r._id == target._id)] = response.resultingRelic;
			data.NotifyListeners();
			onSuccess(response);
		}, message => onFailure(request, new Error { message = message }));
	}

	void OnActionApplied(ServerAction action)
	{
		PlayerStateData data = PlayerStateManager.Instance.Data;
		action.Apply(data, action.ZoneStateID == null ? data.config.player_base.buildings : BaseLoader.Instance.LastSavedPlacementData, ServerTime);
		action.OnApplied();
		if (action.ZoneStateID == null)
		{
			data.NotifyListeners();
		}
	}
}
