// Stand-in for the AdColony video ad service, not AdColony: no video is shown. A configured
// zone's video is ready three seconds after Configure and again three seconds after each one
// watched; watching one rewards the coins that ADCOLONY_REWARD names (10 by default).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony {
	public delegate void V4VCResultDelegate(bool success, string currencyName, int currencyAwarded);

	public static V4VCResultDelegate OnV4VCResult;
	static Dictionary<string, float> readyAt = new Dictionary<string, float>();

	static int reward {
		get { return int.Parse(Environment.GetEnvironmentVariable("ADCOLONY_REWARD") ?? "10"); }
	}

	public static void Configure(string appVersion, string appId, params string[] zoneIds) {
		foreach (string zone in zoneIds) readyAt[zone] = Time.time + 3;
	}

	public static bool IsVideoAvailable(string zoneId) {
		return readyAt.TryGetValue(zoneId, out float time) && Time.time >= time;
	}

	public static bool OfferV4VC(bool showPopup, string zoneId) {
		if (!IsVideoAvailable(zoneId)) return false;
		readyAt[zoneId] = Time.time + 3;
		Debug.Log("AdColony: video watched");
		if (OnV4VCResult != null) OnV4VCResult(true, "coins", reward);
		return true;
	}
}
