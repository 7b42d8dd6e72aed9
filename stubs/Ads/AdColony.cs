// Stand-in for the AdColony 2.x SDK (an ad service that is not rebuilt): the AdColony component
// with its static callbacks, and ADCVideoZoneType. Every call is accepted and logged. Configure
// makes an ad available in each zone and reports OnAdAvailabilityChange(true, zone); showing an
// available zone reports OnVideoStarted and OnVideoFinished(true), for a V4VC offer then
// OnV4VCResult(true, name, amount), and finally the zone's next ad available again. Showing a zone
// with no ad reports OnVideoFinished(false) and returns false. Callbacks are made at once.

using System.Collections.Generic;
using UnityEngine;

public enum ADCVideoZoneType { Interstitial, V4VC }

public class AdColony : MonoBehaviour {
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool ad_shown);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);
	public delegate void AdAvailabilityChangeDelegate(bool available, string zone_id);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static V4VCResultDelegate OnV4VCResult;
	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	const string RewardName = "Reward";
	const int RewardAmount = 1;

	static readonly HashSet<string> availableZones = new HashSet<string>();

	public static void Configure(string version, string appId, params string[] zoneIds) {
		Debug.Log("AdColony Configure: version " + version + " app " + appId + " zones " + string.Join(", ", zoneIds));
		foreach (string zone in zoneIds) MakeAvailable(zone);
	}

	public static bool ShowVideoAd(string zoneId) {
		Debug.Log("AdColony ShowVideoAd: " + zoneId);
		return Play(zoneId, false);
	}

	public static bool OfferV4VC(bool popup, string zoneId) {
		Debug.Log("AdColony OfferV4VC: " + zoneId + " popup " + popup);
		return Play(zoneId, true);
	}

	static bool Play(string zoneId, bool rewarded) {
		if (!availableZones.Remove(zoneId)) {
			if (OnVideoFinished != null) OnVideoFinished(false);
			return false;
		}
		if (OnVideoStarted != null) OnVideoStarted();
		if (OnVideoFinished != null) OnVideoFinished(true);
		if (rewarded && OnV4VCResult != null) OnV4VCResult(true, RewardName, RewardAmount);
		MakeAvailable(zoneId);
		return true;
	}

	static void MakeAvailable(string zoneId) {
		availableZones.Add(zoneId);
		if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(true, zoneId);
	}
}
