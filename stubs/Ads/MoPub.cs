// Stand-in for the MoPub SDK (an ad service that is not rebuilt): MoPub, MoPubManager's static
// events and MoPubAdPosition. Every call is accepted and logged. createBanner loads the banner and
// raises onAdLoadedEvent with its height; requestInterstitialAd loads an interstitial and raises
// onInterstitialLoadedEvent; showing a loaded interstitial raises onInterstitialDismissedEvent when
// it closes, and showing one that is not loaded only logs. Events are raised at once.

using System;
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition { TopCenter }

public class MoPubManager : MonoBehaviour {
	public static event Action<float> onAdLoadedEvent;
	public static event Action onAdFailedEvent;
	public static event Action onInterstitialLoadedEvent;
	public static event Action onInterstitialFailedEvent;
	public static event Action onInterstitialDismissedEvent;

	internal static void AdLoaded(float height) {
		if (onAdLoadedEvent != null) onAdLoadedEvent(height);
	}

	internal static void InterstitialLoaded() {
		if (onInterstitialLoadedEvent != null) onInterstitialLoadedEvent();
	}

	internal static void InterstitialDismissed() {
		if (onInterstitialDismissedEvent != null) onInterstitialDismissedEvent();
	}
}

public static class MoPub {
	const float BannerHeight = 50f;

	static readonly HashSet<string> loadedInterstitials = new HashSet<string>();

	public static void enableLocationSupport(bool shouldUseLocation) {
		Debug.Log("MoPub enableLocationSupport: " + shouldUseLocation);
	}

	public static void createBanner(string adUnitId, MoPubAdPosition position) {
		Debug.Log("MoPub createBanner: " + adUnitId + " at " + position);
		MoPubManager.AdLoaded(BannerHeight);
	}

	public static void destroyBanner() {
		Debug.Log("MoPub destroyBanner");
	}

	public static void showBanner(bool shouldShow) {
		Debug.Log("MoPub showBanner: " + shouldShow);
	}

	public static void requestInterstitialAd(string adUnitId, string keywords) {
		Debug.Log("MoPub requestInterstitialAd: " + adUnitId);
		loadedInterstitials.Add(adUnitId);
		MoPubManager.InterstitialLoaded();
	}

	public static void showInterstitialAd(string adUnitId) {
		Debug.Log("MoPub showInterstitialAd: " + adUnitId);
		if (!loadedInterstitials.Remove(adUnitId)) {
			Debug.Log("MoPub: no interstitial loaded for " + adUnitId);
			return;
		}
		MoPubManager.InterstitialDismissed();
	}
}
