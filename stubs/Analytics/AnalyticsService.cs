// Stand-in for the game's analytics service: each event is written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AnalyticsService {
	public static void LogEvent(string eventName, Dictionary<string, object> parameters) {
		Debug.Log("Analytics event " + eventName + ": " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
