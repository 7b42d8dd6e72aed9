/*
 * Acts as a static hub for ads and analytics. Awake configures a Google Analytics tracker from the
 * publishing settings, logs purchases through it, starts the ad networks unless ad removal was
 * bought, and keeps the object across scene loads. Every show call is gated on the stored
 * remove-ads flag and on mediationReady, and interstitials are also limited to one per 10 seconds.
 * PauseGame stops time and audio and hides the banner, and the two Finished methods resume the
 * game and show the banner again.
 */
using System.Collections;
using UnityEngine;

public class TGMediation : MonoBehaviour
{
	/// <summary>
	/// The isReady loops cast each entry to TGNetworkConfig, so an entry of any other type throws
	/// InvalidCastException.
	/// </summary>
	public static ArrayList NetworkList = new ArrayList();
	
	public enum NetworkType
	{
	    EMPTY_NETWORK,
	    ADCOLONY_INTERSTITIAL,
	    ADCOLONY_REWARDED,
		ADMOB_BANNER,
		ADMOB_INTERSTITIAL,
		ADMOB_SMART,
		APPLOVIN_BANNER,
		APPLOVIN_INTERSTITIAL,
		APPLOVIN_REWARDED,
		CHARTBOOST_INTERSTITIAL,
		CHARTBOOST_REWARDED,
		HEYZAP_INTERSTITIAL,
		HEYZAP_REWARDED,
		HEYZAP_VIDEO,
		MOPUB_BANNER,
		MOPUB_INTERSTITIAL,
		UNITYADS_REWARDED,
		UNITYADS_VIDEO
	};
	
	public enum AdType
	{
		EMPTY_ADTYPE,
		GROUP_BANNER,
		GROUP_INTERSTITIAL,
		GROUP_REWARDED
	}
	
	public static event System.Action onRewardedFinish;
	/// <summary>
	/// Stays false unless StartNetworks ran, so when ads were removed before launch every Show call
	/// does nothing.
	/// </summary>
	public static bool mediationReady = false;
	
	private static GoogleAnalyticsV3 googleAnalytics;
	
	private static string REWARDED_COUNT = "REWARDED_COUNT";
	private static string REMOVE_ADS_PURCHASED = "REMOVE_ADS_PURCHASED";
	
	/// <summary>
	/// Starts at 0, so interstitials are refused during the first 10 seconds. Example: at Time.time
	/// 4, 4 − 0 &lt; 10 blocks it.
	/// </summary>
	private static float lastInterstitialTime = 0;
	private static string APP_BUNDLE = " ";
	private static string PLATFORM = "ANDROID";
	

	void Awake()
	{
		Unibiller.onPurchaseComplete += onPurchaseComplete;
		
		googleAnalytics = gameObject.AddComponent<GoogleAnalyticsV3>();
		APP_BUNDLE = PublishSettingsController.publishingPlatform.bundleID;
		
		string GACode = PublishSettingsController.publishingPlatform.googleAnalyticsTrackingCode;
		
		googleAnalytics.androidTrackingCode = GACode;
		googleAnalytics.IOSTrackingCode = GACode;
		googleAnalytics.otherTrackingCode = GACode;
		
		googleAnalytics.bundleVersion = PublishSettingsController.publishingPlatform.applicationVersion;
		googleAnalytics.bundleIdentifier = APP_BUNDLE;
		googleAnalytics.productName = PublishSettingsController.publishingPlatform.applicationName;
		googleAnalytics.StartSession();

		// Checked only at startup. A purchase made later leaves the networks running, but
		// ShouldShowAds still blocks each show.
		if(ShouldShowAds())
			StartNetworks();
		
		DontDestroyOnLoad(gameObject);
	}

	public static int GetRewardCount()
	{
		// Returns 0 when the key has never been written.
		return PlayerPrefs.GetInt(REWARDED_COUNT);
	}
	
	public static void AddRewardCount(int qtd)
	{
		// This is a read-add-write followed by a Save, so a negative qtd lowers the stored count.
		int newQtd = GetRewardCount() + qtd;
		PlayerPrefs.SetInt(REWARDED_COUNT, newQtd);
		PlayerPrefs.Save();
	}
	
	public static void PurchaseRemoveAds()
	{
		PlayerPrefs.SetInt(REMOVE_ADS_PURCHASED, 1);
		PlayerPrefs.Save();
		
		HideBanner();
	}
	
	public static bool ShouldShowAds()
	{
		// A missing key reads as 0, so ads are shown, and only a stored 1 turns them off.
		int purchased = (PlayerPrefs.GetInt(REMOVE_ADS_PURCHASED) == 1)?0:1;
		return (purchased != 0);
	}

	/// <summary>
	/// earnedRewarded decides whether the count grows and whether listeners are told.
	/// </summary>
	public static void RewardedFinished(bool earnedRewarded)
	{
        Debug.Log("TGMediation RewardedFinished");
        // The game resumes and the banner that PauseGame hid comes back even when no reward was
        // earned.
        ResumeGame();
        ShowBanner(true);
        if (earnedRewarded)
        {
            AddRewardCount(1);

            if (onRewardedFinish != null)
            {
                Debug.Log("TGMediation CALLING DELEGATE --> onRewardedFinished");
                onRewardedFinish();

                // Analytics run only when a listener is subscribed, but the count is added either
                // way.
                GAsendFuelEvent();
            }
        }
	}
	
	void StartNetworks()
	{
		Debug.Log("TGMediation StartNetworks");
		
		// The IDs are assigned before the Setup calls that follow.
		TGHeyZap.app_id = "YOUR_HEYZAP_APP_ID"; 
		TGGoogleAds.banner_id = "YOUR_ADMOB_BANNER_ID";
		
		TGHeyZap.Setup();
		TGGoogleAds.Setup();
		
		mediationReady = true;
	}


	public static void InterstitialFinished()
	{
		Debug.Log("TGMediation InterstitialFinished");
		ResumeGame();
		ShowBanner(true);
	}
	
	public static void HideBanner()
	{
		if(TGGoogleAds.initialized)
			TGGoogleAds.HideBanner();
	}

    public static void ShowBanner(bool right)
    {
		if(!ShouldShowAds())
			return;
		
		// The banner is hidden first so that repeated calls do not stack banners. The analytics
		// event is sent only when the show is attempted.
		HideBanner();
		
		if(mediationReady)
		{
			TGGoogleAds.ShowBanner(right);
			GAsendAdsInformation("ShowBanner", "Admob");
		}
	}
	
	public static void ShowRewarded()
	{
		if(!ShouldShowAds())
			return;
		
		if (mediationReady)
		{
			TGHeyZap.ShowRewarded();
			GAsendAdsInformation("ShowRewarded", "HeyZap");
		}
	}
	
	public static void ShowInterstitial()
	{
		if(!ShouldShowAds())
			return;
		
		if(Time.time - lastInterstitialTime < 10f)
			return;
		
		if (mediationReady)
        {
			// Random.Range with ints excludes the upper bound, so 0, 1 or 2 is drawn: a video one
			// time in three and an interstitial otherwise.
			int randomShow = Random.Range(0,3);
			if(randomShow == 0)
			{
				TGHeyZap.ShowVideo();
				GAsendAdsInformation("ShowInterstitial", "HeyZap Video");
			}
			else
			{
				TGHeyZap.ShowInterstitial();
				GAsendAdsInformation("ShowInterstitial", "HeyZap Interstitial");
			}

			// The timestamp updates only when a show was attempted.
			lastInterstitialTime = Time.time;
		}
	}
	
	/// <summary>
	/// Ready means a config entry of that group exists, with no check of the remove-ads flag or of
	/// loaded ads.
	/// </summary>
	public static bool isReadyBanner()
    {
		foreach (TGNetworkConfig item in NetworkList)
		{
			if(item.adType == AdType.GROUP_BANNER)
				return true;
		}
		
		return false;
	}
	
	public static bool isReadyRewarded()
    {
		foreach (TGNetworkConfig item in NetworkList)
		{
			if(item.adType == AdType.GROUP_REWARDED)
				return true;
		}
		
		return false;
	}
	
	public static bool isReadyInterstitial()
    {
		// Uses the same 10-second gate as ShowInterstitial, so the readiness check agrees with
		// whether a show would go through.
		if(Time.time - lastInterstitialTime < 10f)
			return false;
		
		foreach (TGNetworkConfig item in NetworkList)
		{
			if(item.adType == AdType.GROUP_INTERSTITIAL)
				return true;
		}
		
		return false;
	}
	
	void onPurchaseComplete(PurchasableItem item)
    {
        // The Unity object's bool conversion skips logging until Awake has created the tracker.
        if (googleAnalytics)
        {
            googleAnalytics.LogItem(new ItemHitBuilder().SetTransactionID("In-App - " + PublishSettingsController.publishingPlatform.applicationName + " - (" + PLATFORM + ")").SetName(item.name).SetPrice((float)item.priceInLocalCurrency).SetQuantity(1).SetCurrencyCode(item.isoCurrencySymbol));
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("In-App Sold - " + PublishSettingsController.publishingPlatform.applicationName + " - (" + PLATFORM + ")").SetEventAction(item.name));
        }
	}

	public static void GAsendFuelEvent()
	{
        if (googleAnalytics)
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Refuel - " + PublishSettingsController.publishingPlatform.applicationName + " - (" + PLATFORM + ")").SetEventAction("Rewarded finished"));
	}
	
	public static void GAsendAdsInformation(string typeAds, string nameAds)
	{
        if (googleAnalytics)
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory(Application.loadedLevelName + " - " + PublishSettingsController.publishingPlatform.applicationName + " - (" + PLATFORM + ")").SetEventAction(typeAds).SetEventLabel(nameAds));
	}
	
	public static void PauseGame()
	{
		// With timeScale at 0, Time.time stops advancing, so the interstitial gap does not run
		// down while the game is paused.
		Time.timeScale = 0f;
		AudioListener.pause = true;
		HideBanner();
	}
	
	public static void ResumeGame()
	{
		// Always resumes at a time scale of 1, whatever the scale was before the pause.
		Time.timeScale = 1f;
		AudioListener.pause = false;
	}
}
