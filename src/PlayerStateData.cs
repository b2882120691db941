/*
 * Holds the player's config and activity log, plus change listeners kept out of serialization.
 * NotifyListeners calls every listener registered at call time; the two login checks scan the log
 * for entries later than the given time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// The player's state as the server hands it out, and the listeners told when it changes.
/// </summary>
public class PlayerStateData {
	public PlayerConfig config = new PlayerConfig();
	public List<ActivityLogEntry> activityLog = new List<ActivityLogEntry>();

	[JsonIgnore] readonly List<IPlayerStateChangedListener> listeners = new List<IPlayerStateChangedListener>();

	public void AddListener(IPlayerStateChangedListener listener) {
		listeners.Add(listener);
	}

	public void RemoveListener(IPlayerStateChangedListener listener) {
		listeners.Remove(listener);
	}

	public void NotifyListeners() {
		// Looping over a copy lets a listener add or remove listeners while being called.
		foreach (IPlayerStateChangedListener listener in listeners.ToArray()) {
			listener.OnPlayerStateChanged();
		}
	}

	public bool hasBeenDestroyedSinceLastLogin(DateTime lastLogin) {
		return activityLog.Any(entry => entry.time > lastLogin && entry.baseDestroyed);
	}

	public bool hasBeenAttackedSinceLastLogin(DateTime lastLogin) {
		return activityLog.Any(entry => entry.time > lastLogin);
	}
}
