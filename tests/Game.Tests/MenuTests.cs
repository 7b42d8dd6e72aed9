/*
 * Tests the loading screen and the main menu. They cover routing by the TO_LOAD preference,
 * aircraft selection and its preview model, the livery switch, mission browsing with a weather
 * setting per mission, spending gas and points, the offer panel, parsing the mission file and
 * formatting prices. Most tests first put values into PlayerPrefs or the Unibiller balances, then
 * open the menu through Menu() and click NGUI objects by name. Weather and replay keys are built
 * from the prefab name and the zero-based mission index. For example, the mission shown as "1 of
 * 20" uses the key WEATHER + "Cessna172" + "0". The unlock and completion keys append the number 1
 * for the mission shown as "2 of 20".
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Currency ids given to Unibiller. The menu reads the same balances to show money and fuel.
	/// </summary>
	const string Points = "F.S. Points", Gas = "Gas";

	// The menu on a first visit (the Cessna 172 selected, its first mission), past the
	// scroll-into-view click at 0.1 s.
	static MainMenuController Menu()
	{
		// The index is static and would keep the previous test's aircraft. Setting it to -1 before
		// loading gives the first-visit state.
		MainMenuController.currentAircraftIndex = -1;
		// Six frames, at the 0.02 s step that the sway test in BehaviourTests relies on, come to
		// 0.12 s. That is past the click made at 0.1 s.
		Load("MainMenu", 6);
		return Find<MainMenuController>();
	}

	static bool Mark(Transform slot, string mark)
	{
		// A slot without a child of this name makes FindChild return null, and the call throws
		// instead of returning false.
		return slot.FindChild(mark).GetComponent<UISprite>().enabled;
	}

	[Fact]
	public void LoadingScreenLoadsTheSceneOfToLoadShowingItsProgress()
	{
		PlayerPrefs.SetString("TO_LOAD", "Tutorial");
		Load("Loading", 2);
		LoadingScene loading = Find<LoadingScene>();
		// After two frames the loading screen shows 45 %. The bar's x scale is 32 at full, so here
		// it is 32 × 0.45 = 14.4.
		Assert.Equal(" 45 %", loading.completion.text);
		Assert.Equal(32f * 0.45f, loading.completionBar.transform.localScale.x, 3);
		// One more step shows 90 % and finishes the switch to the scene named in TO_LOAD.
		UnityHost.Step();
		Assert.Equal(" 90 %", loading.completion.text);
		Assert.Equal("Tutorial", UnityHost.LoadedLevel);
		Assert.NotNull(Find<MissionTutorial>());
		Assert.Empty(Errors);
	}

	[Fact]
	public void LoadingScreenFallsBackToTheMenuWhenToLoadIsEmptyAndPassesAnUnknownNameOn()
	{
		// A fresh data folder has no TO_LOAD, so the loading screen falls back to the main menu.
		Load("Loading");
		Assert.Equal("MainMenu", UnityHost.LoadedLevel);
		Assert.NotNull(Find<MainMenuController>());

		// A name the game has no scene code for is still passed on: the level becomes "Hangar",
		// and neither the menu nor the loading screen is left.
		PlayerPrefs.SetString("TO_LOAD", "Hangar");
		Load("Loading");
		Assert.Equal("Hangar", UnityHost.LoadedLevel);
		Assert.Null(Find<MainMenuController>());
		Assert.Null(Find<LoadingScene>());
		Assert.Empty(Errors);
	}

	[Fact]
	public void SelectingAnAircraftShowsItsIconOwnMarkModelAndFlyOrBuy()
	{
		UnityHost.SetScreen(1280, 720);
		MainMenuController menu = Menu();
		Transform[] slots = Find<ChildrenList>().listOfTransform;
		// The first seven transforms in the list are not aircraft slots, and index 2 is one whose
		// mark shows the BuyPack sprite. The aircraft slots start at index 7.
		Assert.Equal(7 + MissionGenerator.lstMissionPlanes.Count, slots.Length);   // a slot an aircraft
		Assert.Equal("Learjet60xr_icon", slots[7].GetComponent<UISprite>().spriteName);
		Assert.Equal("Cessna172_icon", slots[8].GetComponent<UISprite>().spriteName);
		// The preselected aircraft is owned from the start, while the aircraft in the next slot is
		// not.
		Assert.True(Mark(slots[8], MainMenuController.OWN_AIRCRAFT));
		Assert.False(Mark(slots[9], MainMenuController.OWN_AIRCRAFT));
		Assert.Equal("BuyPack", slots[2].FindChild(MainMenuController.OWN_AIRCRAFT).GetComponent<UISprite>().spriteName);
		Assert.True(Mark(slots[8], MainMenuController.SELECTION));
		Assert.Equal("CESSNA 172", menu.labelPlaneName.text);
		Assert.True(menu.buttonFlyNow.gameObject.activeSelf);
		Assert.False(menu.buttonBuyNow.gameObject.activeSelf);

		// The model alone, its engine idle, eased (sine out) from ponto0 (x -30) towards ponto1 (x -10).
		GameObject model = Find<PlaneTween>().airplane;
		Assert.Equal("Model", model.name);
		Assert.Null(model.transform.parent);
		Assert.False(model.GetComponentInChildren<Engine>().enabled);
		// After ten seconds, x lies between -17 and -15. That is past the midpoint of -20 but
		// short of -10, so the eased move is still slowing down.
		UnityHost.RunSeconds(10);
		Assert.InRange(model.transform.position.x, -17f, -15f);
		// The preview window for 16:9.
		Rect window = Find<CameraResize>().GetComponent<Camera>().rect;
		// The preview camera's viewport for a 1280 × 720 screen, set after SetScreen and before
		// the menu loads.
		Assert.Equal(0.12f, window.x);
		Assert.Equal(0.54f, window.width);

		// Selecting an aircraft that is not owned hides Fly Now and shows Buy Now in its place.
		Click("ScrollButton02");
		Assert.Equal("BEECH MUSKETEER", menu.labelPlaneName.text);
		Assert.False(menu.buttonFlyNow.gameObject.activeSelf);
		Assert.True(menu.buttonBuyNow.gameObject.activeSelf);
		// Exactly one aircraft slot, slot index 9, carries the selection mark: selecting moves the
		// mark away from the old slot.
		Assert.Equal(slots[9], Assert.Single(slots.Skip(7), slot => Mark(slot, MainMenuController.SELECTION)));
		// Only one Engine is left, so the previous preview model was replaced, not kept next to
		// the new one.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Engine>());
		Assert.Empty(Errors);
	}

	[Fact]
	public void The747LiverySwitchShowsForAircraftFourOnlyAndTogglesTheFlag()
	{
		Menu();
		// The livery switch is hidden until aircraft four is selected. Its sprite starts on the
		// first flag.
		ChangeBoeing747Texture livery = Find<ChangeBoeing747Texture>();
		UISprite flag = livery.GetComponent<UISprite>();
		Assert.False(flag.enabled);
		Assert.False(livery.label.activeSelf);
		Assert.Equal("FlagMalaysia", flag.spriteName);

		Click("ScrollButton04");
		Assert.Equal("BOEING 747", MainMenuController.sharedInstance().labelPlaneName.text);
		Assert.True(flag.enabled);
		Assert.True(livery.label.activeSelf);
		// Each press toggles the flag sprite and stores the choice as 0 or 1 in BOEING747_TEXTURE.
		Click("ButtonLivery");
		Assert.Equal("FlagChina", flag.spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("BOEING747_TEXTURE"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void MissionsWrapWithTheirTextMarksAndWeatherCopiedToTheGameKey()
	{
		// The saved weather for the default aircraft's first mission, stored as prefab +
		// zero-based index.
		PlayerPrefs.SetInt(MissionCreator.WEATHER + "Cessna1720", 3);
		PlayerPrefs.SetInt(MissionCreator.MISSION_UNLOCKED + "Cessna 172" + 1, 1);   // under the old key
		PlayerPrefs.SetInt(MissionCreator.MISSION_COMPLETED + "Cessna172" + 1, 1);
		MainMenuController menu = Menu();
		UISprite weather = menu.buttonChangeWeather.GetComponent<UISprite>();
		Assert.Equal("1 of 20", menu.labelMissionCount.text);
		Assert.Equal("Fly your Cessna 172 aircraft. Take off from Bayport (Runway 09) and land at Lakeside\nReward: $150", menu.labelMissionDescription.text);
		Assert.Equal("lakeside", menu.spritePreview.spriteName);
		// On opening, the mission's saved value 3 is copied to the plain WEATHER key that the game
		// scene reads.
		Assert.Equal("weatherTempest", weather.spriteName);
		Assert.Equal(3, PlayerPrefs.GetInt(MissionCreator.WEATHER));

		// Each press moves the weather on one step, saves the mission's value and updates the
		// WEATHER key along with the sprite.
		Click("ButtonChangeWeather");
		Assert.Equal("weatherCloud", weather.spriteName);
		Assert.Equal(0, PlayerPrefs.GetInt(MissionCreator.WEATHER + "Cessna1720"));
		Assert.Equal(1, PlayerPrefs.GetInt(MissionCreator.WEATHER));
		Click("ButtonChangeWeather");
		Assert.Equal("weatherClear", weather.spriteName);
		Assert.Equal(0, PlayerPrefs.GetInt(MissionCreator.WEATHER));

		// Mission 2 opens unlocked, because the value under the old spaced key was moved to the
		// key without the space. The completed mark shows as well.
		Click("ButtonNext");
		Assert.Equal("2 of 20", menu.labelMissionCount.text);
		Assert.False(menu.spriteLockedMission.gameObject.activeSelf);
		Assert.True(menu.spriteMissionCompleted.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(MissionCreator.MISSION_UNLOCKED + "Cessna172" + 1));
		Assert.Equal("weatherCloud", weather.spriteName);   // mission 2's own (none saved: 0)
		Assert.Equal(1, PlayerPrefs.GetInt(MissionCreator.WEATHER));
		// The cycle starts from mission 2's own stored index, not from where mission 1's weather
		// was left.
		Click("ButtonChangeWeather");   // goes on from mission 2's index
		Assert.Equal(1, PlayerPrefs.GetInt(MissionCreator.WEATHER + "Cessna1721"));
		Click("ButtonNext");
		Assert.Equal("3 of 20", menu.labelMissionCount.text);
		Assert.True(menu.spriteLockedMission.gameObject.activeSelf);
		Assert.False(menu.spriteMissionCompleted.gameObject.activeSelf);
		// On a locked mission the weather button changes neither the sprite nor any key.
		Click("ButtonChangeWeather");   // locked: no change
		Assert.Equal("weatherCloud", weather.spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt(MissionCreator.WEATHER));
		// From mission 3, the first locked one, Next wraps round to mission 1. Previous from
		// mission 1 comes back to mission 3, so browsing stops at the first locked mission.
		Click("ButtonNext");
		Assert.Equal("1 of 20", menu.labelMissionCount.text);
		Click("ButtonPrevious");
		Assert.Equal("3 of 20", menu.labelMissionCount.text);
		Assert.Equal("weatherCloud", weather.spriteName);
		Assert.Empty(Errors);
	}

	[Fact]
	public void FlyNowAndViewReplayLoadTheGameSceneWithTheChosenMission()
	{
		// Three gas: flying spends one, which leaves the 2 checked after the press.
		Unibiller.CreditBalance(Gas, 3);
		PlayerPrefs.SetInt(MissionCreator.MISSION_UNLOCKED + "Cessna172" + 1, 1);
		Menu();
		Click("ButtonNext");
		Click("ButtonFlyNow");
		Assert.Equal(2m, Unibiller.GetCurrencyBalance(Gas));
		Assert.Equal(0, PlayerPrefs.GetInt(ReplayManager.REPLAY_MODE));
		// The selected aircraft and the mission index are written before the scene changes. The
		// game scene reads them there, and getCurrentMission then returns that mission.
		Assert.Equal(1, PlayerPrefs.GetInt(MainMenuController.SELECTED_AIRCRAFT));
		Assert.Equal(1, PlayerPrefs.GetInt(MainMenuController.CURRENT_MISSION));
		UnityHost.RunFrames(3);
		Assert.Equal("GameScene", UnityHost.LoadedLevel);
		Mission mission = MissionGenerator.getCurrentMission();
		Assert.Equal("Cessna172", mission.missionPlane.prefabName);
		Assert.Equal("Northfield", mission.aeroportoFinal);
		Assert.Empty(Errors);

		// A replay of the first mission: offered, and shown without gas.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "Cessna1720.dat"), "");
		Menu();
		Click("ButtonViewReplay");
		Assert.Equal("Loading", UnityHost.LoadedLevel);
		Assert.Equal("GameScene", PlayerPrefs.GetString("TO_LOAD"));
		Assert.Equal(1, PlayerPrefs.GetInt(ReplayManager.REPLAY_MODE));
		// The replay runs in replay mode on mission 0 and costs no gas: the balance stays at 2.
		Assert.Equal(0, PlayerPrefs.GetInt(MainMenuController.CURRENT_MISSION));
		Assert.Equal(2m, Unibiller.GetCurrencyBalance(Gas));
		Assert.Equal("Lakeside", MissionGenerator.getCurrentMission().aeroportoFinal);
	}

	[Fact]
	public void FlyNowNeedsAnUnlockedMissionAndGasUnlessFuelIsInfinite()
	{
		string cancelled = null;
		Action<PurchasableItem> onCancelled = item => cancelled = item.Id;
		Menu();
		Unibiller.onPurchaseCancelled += onCancelled;
		try
		{
			// Previous from the first mission wraps to the last one, which is locked. Flying there
			// asks the store for nothing.
			Click("ButtonPrevious");   // the last mission: locked
			Click("ButtonFlyNow");
			Assert.Null(cancelled);
			Click("ButtonNext");       // the first: always unlocked, but no gas
			Click("ButtonFlyNow");
			// With an unlocked mission and zero gas, Fly Now requests the "gas" item instead of
			// loading the game. The cancelled request leaves the balance and the scene unchanged.
			Assert.Equal("gas", cancelled);
			Assert.Equal(0m, Unibiller.GetCurrencyBalance(Gas));
			Assert.Equal("MainMenu", UnityHost.LoadedLevel);
		}
		finally { Unibiller.onPurchaseCancelled -= onCancelled; }

		// With INFINITY_FUEL set to 1, Fly Now skips the gas check and the charge: the scene moves
		// to Loading, and the 2 gas stay.
		PlayerPrefs.SetInt("INFINITY_FUEL", 1);
		Unibiller.CreditBalance(Gas, 2);
		Click("ButtonFlyNow");
		Assert.Equal("Loading", UnityHost.LoadedLevel);
		Assert.Equal(2m, Unibiller.GetCurrencyBalance(Gas));
		Assert.Empty(Errors);
	}

	[Fact]
	public void MoreGasTradesAHundredPointsForOneGasWhileBelowTen()
	{
		Unibiller.CreditBalance(Points, 250);
		Unibiller.CreditBalance(Gas, 8);
		MainMenuController menu = Menu();
		// Each press trades 100 points for 1 gas while gas is below 10. The points go 250, 150, 50
		// and the gas 8, 9, 10, with the fuel sprite and money label following.
		Click("ButtonMoreGas");
		Assert.Equal(150m, Unibiller.GetCurrencyBalance(Points));
		Assert.Equal(9m, Unibiller.GetCurrencyBalance(Gas));
		Assert.Equal("Fuel_09", menu.spriteFuelIndicator.spriteName);
		Assert.Equal("$150", menu.labelAvailableMoney.text);
		Click("ButtonMoreGas");
		// At 10 gas the press neither trades nor opens the offer panel, even though 50 points
		// remain.
		Click("ButtonMoreGas");   // full
		Assert.Equal(50m, Unibiller.GetCurrencyBalance(Points));
		Assert.Equal(10m, Unibiller.GetCurrencyBalance(Gas));
		Assert.Equal("Fuel_10", menu.spriteFuelIndicator.spriteName);
		Assert.False(menu.panelOffer.activeSelf);
		Assert.Empty(Errors);
	}

	[Fact]
	public void TooLittleMoneyOpensTheOfferPanelWhichEachButtonCloses()
	{
		Unibiller.CreditBalance(Points, 50);
		Unibiller.CreditBalance(Gas, 5);
		GameObject panel = Menu().panelOffer;
		foreach (string button in new[] { "OfferClose", "OfferBuyNow", "OfferWatchVideo" })
		{
			// With 50 points, which is less than the 100 needed, the press opens the offer panel
			// and charges nothing.
			Click("ButtonMoreGas");
			Assert.True(panel.activeSelf);
			Assert.Equal(50m, Unibiller.GetCurrencyBalance(Points));
			Click(button);
			Assert.False(panel.activeSelf);
		}
		Assert.Empty(Errors);
	}

	[Fact]
	public void AnEmptyOrBadMissionFileFailsTheParseAndLeavesAnEmptyCachedList()
	{
		// The parsed list is a static cache that other tests use. It is saved here and put back in
		// the finally block.
		ArrayList kept = MissionGenerator.lstMissionPlanes;
		try
		{
			foreach (string text in new[] { "", "Plane: Cessna172" })
			{
				MissionGenerator.lstMissionPlanes = null;
				new GameObject("MissionGenerator").AddComponent<MissionGenerator>().missionJSON = TextAssetOf(text);
				// An empty text and a text that is not JSON both make the first parse throw
				// NullReferenceException.
				Assert.Throws<NullReferenceException>(() => MissionGenerator.loadMissionFile());
				// The second call finds the empty list left cached by the failed parse and returns
				// it without parsing again.
				Assert.Empty(MissionGenerator.loadMissionFile());
			}
		}
		finally { MissionGenerator.lstMissionPlanes = kept; }
	}

	[Fact]
	public void FormatPriceAddsTheDollarAndOneThousandsSeparator()
	{
		Assert.Equal("$950", MainMenuController.formatPrice("950"));
		// One comma goes three digits from the right. Only values of up to five digits are tested
		// here.
		Assert.Equal("$12,345", MainMenuController.formatPrice("12345"));
	}
}
