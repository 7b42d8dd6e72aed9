/*
 * Drives the Chartboost SDK for interstitials and rewarded videos through static calls, while a
 * component on a persistent object listens to the SDK's static events. Setup needs both ids and
 * must run before anything else. It turns automatic caching off, so each ad is cached only through
 * RequestInterstitial or RequestRewarded: after every show, and 60 seconds after a load failure.
 * Cache events set the ready flags, display events pause the game through TGMediation, and close,
 * dismiss or completion events report back to it.
 */
using UnityEngine;
using ChartboostSDK;

public class TGChartboost : MonoBehaviour
{

    public static bool initialized;
    private static bool _isReadyInterstitial;
    private static bool _isReadyRewarded;
    public static string secret_id;
    public static string app_id;

    public static void Setup()
    {
        if (!initialized)
        {
            // initialized is set only when both ids exist, so calling Setup too early leaves it
            // free to be retried.
            if (secret_id != null && app_id != null)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("TGMediation TGChartBoost = SETUP");
                }
                initialized = true;
                GameObject chartboostObject = new GameObject("Chartboost");
                DontDestroyOnLoad(chartboostObject);
                // The ids go into a settings instance created at run time and are written before
                // the Chartboost component is added to the object.
                CBSettings assetSettings = ScriptableObject.CreateInstance<CBSettings>();
                assetSettings.SetAndroidAppId(app_id);
                assetSettings.SetAndroidAppSecret(secret_id);
                chartboostObject.AddComponent<Chartboost>();
                // This component's OnEnable runs as it is added, so the event handlers are
                // attached before any cache request can be made.
                chartboostObject.AddComponent<TGChartboost>();
                Chartboost.setAutoCacheAds(false);
            }
        }
    }

    public static void SetupInterstitial()
    {
        RequestInterstitial();
    }

    public static void SetupRewarded()
    {
        RequestRewarded();
    }

    public static bool isReadyInterstitial()
    {
        return _isReadyInterstitial;
    }

	public static bool isReadyRewarded()
    {
        return _isReadyRewarded;
    }

    /// <summary>
    /// These are static SDK events; OnDisable removes exactly the same eleven handlers, so the two
    /// lists must be kept in step.
    /// </summary>
    void OnEnable()
    {
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
    }

    void OnDisable()
    {
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial -= didDismissInterstitial;
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
    }

    public static void ShowRewarded()
    {
        // The flag is cleared after the show call and is set again only by didCacheRewardedVideo,
        // for the request made next.
        Chartboost.showRewardedVideo(CBLocation.Default);
        _isReadyRewarded = false;
        RequestRewarded();
    }

    public static void RequestRewarded()
    {
		Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    public static void ShowInterstitial()
    {
        Chartboost.showInterstitial(CBLocation.Default);
        _isReadyInterstitial = false;
        RequestInterstitial();
    }

    public static void RequestInterstitial()
    {
		Chartboost.cacheInterstitial(CBLocation.Default);
    }

    #region Interstitial

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        _isReadyInterstitial = false;
        // Invoke looks reloadInterstitial up by name after 60 seconds; this log line, unlike most
        // here, is written in release builds too.
        Invoke("reloadInterstitial", 60f);
        Debug.Log(string.Format("TGMediation TGChartboost didFailToLoadInterstitial: {0} at location {1}", error, location));
    }

    void didDismissInterstitial(CBLocation location)
    {
        TGMediation.InterstitialFinished();
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGChartboost didDismissInterstitial: " + location);
        }
    }

    void didCloseInterstitial(CBLocation location)
    {
        TGMediation.InterstitialFinished();
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGChartboost didCloseInterstitial: " + location);
        }
    }

    void didCacheInterstitial(CBLocation location)
    {
        _isReadyInterstitial = true;
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGChartboost didCacheInterstitial: " + location);
        }
    }

    /// <summary>
    /// Nothing in this class resumes the game; it only pauses here and reports finishes to
    /// TGMediation.
    /// </summary>
    void didDisplayInterstitial(CBLocation location)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGChartboost didDisplayInterstitial: " + location);
        }
        TGMediation.PauseGame();
    }
    #endregion

    #region Rewarded
    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        _isReadyRewarded = false;
        Invoke("reloadRewarded", 60f);
        Debug.Log(string.Format("TGMediation TGChartboost didFailToLoadRewardedVideo: {0} at location {1}", error, location));
    }

    /// <summary>
    /// Dismiss and close both report the rewarded video as unrewarded; only
    /// didCompleteRewardedVideo reports true, and the reward amount it receives is only logged.
    /// </summary>
    void didDismissRewardedVideo(CBLocation location)
    {
        TGMediation.RewardedFinished(false);
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGChartboost didDismissRewardedVideo: " + location);
        }
    }

    void didCloseRewardedVideo(CBLocation location)
    {
        TGMediation.RewardedFinished(false);
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGChartboost didCloseRewardedVideo: " + location);
        }
    }

    void didCacheRewardedVideo(CBLocation location)
    {
        _isReadyRewarded = true;
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGChartboost didCacheRewardedVideo: " + location);
        }
    }

    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        TGMediation.RewardedFinished(true);
        Debug.Log(string.Format("TGMediation TGChartboost didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
    }

    void didDisplayRewardedVideo(CBLocation location)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGChartboost didDisplayRewardedVideo: " + location);
        }
        TGMediation.PauseGame();
    }
    #endregion

    /// <summary>
    /// These are the targets of the delayed Invoke calls above, which match them by these exact
    /// names.
    /// </summary>
    void reloadInterstitial()
    {
        RequestInterstitial();
    }

    void reloadRewarded()
    {
        RequestRewarded();
    }
}
