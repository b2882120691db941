// Stand-in for the Parse push plugin's Android bridge: subscribing records the device's channel and logs it.
using System.Collections.Generic;
using UnityEngine;

public static class ParseAndroid {
	public static readonly List<string> subscribedChannels = new List<string>();

	public static void SubscribeToChannel(string channel) {
		if (!subscribedChannels.Contains(channel)) {
			subscribedChannels.Add(channel);
		}
		Debug.Log("Parse: device subscribed to channel " + channel);
	}
}
