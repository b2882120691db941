// Stand-in for the app store's billing: every purchase answers unpaid, so nothing is ever bought.
using System;
using UnityEngine;

public static class BillingService {
	public static void Purchase(string productId, Action<bool> onDone) {
		Debug.Log("Billing: " + productId + " was not paid");
		onDone(false);
	}
}
