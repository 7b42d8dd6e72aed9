// Purchases, promotions and restore, through the main menu's buttons: the store stand-in cancels
// every purchase unless the test lets the next one succeed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// The currency id whose balance the money label shows.
	/// </summary>
	const string Points = "F.S. Points";

	// The mission file is read once per run: read again with the store present (bundle ids).
	static void LoadMenu()
	{
		// Clearing the cached list makes the menu parse the mission file again, so the planes
		// carry the store's bundle ids read in this test's setup.
		MissionGenerator.lstMissionPlanes = null;
		Load("MainMenu");
	}

	// The grid slot of an aircraft: aircraft i is ScrollButton<i>, aircraft 0 ScrollButton16.
	static string Slot(string prefab)
	{
		// FindIndex gives -1 for an unknown prefab, and that name matches no object, so Click
		// throws "no object".
		int i = MissionGenerator.lstMissionPlanes.Cast<MissionPlane>().ToList().FindIndex(plane => plane.prefabName == prefab);
		// "00" pads to two digits. Index 4 gives "ScrollButton04", and index 0 gives
		// "ScrollButton16".
		return "ScrollButton" + (i == 0 ? 16 : i).ToString("00");
	}

	/// <summary>
	/// Hidden buttons are expected not to be found by name: the tests read "not shown" from a null
	/// result.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }

	static UISprite Mark(string slot)
	{
		return GameObject.Find(slot).transform.FindChild(MainMenuController.OWN_AIRCRAFT).GetComponent<UISprite>();
	}

	static string Text(string label) { return GameObject.Find(label).GetComponent<UILabel>().text; }

	[Fact]
	public void BuyNowIsCancelledByTheStoreAndUnlocksTheAircraftOnlyWhenPaid()
	{
		LoadMenu();
		Click(Slot(InAppManager.PREFAB_NAME_CESSNA172)); // free
		Assert.True(Shown("ButtonFlyNow"));
		// Without any "OWN" key this aircraft shows Buy Now. Setting the key made from its display
		// name, "OWNBoeing 757", is enough to show Fly Now.
		Click(Slot(InAppManager.PREFAB_NAME_BOEING_757)); // owned also under the key of its name
		Assert.True(Shown("ButtonBuyNow"));
		PlayerPrefs.SetInt("OWNBoeing 757", 1);
		Click(Slot(InAppManager.PREFAB_NAME_BOEING_757));
		Assert.True(Shown("ButtonFlyNow"));

		string boeing747 = Slot(InAppManager.PREFAB_NAME_BOEING_747);
		Click(boeing747);
		Click("ButtonBuyNow");
		Assert.Equal(0, PlayerPrefs.GetInt("OWN" + InAppManager.PREFAB_NAME_BOEING_747));
		Assert.True(Shown("ButtonBuyNow"));
		Assert.False(Mark(boeing747).enabled);

		// Only the next purchase succeeds. Later ones are cancelled again.
		Unibiller.SucceedNextPurchaseForTest();
		Click("ButtonBuyNow");
		// One more step lets the menu refresh its buttons and marks after the purchase has been
		// handled.
		UnityHost.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("OWN" + InAppManager.PREFAB_NAME_BOEING_747));
		Assert.True(Shown("ButtonFlyNow"));
		Assert.False(Shown("ButtonBuyNow"));
		Assert.True(Mark(boeing747).enabled);
		// Buying this one aircraft also sets INFINITY_FUEL. Other aircraft, such as the one
		// checked next, stay unowned.
		Assert.Equal(1, PlayerPrefs.GetInt("INFINITY_FUEL")); // the 747 comes with infinite fuel
		Assert.Equal(0, PlayerPrefs.GetInt("OWN" + InAppManager.PREFAB_NAME_A320));
		Assert.Empty(Errors);
	}

	[Fact]
	public void PricesAreTheStoresOnceItIsReadyElseTheNames()
	{
		LoadMenu();
		Click(Slot(InAppManager.PREFAB_NAME_BOEING_747));
		// When the store is ready, the price label shows the store's price for the selected
		// aircraft.
		Assert.Equal("$2.99", Text("LabelPrice"));
		Click("BuyPack04");   // the pack buttons show their pack's price: the "Jet Pack", not the Learjet
		Assert.Equal("$3.99", Text("LabelPackPrice"));

		// The ready flag is static. With it off, the labels fall back to the aircraft name and
		// "Buy Pack", and the finally block turns it back on for later tests.
		UnibillController.isBillerReady = false;
		try
		{
			Click(Slot(InAppManager.PREFAB_NAME_BOEING_757));
			Assert.Equal("Boeing 757", Text("LabelPrice"));
			Click("BuyPack01");
			Assert.Equal("Buy Pack", Text("LabelPackPrice"));
		}
		finally { UnibillController.isBillerReady = true; }
	}

	[Fact]
	public void APackUnlocksExactlyThePlanesOfItsGroupItsFlagAndInfiniteFuel()
	{
		LoadMenu();
		// The first press is cancelled, so neither the pack flag nor any plane in its group is
		// owned.
		Click("BuyPack04"); // the army pack: group "Jet"
		Assert.Equal(0, PlayerPrefs.GetInt(UnibillController.OWN_ARMY_PACK));
		Assert.Equal(0, PlayerPrefs.GetInt("OWN" + InAppManager.PREFAB_NAME_F22));

		Unibiller.SucceedNextPurchaseForTest();
		Click("BuyPack04");
		UnityHost.Step();
		// Each plane must be owned if and only if its group is "Jet". The prefab name in the
		// message names the plane that fails.
		foreach (MissionPlane plane in MissionGenerator.lstMissionPlanes)
			Assert.True((plane.group == "Jet" ? 1 : 0) == PlayerPrefs.GetInt("OWN" + plane.prefabName), plane.prefabName);
		Assert.Equal(1, PlayerPrefs.GetInt(UnibillController.OWN_ARMY_PACK));
		// Only the pack that was bought sets its flag. The other packs and the all-aircraft flag
		// stay 0.
		foreach (string other in new[] { UnibillController.OWN_SMALL_PACK, UnibillController.OWN_COMERCIAL_PACK, UnibillController.OWN_CARGO_PACK, InAppManager.OWN_ALL_AIRCRAFTS })
			Assert.Equal(0, PlayerPrefs.GetInt(other));
		Assert.Equal(1, PlayerPrefs.GetInt("INFINITY_FUEL"));
		// Only the button of the bought pack switches its mark to the OwnAircraft sprite.
		Assert.Equal("OwnAircraft", Mark("BuyPack04").spriteName);
		Assert.Equal("BuyPack", Mark("BuyPack03").spriteName);
		Assert.True(Mark(Slot(InAppManager.PREFAB_NAME_SU35)).enabled);
		Assert.Empty(Errors);
	}

	[Fact]
	public void BuyAllOwnsEveryAircraftAndRemovesTheAds()
	{
		LoadMenu();
		Click(Slot(InAppManager.PREFAB_NAME_BOEING_747));
		Click("ButtonBuyAll");
		// A cancelled purchase leaves the ads on.
		Assert.Equal(0, PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS));
		Assert.True(TGMediation.ShouldShowAds());

		Unibiller.SucceedNextPurchaseForTest();
		Click("ButtonBuyAll");
		// A successful "buy all" sets OWN_ALL_AIRCRAFTS, turns the ads off and sets infinite fuel,
		// all in the same handling. No extra step is needed here.
		Assert.Equal(1, PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS));
		Assert.False(TGMediation.ShouldShowAds());
		Assert.Equal(1, PlayerPrefs.GetInt("INFINITY_FUEL"));
		Assert.True(Shown("ButtonFlyNow"));
		Assert.False(Shown("ButtonBuyNow"));
		// Every aircraft slot from 01 to 16 shows the owned mark, including slot 16, which holds
		// aircraft 0.
		for (int i = 1; i <= 16; i++)
			Assert.True(Mark("ScrollButton" + i.ToString("00")).enabled);
		Assert.Equal("OwnAircraft", Mark("ButtonBuyAll").spriteName);
		Assert.True(Mark("ButtonRemoveAds").enabled);
		Assert.Empty(Errors);
	}

	[Fact]
	public void PointPacksAndGasAreCreditedOnlyWhenPaid()
	{
		LoadMenu();
		// The cancelled purchase of the 140000 pack credits nothing.
		Click("Button140000");
		Assert.Equal(0m, Unibiller.GetCurrencyBalance(Points));

		Unibiller.SucceedNextPurchaseForTest();
		Click("Button12000");
		// The purchased pack is credited as points, and the money label formats it with a
		// thousands comma.
		Assert.Equal(12000m, Unibiller.GetCurrencyBalance(Points));
		Assert.Equal("$12,000", Text("LabelAvailableMoney"));

		Unibiller.SucceedNextPurchaseForTest();
		Click("ButtonGas");
		// Buying gas fills the gauge to 10, the full fuel sprite.
		Assert.Equal(10m, Unibiller.GetCurrencyBalance("Gas"));
		Assert.Equal("Fuel_10", GameObject.Find("SpriteFuelIndicator").GetComponent<UISprite>().spriteName);
		Click("ButtonCloseMoney");
		Assert.Empty(Errors);
	}

	[Fact]
	public void PromotionsCycleBuyAllCommercialPackAnd747SkippingWhatIsOwned()
	{
		List<string> offered = new List<string>();
		Action<PurchasableItem> record = item => offered.Add(item.Id);
		Unibiller.onPurchaseCancelled += record;
		try
		{
			// With the counter at 2, loading the menu shows no promotion. Each later load starts
			// at 3, shows one and resets the counter to 0.
			PlayerPrefs.SetInt(InAppManager.SHOW_PROMO_CTRL, 2);
			LoadMenu();
			Assert.Empty(offered);
			for (int i = 0; i < 3; i++)
			{
				PlayerPrefs.SetInt(InAppManager.SHOW_PROMO_CTRL, 3);
				Load("MainMenu");
				Assert.Equal(0, PlayerPrefs.GetInt(InAppManager.SHOW_PROMO_CTRL));
			}
			// The cycle goes on from wherever earlier promotions left it.
			string cycle = "promo.all promo.airliners promo.boeing747";
			Assert.Equal(3, offered.Count);
			// The cycle may start anywhere, so the three ids must appear as a run inside two
			// copies of the cycle. "promo.airliners promo.boeing747 promo.all" is one run that
			// passes.
			Assert.Contains(string.Join(" ", offered), cycle + " " + cycle);

			offered.Clear();
			// With the commercial pack and the 747 owned, both of their promotions are skipped.
			// Three loads then offer "buy all" once only.
			PlayerPrefs.SetInt(UnibillController.OWN_COMERCIAL_PACK, 1);
			PlayerPrefs.SetInt("OWN" + InAppManager.PREFAB_NAME_BOEING_747, 1);
			for (int i = 0; i < 3; i++)
			{
				PlayerPrefs.SetInt(InAppManager.SHOW_PROMO_CTRL, 3);
				Load("MainMenu");
			}
			Assert.Equal(new[] { "promo.all" }, offered);
		}
		finally { Unibiller.onPurchaseCancelled -= record; }
	}

	[Fact]
	public void RestoreAsksTheStoreAndRestoresNothing()
	{
		LoadMenu();
		Click(Slot(InAppManager.PREFAB_NAME_BOEING_747));
		bool asked = false;
		Action<bool> restored = ok => asked = true;
		Unibiller.onTransactionsRestored += restored;
		// The handler is removed in the finally block so that it cannot stay registered after this
		// test.
		try { Click("ButtonRestore"); }
		finally { Unibiller.onTransactionsRestored -= restored; }
		// Restore must reach the store, shown by the restored event being raised. The checks after
		// it show that nothing was unlocked and the ads stay on.
		Assert.True(asked);
		UnityHost.RunFrames(2);
		Assert.True(Shown("ButtonBuyNow"));
		Assert.Equal(0, PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS));
		Assert.True(TGMediation.ShouldShowAds());
	}
}
