// Stand-in for the AppLovin SDK plugin (an ad service that is not rebuilt). Every call is accepted
// and logged. As the native plugin does, it reports its events by name to the GameObject given to
// SetUnityAdListener, by SendMessage("onAppLovinEventReceived", event), delivered in the next
// frame's Update rather than inside the call (the game's wrapper finishes its own setup after
// ShowAd before the banner's first event may arrive). Loading reports LOADEDBANNER / LOADEDINTER /
// LOADEDREWARDED; showing a loaded ad reports DISPLAYEDBANNER, DISPLAYEDINTER then HIDDENINTER, or
// VIDEOBEGAN, VIDEOSTOPPED then REWARDAPPROVED; showing an ad that is not loaded only logs.

using System.Collections.Generic;
using UnityEngine;

public class AppLovin {
	static string listenerName;
	static bool bannerLoaded;
	static bool interstitialLoaded;
	static bool rewardedLoaded;
	static readonly Queue<string> pending = new Queue<string>();
	static GameObject messenger;

	public static void SetSdkKey(string sdkKey) {
		Debug.Log("AppLovin SetSdkKey: " + sdkKey);
	}

	public static void InitializeSdk() {
		Debug.Log("AppLovin InitializeSdk");
	}

	public static void SetUnityAdListener(string gameObjectName) {
		Debug.Log("AppLovin SetUnityAdListener: " + gameObjectName);
		listenerName = gameObjectName;
	}

	public static void SetAdWidth(int width) {
		Debug.Log("AppLovin SetAdWidth: " + width);
	}

	public static void SetAdPosition(float x, float y) {
		Debug.Log("AppLovin SetAdPosition: " + x + ", " + y);
	}

	public static void ShowAd(float x, float y) {
		Debug.Log("AppLovin ShowAd: " + x + ", " + y);
		if (!bannerLoaded) {
			bannerLoaded = true;
			Send("LOADEDBANNER");
		}
		Send("DISPLAYEDBANNER");
	}

	public static void HideAd() {
		Debug.Log("AppLovin HideAd");
	}

	public static void PreloadInterstitial() {
		Debug.Log("AppLovin PreloadInterstitial");
		interstitialLoaded = true;
		Send("LOADEDINTER");
	}

	public static void ShowInterstitial() {
		Debug.Log("AppLovin ShowInterstitial");
		if (!interstitialLoaded) {
			Debug.Log("AppLovin: no interstitial loaded");
			return;
		}
		interstitialLoaded = false;
		Send("DISPLAYEDINTER");
		Send("HIDDENINTER");
	}

	public static void LoadRewardedInterstitial() {
		Debug.Log("AppLovin LoadRewardedInterstitial");
		rewardedLoaded = true;
		Send("LOADEDREWARDED");
	}

	public static void ShowRewardedInterstitial() {
		Debug.Log("AppLovin ShowRewardedInterstitial");
		if (!rewardedLoaded) {
			Debug.Log("AppLovin: no rewarded ad loaded");
			return;
		}
		rewardedLoaded = false;
		Send("VIDEOBEGAN");
		Send("VIDEOSTOPPED");
		Send("REWARDAPPROVED");
	}

	static void Send(string adEvent) {
		pending.Enqueue(adEvent);
		if (messenger == null) {
			messenger = new GameObject("AppLovinMessenger");
			Object.DontDestroyOnLoad(messenger);
			messenger.AddComponent<Messenger>();
		}
	}

	// Hands the queued events to the listener object once a frame, as the native plugin's
	// messages reach Unity.
	class Messenger : MonoBehaviour {
		void Update() {
			while (pending.Count > 0) {
				string adEvent = pending.Dequeue();
				GameObject listener = listenerName == null ? null : GameObject.Find(listenerName);
				if (listener == null) {
					Debug.Log("AppLovin: no listener object for " + adEvent);
					continue;
				}
				listener.SendMessage("onAppLovinEventReceived", adEvent);
			}
		}
	}
}
