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

	static readonly HZAdSlot slot = new HZAdSlot("video", false);

	public static void setDisplayListener(AdDisplayListener displayListener) {
		slot.SetListener(displayListener == null ? null : new System.Action<string, string>(displayListener));
	}

	public static void fetch(string tag) { slot.Fetch(tag); }

	public static void show(string tag) { slot.Show(tag); }
}

public class HZInterstitialAd {
	public delegate void AdDisplayListener(string state, string tag);

	static readonly HZAdSlot slot = new HZAdSlot("interstitial", false);

	public static void setDisplayListener(AdDisplayListener displayListener) {
		slot.SetListener(displayListener == null ? null : new System.Action<string, string>(displayListener));
	}

	public static void fetch(string tag) { slot.Fetch(tag); }

	public static void show(string tag) { slot.Show(tag); }
}

public class HZIncentivizedAd {
	public delegate void AdDisplayListener(string state, string tag);

	static readonly HZAdSlot slot = new HZAdSlot("incentivized", true);

	public static void setDisplayListener(AdDisplayListener displayListener) {
		slot.SetListener(displayListener == null ? null : new System.Action<string, string>(displayListener));
	}

	public static void fetch(string tag) { slot.Fetch(tag); }

	public static void show(string tag) { slot.Show(tag); }
}

// The state that the three ad classes share: the listener and the tags fetched and not yet shown.
class HZAdSlot {
	readonly string kind;
	readonly bool rewarded;
	System.Action<string, string> listener;
	readonly HashSet<string> available = new HashSet<string>();

	public HZAdSlot(string kind, bool rewarded) {
		this.kind = kind;
		this.rewarded = rewarded;
	}

	public void SetListener(System.Action<string, string> displayListener) {
		Debug.Log("HeyZap " + kind + " setDisplayListener");
		listener = displayListener;
	}

	public void Fetch(string tag) {
		Debug.Log("HeyZap " + kind + " fetch: " + tag);
		available.Add(tag);
		Report("available", tag);
	}

	public void Show(string tag) {
		Debug.Log("HeyZap " + kind + " show: " + tag);
		if (!available.Remove(tag)) { Report("failed", tag); return; }
		Report("show", tag);
		if (rewarded) Report("incentivized_result_complete", tag);
		Report("hide", tag);
	}

	void Report(string state, string tag) {
		if (listener != null) listener(state, tag);
	}
}
