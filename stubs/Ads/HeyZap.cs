// Stand-in for the HeyZap ads SDK (an ad service that is not rebuilt): HeyzapAds and the video,
// interstitial and incentivized ad classes. Every call is accepted and logged. A fetch makes an ad
// of that tag available and reports "available" to the display listener; showing an available ad
// reports "show", then (incentivized) "incentivized_result_complete", then "hide"; showing one
// that is not available reports "failed". Reports are delivered at once.

using System.Collections.Generic;
using UnityEngine;

public class HeyzapAds {
	public const int DISABLE_FIRST_AUTOMATIC_FETCH = 1;

	public static void start(string publisherId, int options) {
		Debug.Log("HeyZap start: " + publisherId + " options " + options);
	}
}

public class HZVideoAd {
	public delegate void AdDisplayListener(string state, string tag);

	static AdDisplayListener listener;
	static readonly HashSet<string> available = new HashSet<string>();

	public static void setDisplayListener(AdDisplayListener displayListener) {
		Debug.Log("HeyZap video setDisplayListener");
		listener = displayListener;
	}

	public static void fetch(string tag) {
		Debug.Log("HeyZap video fetch: " + tag);
		available.Add(tag);
		Report("available", tag);
	}

	public static void show(string tag) {
		Debug.Log("HeyZap video show: " + tag);
		if (!available.Remove(tag)) { Report("failed", tag); return; }
		Report("show", tag);
		Report("hide", tag);
	}

	static void Report(string state, string tag) {
		if (listener != null) listener(state, tag);
	}
}

public class HZInterstitialAd {
	public delegate void AdDisplayListener(string state, string tag);

	static AdDisplayListener listener;
	static readonly HashSet<string> available = new HashSet<string>();

	public static void setDisplayListener(AdDisplayListener displayListener) {
		Debug.Log("HeyZap interstitial setDisplayListener");
		listener = displayListener;
	}

	public static void fetch(string tag) {
		Debug.Log("HeyZap interstitial fetch: " + tag);
		available.Add(tag);
		Report("available", tag);
	}

	public static void show(string tag) {
		Debug.Log("HeyZap interstitial show: " + tag);
		if (!available.Remove(tag)) { Report("failed", tag); return; }
		Report("show", tag);
		Report("hide", tag);
	}

	static void Report(string state, string tag) {
		if (listener != null) listener(state, tag);
	}
}

public class HZIncentivizedAd {
	public delegate void AdDisplayListener(string state, string tag);

	static AdDisplayListener listener;
	static readonly HashSet<string> available = new HashSet<string>();

	public static void setDisplayListener(AdDisplayListener displayListener) {
		Debug.Log("HeyZap incentivized setDisplayListener");
		listener = displayListener;
	}

	public static void fetch(string tag) {
		Debug.Log("HeyZap incentivized fetch: " + tag);
		available.Add(tag);
		Report("available", tag);
	}

	public static void show(string tag) {
		Debug.Log("HeyZap incentivized show: " + tag);
		if (!available.Remove(tag)) { Report("failed", tag); return; }
		Report("show", tag);
		Report("incentivized_result_complete", tag);
		Report("hide", tag);
	}

	static void Report(string state, string tag) {
		if (listener != null) listener(state, tag);
	}
}
