/*
 * Wraps the AppLovin plugin behind static calls for banners, interstitials and rewarded ads. Setup
 * must run first, with app_id already set: it starts the SDK and creates a persistent listener
 * object whose onAppLovinEventReceived turns the SDK's event strings into ready flags and
 * TGMediation callbacks. The isReady methods only report those flags. The Show methods clear a
 * flag and request the next ad at once. A LOADFAILED event retries, a minute later, whichever of
 * interstitial and rewarded is still not ready.
 */
using UnityEngine;

public class TGAppLovin : MonoBehaviour
{
    public static bool initialized;
    private static bool _isReadyInterstitial;
    private static bool _isReadyBanner;
    private static bool _isReadyRewarded;
    public static string app_id;
    /// <summary>
    /// Stays true until the first DISPLAYED event, which hides the banner that SetupBanner put on
    /// screen; after that ShowBanner has to be called to show it.
    /// </summary>
    static bool _firstBanner = true;

    /// <summary>
    /// Set only by SetupBanner; until then ShowBanner and HideBanner do nothing.
    /// </summary>
    static bool bannerInitialized;

    public static void Setup()
    {
        if (!initialized)
        {
            // initialized is set only inside this check, so a call made before app_id is assigned
            // does nothing and Setup can simply be called again later.
            if (app_id != null)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("TGMediation AppLovinAds = SETUP");
                }
                initialized = true;
                var listener = new GameObject("TGAppLovinListener");
                // The listener has to survive scene loads, because the SDK is told below to send
                // its events to this object by name.
                DontDestroyOnLoad(listener);
                listener.AddComponent<TGAppLovin>();
                AppLovin.SetSdkKey(app_id);
                AppLovin.InitializeSdk();
                AppLovin.SetUnityAdListener(listener.name);
            }
        }
    }

    public static void SetupBanner()
    {
        AppLovin.SetAdWidth(320);
		
        // ShowBanner repeats this same width and position, so the two places must be changed
        // together.
        AppLovin.SetAdPosition(-10000, -40000);
        AppLovin.ShowAd(-10000, -40000);
        bannerInitialized = true;
    }

    public static void SetupInterstitial()
    {
        AppLovin.PreloadInterstitial();
    }

    public static void SetupRewarded()
    {
        AppLovin.LoadRewardedInterstitial();
    }

    public static bool isReadyInterstitial()
    {
        return _isReadyInterstitial;
    }

    public static bool isReadyBanner()
    {
        return _isReadyBanner;
    }

	public static bool isReadyRewarded()
    {
        return _isReadyRewarded;
    }

    public static void ShowInterstitial()
    {
        // The flag is cleared before the show and comes back only with the next LOADEDINTER event,
        // so isReadyInterstitial stays false in between even though a preload is requested right
        // away.
        _isReadyInterstitial = false;
        AppLovin.ShowInterstitial();
        AppLovin.PreloadInterstitial();
    }

    public static void ShowBanner()
    {
        if (bannerInitialized)
        {   
            // Hiding first and then setting width and position again repeats SetupBanner's steps,
            // so a reshown banner gets the same layout.
            HideBanner();
            AppLovin.SetAdWidth(320);
            AppLovin.SetAdPosition(-10000, -40000);
            AppLovin.ShowAd(-10000, -40000);
        }
    }

    public static void HideBanner()
    {
        if (bannerInitialized)
        {
            AppLovin.HideAd();
        }
    }

    public static void ShowRewarded()
    {
        _isReadyRewarded = false;
        AppLovin.ShowRewardedInterstitial();
        AppLovin.LoadRewardedInterstitial();
    }

    /// <summary>
    /// Events are matched by substring in this order; the DISPLAYED branch leaves DISPLAYEDINTER to
    /// its own branch below it.
    /// </summary>
    void onAppLovinEventReceived(string currentEvent)
    {
        if (currentEvent.Contains("LOADEDBANNER"))
        {
            _isReadyBanner = true;
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN LOADEDBANNER");
            }
        }

        else if (currentEvent.Contains("LOADEDINTER"))
        {
            _isReadyInterstitial = true;
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN LOADEDINTER");
            }
        }

        else if (currentEvent.Contains("DISPLAYED") && !currentEvent.Contains("DISPLAYEDINTER"))
        {
            // Any event text containing DISPLAYED, other than DISPLAYEDINTER, lands here and marks
            // the banner ready, but only the first one hides it: SetupBanner, then DISPLAYED hides
            // the banner; ShowBanner, then DISPLAYED leaves it shown.
            if (_firstBanner) {
                _firstBanner = false;
                HideBanner();
            }

            _isReadyBanner = true;
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN AD DISPLAYED");
            }
        }

        else if (currentEvent.Contains("DISPLAYEDINTER"))
        {
            // DISPLAYEDINTER, HIDDENINTER and VIDEOSTOPPED all report to the same
            // TGMediation.InterstitialFinished call.
            TGMediation.InterstitialFinished();
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN DISPLAYEDINTER");
            }
        }

        else if (currentEvent.Contains("HIDDENINTER"))
        {
            TGMediation.InterstitialFinished();

            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN HIDDENINTER");
            }
        }

        else if (currentEvent.Contains("VIDEOBEGAN"))
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN VIDEOBEGAN");
            }
        }

        else if (currentEvent.Contains("VIDEOSTOPPED"))
        {
            TGMediation.InterstitialFinished();
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN VIDEOSTOPPED");
            }
        }

        else if (currentEvent.Contains("LOADEDREWARDED"))
        {
            _isReadyRewarded = true;
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN LOADEDREWARDED");
            }
        }

        else if (currentEvent.Contains("REWARDOVERQUOTA") || currentEvent.Contains("REWARDREJECTED") || currentEvent.Contains("REWARDTIMEOUT"))
        {
            // Any of the three failure strings clears the rewarded flag and reports an unrewarded
            // finish; no new rewarded load is requested here.
            _isReadyRewarded = false;
            TGMediation.RewardedFinished(false);
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN REWARDED FAIL");
            }
        }

        else if (currentEvent.Contains("REWARDAPPROVED"))
        {
            TGMediation.RewardedFinished(true);
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN REWARDAPPROVED");
            }
        }

        else if (currentEvent.Contains("LOADFAILED"))
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("TGMediation APPLOVIN LOADFAILED");
            }

            // Invoke finds ReloadAll by name, so renaming it breaks the retry without a compile
            // error; each LOADFAILED adds its own pending call, and ReloadAll skips any type that
            // is already ready.
            Invoke("ReloadAll", 60);
        }
    }

    void ReloadAll() {
        if (!_isReadyInterstitial) {
            AppLovin.PreloadInterstitial();
        }

		if (!_isReadyRewarded) {
            AppLovin.LoadRewardedInterstitial();
        }
    }
}
