/*
 * Wraps AdColony with static state for the mediation layer. Once both zone ids are set, Setup
 * creates a persistent listener object carrying this component and configures AdColony. The
 * listener's Awake hooks the SDK callbacks, which track per-zone readiness and forward video
 * start, finish and reward results to TGMediation. The show methods clear the matching flag, pause
 * the game and play the ad.
 */
using UnityEngine;

public class TGAdColony : MonoBehaviour {
	
	public static bool initialized = false;
	
	private static bool _isReadyInterstitial = false;
	private static bool _isReadyRewarded = false;
	
	public static string app_id;
	public static string rewarded_id;
	public static string interstitial_id;
	
	public static void Setup() {
		
		if(!initialized && rewarded_id != null && interstitial_id != null) {
			initialized = true;
		
		
			if(Debug.isDebugBuild)
				Debug.Log("TGMediation TGAdColony = Setup");
		
			GameObject listener = new GameObject("TGAdColonyListener");
			DontDestroyOnLoad(listener); 
			// AddComponent runs Awake at once, so the callbacks are hooked before Configure can
			// raise availability events.
			listener.AddComponent<TGAdColony>();
		
			AdColony.Configure("1.0", app_id, new string[] { rewarded_id, interstitial_id });
		}
	
	}

	public static bool isReadyInterstitial() {
		return initialized && _isReadyInterstitial;
	}
	
	public static bool isReadyRewarded() {
		return initialized && _isReadyRewarded;
	}
		
	public static void ShowRewarded() {
		
		// Clearing the flag first keeps isReadyRewarded false until AdColony reports the zone
		// available again.
		_isReadyRewarded = false;
		
		Debug.Log("TGMediation TGAdColony ShowRewarded: "+rewarded_id);
		
		TGMediation.PauseGame();
		
		AdColony.OfferV4VC(false, rewarded_id);
	}
	
	public static void ShowInterstitial() {
		
		_isReadyInterstitial = false;
		
		TGMediation.PauseGame();
		
		AdColony.ShowVideoAd(interstitial_id);
	}
	
	void Awake() {
	
		
		Debug.Log("TGMediation TGAdColony AWAKE");
	
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
	}
	
	void OnVideoStarted() {
		if(Debug.isDebugBuild)
			Debug.Log("TGMediation TGAdColony Ad playing.");

		TGMediation.PauseGame();
	}
	
	void OnVideoFinished(bool ad_shown) {
		if(Debug.isDebugBuild)
			Debug.Log("TGMediation TGAdColony Ad finished.");
		
		TGMediation.InterstitialFinished();
	}
	
	void OnV4VCResult(bool success, string name, int amount) {
		TGMediation.RewardedFinished(success);
	}
	
	void OnAdAvailabilityChange(bool available, string zone_id) {
		if(Debug.isDebugBuild)
			Debug.Log("TGMediation TGAdColony OnAdAvailabilityChange.");
		
		// The zone id is trimmed before comparison, so an id with surrounding whitespace still
		// matches; ids matching neither zone change no flag.
		zone_id = zone_id.Trim();
		
		if(zone_id == interstitial_id)
			_isReadyInterstitial = available;
		else if(zone_id == rewarded_id)
			_isReadyRewarded = available;
		
		Debug.Log("TGMediation TGAdColony OnAdAvailabilityChange: "+ (available == false ? "FALSE" : "TRUE") +" | zone id: "+zone_id+" | interstitial_id: "+interstitial_id+" | rewarded id: "+rewarded_id);
	}
}
