/*
 * Shows AdMob banners through the Google Mobile Ads plugin. Given banner_id, Setup creates a
 * persistent object and two banner views on the same id, one at the top and one at the top right.
 * Both views are loaded and hidden at once, and ShowBanner picks which one is visible. The two
 * views share one set of static handlers, so _isReadyBanner tracks the latest load or failure from
 * either view, and closing a banner makes both views load again.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class TGGoogleAds : MonoBehaviour {

	public static bool initialized;
	public static string banner_id;
    private static bool _isReadyBanner;
    private static BannerView bannerView;
    private static BannerView bannerViewRight;

    private static GameObject TGGoogleAdsListener;

    public static void Setup()
    {
        if (!initialized)
        {
            // Without banner_id nothing is created and initialized stays false, so Setup can be
            // called again once the id is set.
            if(banner_id != null)
            {
                initialized = true;
                Debug.Log("TGMediation TGGoogleAds = SETUP");

                TGGoogleAdsListener = new GameObject("TGGoogleAdsListener");
                DontDestroyOnLoad(TGGoogleAdsListener);
                TGGoogleAdsListener.AddComponent<TGGoogleAds>();
                SetupBanner();
            }
        }
        

    }

    public static void SetupBanner()
    {
        bannerView = new BannerView(banner_id, AdSize.Banner, AdPosition.Top);
        // On the first setup bannerViewRight is still null here, so only the top view loads; the
        // second reloadBanner below loads both, which gives the top view two load requests during
        // setup.
        reloadBanner();
        // Hidden right after the load request so that nothing appears until ShowBanner is called.
        bannerView.Hide();
        bannerView.AdLoaded += BannerLoaded;
        bannerView.AdFailedToLoad += BannerFailedToLoad;
        bannerView.AdOpened += BannerOpened;
        bannerView.AdClosing += BannerClosing;
        bannerView.AdClosed += BannerClosed;
        bannerView.AdLeftApplication += BannerLeftApplication;

        bannerViewRight = new BannerView(banner_id, AdSize.Banner, AdPosition.TopRight);
        reloadBanner();
        bannerViewRight.Hide();
		bannerViewRight.AdLoaded += BannerLoaded;
        bannerViewRight.AdFailedToLoad += BannerFailedToLoad;
        bannerViewRight.AdOpened += BannerOpened;
        bannerViewRight.AdClosing += BannerClosing;
        bannerViewRight.AdClosed += BannerClosed;
        bannerViewRight.AdLeftApplication += BannerLeftApplication;
    }

    void invokeReloadBanner()
    {
        reloadBanner();
    }

    static void reloadBanner()
    {
        if(bannerView != null)
        {
            bannerView.LoadAd(CreateAdRequest());
        }
        if (bannerViewRight != null)
        {
            bannerViewRight.LoadAd(CreateAdRequest());
        }
    }

    public static bool isReadyBanner()
    {
        return _isReadyBanner;
    }

    public static void ShowBanner(bool right)
    {
        // Each branch hides the other view first, so at most one banner is visible; for example,
        // ShowBanner(true) hides the top view and shows the top-right one.
        if (right)
        {
            if (bannerView != null)
            {
                bannerView.Hide();
            }
            if (bannerViewRight != null)
            {
                bannerViewRight.Show();
            }
        }
        
        else
        {
            if (bannerViewRight != null)
            {
                bannerViewRight.Hide();
            }
            if (bannerView != null)
            {
                bannerView.Show();
            }
        }
    }

    public static void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
        if (bannerViewRight != null)
        {
            bannerViewRight.Hide();
        }
    }


    public static AdRequest CreateAdRequest()
    {
        // A new request is built for every LoadAd call, each with the same fixed list of test
        // device ids.
        return new AdRequest.Builder().AddTestDevice("SIMULATOR").
            AddTestDevice("8bbb7571e87f1872da9b7e9b548a6631").
                AddTestDevice("F03C9F951ADEDF8847829A9D0F21E6A8").
                    AddTestDevice("9F7CEA7B98540737DCC4A020AEC8C316").
                        AddTestDevice("3f7d0f15c2b9435d5a292355673b22db").Build();
    }

    #region BannerCallbacks

    public static void BannerLoaded(object sender, System.EventArgs args)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation BannerLoaded event received.");
        }
        // Either view loading sets the flag, so true does not say which of the two is ready.
        _isReadyBanner = true;
    }

    public static void BannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        _isReadyBanner = false;
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation AdMob BannerFailedToLoad event received with message: " + args.Message);
        }
    }

    public static void BannerOpened(object sender, System.EventArgs args)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation AdMob BannerOpened event received");
        }
    }

    public static void BannerClosing(object sender, System.EventArgs args)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation AdMob BannerClosing event received");
        }
    }

    public static void BannerClosed(object sender, System.EventArgs args)
    {
        print("TGMediation AdMob BannerClosed event received");
        // Closing either banner reloads both views.
        reloadBanner();
    }

    public static void BannerLeftApplication(object sender, System.EventArgs args)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("TGMediation AdMob BannerLeftApplication event received");
        }
    }
    #endregion
}
