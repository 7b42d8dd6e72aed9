/*
 * Connects the HeyZap SDK's video, interstitial and incentivized ads to the game through static
 * calls and three display listeners. Setup starts the SDK with its automatic first fetch turned
 * off, adds a persistent listener component whose Awake registers the listeners, and then fetches
 * one ad of each kind under the tag default. Each listener receives string states from the SDK:
 * available sets a ready flag, while show clears it, fetches the next ad and pauses the game. The
 * closing states report to TGMediation. The Show methods only ask the SDK to show; every flag
 * change happens in the listeners.
 */
using UnityEngine;

public class TGHeyZap : MonoBehaviour
{
    public static bool initialized;
    private static bool _isReadyInterstitial;
    private static bool _isReadyRewarded;
    private static bool _isReadyVideo;
    // Set from "show" until "hide" or "failed": the ad is on screen.
    private static bool _isShowingInterstitial;
    private static bool _isShowingVideo;
    public static string app_id;

    static HZVideoAd.AdDisplayListener Video;
    static HZInterstitialAd.AdDisplayListener Interstitial;
    static HZIncentivizedAd.AdDisplayListener Rewarded;

    public static void Setup()
    {
        // Only initialized guards this block, so app_id is passed to start as it stands.
        if (!initialized)
        {
            Debug.Log("TGMediation TGHeyZap = SETUP");
            initialized = true;
            HeyzapAds.start(app_id, HeyzapAds.DISABLE_FIRST_AUTOMATIC_FETCH);
            GameObject HZListenerObject = new GameObject("TGHeyZapListener");
            DontDestroyOnLoad(HZListenerObject);
            // Awake runs while the component is added, so the listeners are registered before the
            // fetches below can report back.
            HZListenerObject.AddComponent<TGHeyZap>();
            SetupVideo();
            SetupInterstitial();
            SetupRewarded();
        }
    }

    public static void SetupVideo()
    {
        HZVideoAd.fetch("default");
    }

    public static void SetupInterstitial()
    {
        HZInterstitialAd.fetch("default");
    }

    public static void SetupRewarded()
    {
        HZIncentivizedAd.fetch("default");
    }

    void Awake()
    {
        SetInterstitialListeners();
        SetRewardedListeners();
        SetVideoListeners();
    }

    public void SetVideoListeners()
    {
        // The delegate is built once and kept in a static field, so a second listener component
        // reuses it and only registers it again.
        if (Video == null)
        {
            Video = delegate (string adState, string adTag)
            {
                Debug.Log("TGMediation TGHeyZap Video Listener | adState: " + adState + " | adTag: " + adTag);
                // The checks are separate ifs rather than else-ifs, but each compares the whole
                // state string, so one call matches at most one branch.
                if (adState.Equals("show"))
                {
                    _isReadyVideo = false;
                    _isShowingVideo = true;
                    // The next video is fetched as soon as one shows, so isReadyVideo can turn
                    // true again while this one is still on screen.
                    HZVideoAd.fetch("default");
                    TGMediation.PauseGame();
                }
                if (adState.Equals("hide"))
                {
                    _isShowingVideo = false;
                    TGMediation.InterstitialFinished();
                }
                // Both click and hide call InterstitialFinished.
                if (adState.Equals("click"))
                {
                    TGMediation.InterstitialFinished();
                }
                if (adState.Equals("failed"))
                {
                    _isReadyVideo = false;
                    _isShowingVideo = false;
                    TGMediation.InterstitialFinished();
                }
                if (adState.Equals("available"))
                {
                    _isReadyVideo = true;
                }
                if (adState.Equals("fetched_failed"))
                {
                    _isReadyVideo = false;
                    // A failed fetch resumes the game, unless the video that asked for it is still
                    // on screen: its hide resumes the game then.
                    if (!_isShowingVideo)
                        TGMediation.ResumeGame();
                }

                if (adState.Equals("audio_starting"))
                {
                    // AudioListener.pause is global, so all game audio stops while the ad plays
                    // sound and starts again on audio_finished.
                    AudioListener.pause = true;
                }
                if (adState.Equals("audio_finished"))
                {
                    AudioListener.pause = false;
                }
            };
        }
        HZVideoAd.setDisplayListener(Video);
    }

    public void SetInterstitialListeners()
    {
        if (Interstitial == null)
        {
            Interstitial = delegate (string adState, string adTag)
            {
                Debug.Log("TGMediation TGHeyZap Interstitial Listener | adState: " + adState + " | adTag: " + adTag);
                if (adState.Equals("show"))
                {
                    _isReadyInterstitial = false;
                    _isShowingInterstitial = true;
                    HZInterstitialAd.fetch("default");
                    TGMediation.PauseGame();
                }
                if (adState.Equals("hide"))
                {
                    _isShowingInterstitial = false;
                    TGMediation.InterstitialFinished();
                }
                if (adState.Equals("click"))
                {
                    TGMediation.InterstitialFinished();
                }
                if (adState.Equals("failed"))
                {
                    _isReadyInterstitial = false;
                    _isShowingInterstitial = false;
                    TGMediation.InterstitialFinished();
                }
                if (adState.Equals("available"))
                {
                    _isReadyInterstitial = true;
                }
                if (adState.Equals("fetched_failed"))
                {
                    _isReadyInterstitial = false;
                    if (!_isShowingInterstitial)
                        TGMediation.ResumeGame();
                }

                if (adState.Equals("audio_starting"))
                {
                    AudioListener.pause = true;
                }
                if (adState.Equals("audio_finished"))
                {
                    AudioListener.pause = false;
                }
            };
        }
        HZInterstitialAd.setDisplayListener(Interstitial);
    }

    public void SetRewardedListeners() {
        if (Rewarded == null)
        {
            Rewarded = delegate (string adState, string adTag)
            {
                Debug.Log("TGMediation TGHeyZap Rewarded Listener | adState: " + adState + " | adTag: " + adTag);
                // The rewarded listener keeps no showing flag, and a failed fetch only clears the
                // ready flag without resuming the game.
                if (adState.Equals("show"))
                {
                    _isReadyRewarded = false;
                    HZIncentivizedAd.fetch("default");
                    TGMediation.PauseGame();

                }
                // hide, click and failed report an unrewarded finish, and only
                // incentivized_result_complete reports true, so a completed ad can also send a
                // false result, in whatever order the SDK sends these states.
                if (adState.Equals("hide"))
                {
                    TGMediation.RewardedFinished(false);
                }
                if (adState.Equals("click"))
                {
                    TGMediation.RewardedFinished(false);
                }
                if (adState.Equals("failed"))
                {
                    TGMediation.RewardedFinished(false);
                }
                if (adState.Equals("available"))
                {
                    _isReadyRewarded = true;
                }
                if (adState.Equals("fetched_failed"))
                {
                    _isReadyRewarded = false;
                }

                if (adState.Equals("incentivized_result_complete"))
                {
                    TGMediation.RewardedFinished(true);
                }
                if (adState.Equals("incentivized_result_incomplete"))
                {
                    TGMediation.RewardedFinished(false);
                }
            };
        }
        HZIncentivizedAd.setDisplayListener(Rewarded);
    }

    public static bool isReadyInterstitial()
    {
        return _isReadyInterstitial;
    }

	public static bool isReadyRewarded()
    {
        return _isReadyRewarded;
    }

	public static bool isReadyVideo()
    {
        return _isReadyVideo;
    }

    /// <summary>
    /// The ready flag is not cleared here; it changes only when the interstitial listener gets
    /// show, failed or fetched_failed.
    /// </summary>
    public static void ShowInterstitial()
    {
        HZInterstitialAd.show("default");
    }

    public static void ShowRewarded()
    {
        HZIncentivizedAd.show("default");
    }

    public static void ShowVideo()
    {
        HZVideoAd.show("default");
    }
}
