/*
 * Draws an IMGUI panel on the right half of the screen with buttons for TGMediation's
 * interstitial, rewarded and banner ads and for quitting. A label switches text when the
 * rewarded-finish event fires.
 */
using UnityEngine;

public class TGAdsTestGUI : MonoBehaviour
{
	public GUIStyle layout;
	string rewarded = "waiting rewarded to finish...";

	void Start()
	{
		if (Debug.isDebugBuild)
			Debug.Log("TGMediation TGAdsTestGUI Start");
		
		TGMediation.onRewardedFinish += onRewardedFinish;
	}
	
	public void onRewardedFinish()
	{
		rewarded = "RECEIVED REWARDED COMPLETED";
	}
	
	void OnGUI ()
	{
		// Integer division: a screen 1080 px high gives (1080 − 120) / 20 = 48, so each button is
		// 144 px tall.
		int buttonHeight = (Screen.height-120) / 20;

		GUILayout.BeginArea(new Rect(Screen.width / 2, 100, Screen.width / 2 - 20, Screen.height - 20), layout);
		
		// The label only reports readiness. The button still calls ShowInterstitial, which does
		// its own checks.
		if (GUILayout.Button(TGMediation.isReadyInterstitial() ? "[TGMEDIATION] - INTERSTITIAL" : "[TGMEDIATION] - Waiting...", GUILayout.Height(buttonHeight * 3)))
        {
			TGMediation.ShowInterstitial();
		}
		
		if (GUILayout.Button(TGMediation.isReadyRewarded() ? "[TGMEDIATION] - REWARDED" : "[TGMEDIATION] - Waiting...", GUILayout.Height(buttonHeight * 3)))
        {
			TGMediation.ShowRewarded();
		}
		
		if (GUILayout.Button(TGMediation.isReadyBanner() ? "[TGMEDIATION] - BANNER" : "[TGMEDIATION] - Waiting...", GUILayout.Height(buttonHeight * 3)))
        {
			TGMediation.ShowBanner(true);
		}
		
		if (GUILayout.Button("QUIT APPLICATION", GUILayout.Height(buttonHeight * 3)))
        {
			Application.Quit();
		}
		
		GUILayout.Label(rewarded);
		GUILayout.EndArea();
	}
}
