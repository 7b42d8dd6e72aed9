// Stand-in for the Chartboost SDK (an ad service that is not rebuilt), namespace ChartboostSDK:
// the Chartboost component, CBLocation, CBImpressionError and CBSettings. Every call is accepted
// and logged. Caching makes an ad available at that location and raises didCache...; showing a
// cached interstitial raises didDisplay, didDismiss and didClose; a cached rewarded video also
// raises didCompleteRewardedVideo with its reward before it is dismissed and closed. Showing an ad
// that is not cached raises didFailToLoad... with NoAdFound. Events are raised at once.

using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {
	public enum CBImpressionError { NoAdFound }

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public class CBSettings : ScriptableObject {
		public void SetAndroidAppId(string appId) {
			Debug.Log("Chartboost settings: Android app id " + appId);
		}

		public void SetAndroidAppSecret(string appSecret) {
			Debug.Log("Chartboost settings: Android app secret set");
		}
	}

	public class Chartboost : MonoBehaviour {
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation> didDisplayRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

		const int RewardAmount = 1;

		static readonly HashSet<CBLocation> cachedInterstitials = new HashSet<CBLocation>();
		static readonly HashSet<CBLocation> cachedRewardedVideos = new HashSet<CBLocation>();

		public static void setAutoCacheAds(bool autoCacheAds) {
			Debug.Log("Chartboost setAutoCacheAds: " + autoCacheAds);
		}

		public static void cacheInterstitial(CBLocation location) {
			Debug.Log("Chartboost cacheInterstitial: " + location);
			cachedInterstitials.Add(location);
			if (didCacheInterstitial != null) didCacheInterstitial(location);
		}

		public static void showInterstitial(CBLocation location) {
			Debug.Log("Chartboost showInterstitial: " + location);
			if (!cachedInterstitials.Remove(location)) {
				if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
				return;
			}
			if (didDisplayInterstitial != null) didDisplayInterstitial(location);
			if (didDismissInterstitial != null) didDismissInterstitial(location);
			if (didCloseInterstitial != null) didCloseInterstitial(location);
		}

		public static void cacheRewardedVideo(CBLocation location) {
			Debug.Log("Chartboost cacheRewardedVideo: " + location);
			cachedRewardedVideos.Add(location);
			if (didCacheRewardedVideo != null) didCacheRewardedVideo(location);
		}

		public static void showRewardedVideo(CBLocation location) {
			Debug.Log("Chartboost showRewardedVideo: " + location);
			if (!cachedRewardedVideos.Remove(location)) {
				if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
				return;
			}
			if (didDisplayRewardedVideo != null) didDisplayRewardedVideo(location);
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, RewardAmount);
			if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
			if (didCloseRewardedVideo != null) didCloseRewardedVideo(location);
		}
	}
}
