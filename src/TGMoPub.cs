/*
 * Wraps the MoPub plugin for one top banner and for interstitials, with a persistent listener
 * component relaying MoPubManager events into ready flags. Setup needs both ids, but the banner is
 * created only by SetupBanner and the first interstitial is requested only by SetupInterstitial.
 * Load failures retry after 60 seconds. A recreated banner takes back the visibility last asked
 * for through ShowBanner or HideBanner.
 */
using UnityEngine;

public class TGMoPub : MonoBehaviour
{

    public static bool initialized;
    private static bool _isReadyInterstitial;
    private static bool _isReadyBanner;
    public static string interstitial_id;
    public static string banner_id;

    /// <summary>
    /// Remembers the visibility last requested, so a banner that loads later, including one from
    /// ReCreateBanner, is shown or hidden to match.
    /// </summary>
    private static bool _shouldShowBanner;
    static bool bannerInitialized;

    public static void Setup()
    {
        if (!initialized)
        {
            if(banner_id != null && interstitial_id != null)
            {
                Debug.Log("TGMediation TGMoPub = SETUP");
                initialized = true;
                GameObject MoPubGameObject = new GameObject("TGMoPubListener");
                DontDestroyOnLoad(MoPubGameObject);
                MoPubGameObject.AddComponent<TGMoPub>();
                MoPub.enableLocationSupport(false);
                
            }
            
        }
    }

    public static void SetupBanner()
    {
        // Until this runs, ShowBanner and HideBanner do nothing at all, not even record the wanted
        // visibility.
        bannerInitialized = true;
        MoPub.createBanner(banner_id, MoPubAdPosition.TopCenter);
    }

    public static void SetupInterstitial()
    {
        MoPub.requestInterstitialAd(interstitial_id, string.Empty);
    }

    public static bool isReadyInterstitial()
    {
        return _isReadyInterstitial;
    }

	public static bool isReadyBanner()
    {
        return _isReadyBanner;
    }

    public static void ShowInterstitial()
    {
        // The game is paused before the show call, the end of the ad is reported through
        // onInterstitialDismissedEvent, and the next interstitial is requested right away.
        TGMediation.PauseGame();
        _isReadyInterstitial = false;
        MoPub.showInterstitialAd(interstitial_id);
        MoPub.requestInterstitialAd(interstitial_id, string.Empty);
    }

    public static void ShowBanner()
    {
        if (bannerInitialized)
        {
            _shouldShowBanner = true;
            MoPub.showBanner(true);
        }
    }

    public static void HideBanner()
    {
        if (bannerInitialized)
        {
            _shouldShowBanner = false;
            MoPub.showBanner(false);
        }
    }

    #region Create/Destroy

    void OnEnable()
    {
        MoPubManager.onAdLoadedEvent += onAdLoadedEvent;
        MoPubManager.onAdFailedEvent += onAdFailedEvent;
        MoPubManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MoPubManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
        MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
    }

    void OnDisable()
    {
        MoPubManager.onAdLoadedEvent -= onAdLoadedEvent;
        MoPubManager.onAdFailedEvent -= onAdFailedEvent;
        MoPubManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        MoPubManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
        MoPubManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
    }
    #endregion

    #region BaseAdEvents

    void onAdLoadedEvent(float height)
    {
        MoPub.showBanner(_shouldShowBanner);
		_isReadyBanner = true;
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGMopub onAdLoadedEvent. height: " + height);
        }
    }

    void ReCreateBanner()
    {
        // The old banner is destroyed before a new one is created, with the same id and position
        // SetupBanner uses.
        MoPub.destroyBanner();
        MoPub.createBanner(banner_id, MoPubAdPosition.TopCenter);
    }

    void ReCreateInterstitial()
    {
        MoPub.requestInterstitialAd(interstitial_id, string.Empty);
    }

    void onAdFailedEvent()
    {
        _isReadyBanner = false;
        // Cancelling first keeps a single pending retry: failures at 0 and 30 seconds lead to one
        // ReCreateBanner at 90 seconds, not two.
        CancelInvoke("ReCreateBanner");
        Invoke("ReCreateBanner", 60f);

        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGMopub onAdFailedEvent");
        }
    }



    void onInterstitialLoadedEvent()
    {
        _isReadyInterstitial = true;
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGMopub onInterstitialLoadedEvent");
        }
    }

    void onInterstitialFailedEvent()
    {
        _isReadyInterstitial = false;

        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGMopub onInterstitialFailedEvent");
        }

        // Same single-retry rule as for the banner, restarting the 60-second wait on each failure.
        CancelInvoke("ReCreateInterstitial");
        Invoke("ReCreateInterstitial", 60f);
    }

    void onInterstitialDismissedEvent()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation TGMopub onInterstitialDismissedEvent");
        }

        TGMediation.InterstitialFinished();
    }
    #endregion
}
