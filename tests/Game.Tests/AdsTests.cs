// Ads through TGMediation and the network wrappers, as the main menu starts them. The ad stand-ins
// log each call and report at once; the log, with the time scale and audio pause at each line,
// shows what the game asked of them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	sealed class Log : StringWriter
	{
		public override void WriteLine(string value)
		{
			base.WriteLine(value + " [timeScale " + Time.timeScale + ", audio " + (AudioListener.pause ? "paused" : "on") + "]");
		}
	}

	new static string Logged(Action run)
	{
		return GameTest.Logged(run, new Log());
	}

	static int Count(string log, string text)
	{
		return log.Split('\n').Count(line => line.Contains(text));
	}

	// As on a fresh start: no reward listeners of earlier tests' (destroyed) objects, and the last
	// interstitial at time 0.
	static void FreshStart()
	{
		const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
		typeof(TGMediation).GetField("onRewardedFinish", flags).SetValue(null, null);
		typeof(TGMediation).GetField("lastInterstitialTime", flags).SetValue(null, 0f);
	}

	static decimal Gas { get { return Unibiller.GetCurrencyBalance("Gas"); } }

	[Fact]
	public void MenuShowsTheBannerAndTheOffersRewardedVideoPausesTheGameAndGivesOneGas()
	{
		FreshStart();
		string log = Logged(() =>
		{
			Load("MainMenu");
			Click("ButtonMoreGas"); // no points: the offer panel
			Click("OfferWatchVideo");
		});
		Assert.Contains("BannerView Show: YOUR_ADMOB_BANNER_ID at TopRight [timeScale 1", log);
		Assert.Contains("Rewarded Listener | adState: incentivized_result_complete | adTag: default [timeScale 0, audio paused]", log);
		Assert.Equal(1m, Gas);
		Assert.Equal(1, TGMediation.GetRewardCount());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Null(GameObject.Find("PanelOffer"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void AnInterstitialShowsAtMostOncePerTenSeconds()
	{
		FreshStart();
		string log = Logged(() =>
		{
			Load("MainMenu");
			UnityHost.RunSeconds(10);
			Load("MainMenu");
			Load("MainMenu");
			UnityHost.RunSeconds(9);
			Load("MainMenu");
			UnityHost.RunSeconds(1.1f);
			Load("MainMenu");
		});
		// The video's or the interstitial's listener, told that the ad shows.
		Assert.Equal(2, Count(log, "Listener | adState: show"));
		Assert.Equal(1f, Time.timeScale);

		// The next ad's fetch fails while this one is on screen: the game stays paused until it hides.
		foreach (string listener in new[] { "Video", "Interstitial" })
		{
			Delegate report = (Delegate)typeof(TGHeyZap).GetField(listener, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			report.DynamicInvoke("show", "default");
			report.DynamicInvoke("fetched_failed", "default");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(AudioListener.pause);
			report.DynamicInvoke("hide", "default");
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void RemovingAdsIsCancelledUnlessPaidThenNoAdShows()
	{
		FreshStart();
		Load("MainMenu");
		UISprite mark = GameObject.Find("ButtonRemoveAds").transform.FindChild(MainMenuController.OWN_AIRCRAFT).GetComponent<UISprite>();
		Click("ButtonRemoveAds");
		Assert.True(TGMediation.ShouldShowAds());
		Assert.False(mark.enabled);

		Unibiller.SucceedNextPurchaseForTest();
		string log = Logged(() => Click("ButtonRemoveAds"));
		Assert.False(TGMediation.ShouldShowAds());
		Assert.True(mark.enabled);
		Assert.Contains("BannerView Hide: YOUR_ADMOB_BANNER_ID at TopRight", log);

		UnityHost.RunSeconds(10);
		log = Logged(() =>
		{
			Load("MainMenu");
			Click("ButtonMoreGas");
			Click("OfferWatchVideo");
		});
		Assert.DoesNotContain("BannerView Show", log);
		Assert.DoesNotContain("adState: show", log);
		Assert.Equal(0m, Gas);
		Assert.Empty(Errors);
	}

	[Fact]
	public void AdsTestScreenRewardedButtonShowsARewardedVideo()
	{
		FreshStart();
		Load("MainMenu");
		GameObject screen = new GameObject("AdsTest");
		screen.AddComponent<TGAdsTestGUI>();
		screen.AddComponent<Test>();
		// The button reads REWARDED once a rewarded network is listed.
		TGMediation.NetworkList.Add(new TGNetworkConfig { adType = TGMediation.AdType.GROUP_REWARDED });
		try
		{
			UnityHost.Step();
			string log = Logged(() =>
			{
				UnityHost.ClickGui("[TGMEDIATION] - REWARDED");
				UnityHost.ClickGui("Show Interstitial"); // the other screen's buttons do nothing
				UnityHost.Step();
			});
			Assert.Contains("Rewarded Listener | adState: incentivized_result_complete", log);
			Assert.Equal(1, Count(log, "adState: show"));
			Assert.Equal(1, TGMediation.GetRewardCount());
			Assert.Equal(1m, Gas);
		}
		finally { TGMediation.NetworkList.Clear(); }
		UnityHost.ClickGui("QUIT APPLICATION");
		UnityHost.Step();
		Assert.True(UnityHost.QuitRequested);
		Assert.Empty(Errors);
	}
}
