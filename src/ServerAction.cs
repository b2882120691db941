using System;

/// <summary>
/// A request that changes the player's state. The server applies it once to its own state; the client
/// then applies it to the copy it was handed, so both stay the same.
/// </summary>
public abstract class ServerAction {
	/// <summary>
	/// The zone whose placements the action changes, or null for the player's own base.
	/// </summary>
	public virtual string ZoneStateID { get { return null; } }

	/// <summary>
	/// False, with nothing changed, when the state does not allow the action.
	/// </summary>
	public abstract bool Apply(PlayerStateData player, SavedPlacementData placements, DateTime serverTime);

	/// <summary>
	/// Runs on the client after its copy has changed.
	/// </summary>
	public virtual void OnApplied() {
	}
}
