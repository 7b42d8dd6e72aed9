/*
 * Turns in-app purchase results into game effects. finished matches a completed item Id against
 * Unibiller.AllPurchasableItems, using the UnibillController indices, and for the first match
 * unlocks an aircraft or pack, removes ads, or grants infinite fuel; any other Id only refreshes
 * the money and gas labels. After each call it asks for a rating. showPromoPurchase cycles through
 * three promotional offers on successive calls. A finished rewarded ad from TGMediation credits
 * gas through UpdateGas. Ownership lives in PlayerPrefs keys, and the promo position lives in a
 * static counter.
 */
using UnityEngine;
using System;

public class InAppManager: MonoBehaviour {

	/// <summary>
	/// PlayerPrefs key that showPromoPurchase reads; 0 means the all-aircraft bundle is not owned,
	/// so it may be offered.
	/// </summary>
	public static String OWN_ALL_AIRCRAFTS = "OWN_ALL_AIRCRAFTS";
	public static String SHOW_PROMO_CTRL = "SHOW_PROMO_CTRL";

	/// <summary>
	/// Promo rotation position; it lives only in memory, not in PlayerPrefs, and grows by one on
	/// every showPromoPurchase call.
	/// </summary>
	private static int promoIndex = 0;

	/// <summary>
	/// Prefab names passed to MainMenuController.aircraftPurchased; "OWN" plus a name is also read
	/// as a PlayerPrefs ownership key, as with the 747 promo check.
	/// </summary>
	public static String PREFAB_NAME_A320 = "A320";
	public static String PREFAB_NAME_ANTONOV12 = "Antonov-12";
	public static String PREFAB_NAME_ANTONOV24 = "Antonov-24";
	public static String PREFAB_NAME_ANTONOV_MILITAR = "Antonov-Militar";
	public static String PREFAB_NAME_BAE_147 = "BAE 147";
	public static String PREFAB_NAME_BEECH_MUSKETEER = "Beech Musketeer";
	public static String PREFAB_NAME_BOEING_747 = "Boeing 747-400";
	public static String PREFAB_NAME_BOEING_707 = "Boeing707";
	public static String PREFAB_NAME_BOEING_757 = "Boeing757";
	public static String PREFAB_NAME_CESSNA172 = "Cessna172";
	public static String PREFAB_NAME_F18 = "F-18";
	public static String PREFAB_NAME_F22 = "F-22";
	public static String PREFAB_NAME_F86 = "F-86 Saber";
	public static String PREFAB_NAME_LEARJET60XR = "Learjet60xr";
	public static String PREFAB_NAME_MIG29 = "Mig29";
	public static String PREFAB_NAME_SU35 = "SU-35";

	void Awake () {
		// Subscribes to a static event, so every rewarded-ad finish reaches this instance's
		// handler.
		TGMediation.onRewardedFinish += onRewardedFinish;
	}

	public void onRewardedFinish () {
		// Each rewarded ad asks for one unit of gas, subject to the balance check in UpdateGas.
		UpdateGas (1);
	}
	
	// Use this for initialization
	void Start () {
	}

	static int currentBlackberryProductIndex	= -1;

	static void getBlackberryProductPrice() {
	}

	/// <summary>
	/// Chooses the offer from promoIndex % 3: 0 is buy-all, 1 is the commercial pack, 2 is the 747.
	/// An owned offer is skipped for that call without trying another, e.g. promoIndex 4 gives 1
	/// and offers the commercial pack only if OWN_COMERCIAL_PACK is 0.
	/// </summary>
	public static void showPromoPurchase () {
		// The SHOW_PROMO_CTRL flag is reset to 0 every time a promo is attempted, whether or not a
		// purchase starts.
		PlayerPrefs.SetInt(SHOW_PROMO_CTRL, 0);

		if (promoIndex % 3 == 0 && PlayerPrefs.GetInt(OWN_ALL_AIRCRAFTS) == 0) {
			//Se ofrece al todo en uno si no lo tiene
			Unibiller.initiatePurchase (Unibiller.AllPurchasableItems[UnibillController.IAP_PROMO_BUY_ALL].Id, String.Empty);
		} else if (promoIndex % 3 == 1 && PlayerPrefs.GetInt(UnibillController.OWN_COMERCIAL_PACK) == 0) {
			//Se ofrece la comercial si no lo tiene
			Unibiller.initiatePurchase (Unibiller.AllPurchasableItems[UnibillController.IAP_PROMO_COMERCIAL_AIRPLANE].Id, String.Empty);
		} else if (promoIndex % 3 == 2 && PlayerPrefs.GetInt("OWN" + InAppManager.PREFAB_NAME_BOEING_747)  == 0) {
			//Se ofrece el 747 si no lo tiene
			Unibiller.initiatePurchase (Unibiller.AllPurchasableItems[UnibillController.IAP_PROMO_B747].Id, String.Empty);
		}

		// Advances even when nothing was offered, so the next call moves on to the next offer.
		promoIndex++;
	}

	//Called from outside
	public static void initiatePurchase(String itemId) {
		// Starts the In App Purchase Flow.
		Unibiller.initiatePurchase (itemId, String.Empty);
	}

	//Used for debug in editor
	public static void amemberOwnProduct(String itemId) {
		// Runs the completion logic directly, with no store involved.
		finished (itemId);
	}
	
	public static void blackberryReceivedPrice() {
		getBlackberryProductPrice();
	}
	
	public static void blackberryReceivedPriceFailed() {
		getBlackberryProductPrice();
	}	

	//From Blackberry In app purchase
	public static void finishedBlackBerry(String itemId) {
		// Each underscore becomes a dot before the Id is matched against the catalogue Ids, e.g.
		// "a_b" becomes "a.b".
		itemId = itemId.Replace("_", ".");
		finished (itemId);
	}
	
	//Called from outside
	public static void finished(String itemId) {
		// Ids are compared by catalogue index in a fixed order, and only the first matching branch
		// runs. MainMenuController.sharedInstance() is used without a null check, so this must be
		// called while that instance exists.
		if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_NO_ADS].Id) {
			TGMediation.PurchaseRemoveAds();
			// Shows the OWN_AIRCRAFT child sprite on the remove-ads button to mark the purchase as
			// owned.
			UISprite activeIcon	= MainMenuController.sharedInstance().buttonRemoveADs.transform.FindChild(MainMenuController.OWN_AIRCRAFT).GetComponent<UISprite>();
			activeIcon.enabled	= true;
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_CEZNA].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_CESSNA172);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_BEACH_B].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BEECH_MUSKETEER);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_LEEJET_60].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_LEARJET60XR);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_BOING_757].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BOEING_757);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_BOING707].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BOEING_707);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_B747].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BOEING_747);
			// Buying the 747 also sets INFINITY_FUEL to 1.
			PlayerPrefs.SetInt("INFINITY_FUEL", 1);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_ARBUS_320].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_A320);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AV_24].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_ANTONOV24);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AV_12].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_ANTONOV12);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AERO_147].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BAE_147);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_RS_35].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_SU35);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_MG_29].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_MIG29);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_FIGHTER_22].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_F22);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_FIGHTER_18].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_F18);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_FIGHTER_86].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_F86);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_AV_GUN].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_ANTONOV_MILITAR);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_SMALL].Id) {
			MainMenuController.sharedInstance().aircraftPackPurchased("Small");
			// Every pack purchase sets INFINITY_FUEL as well as unlocking its aircraft.
			PlayerPrefs.SetInt("INFINITY_FUEL", 1);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_COMERCIAL].Id) {
			MainMenuController.sharedInstance().aircraftPackPurchased("Comercial");
			PlayerPrefs.SetInt("INFINITY_FUEL", 1);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_CARGO].Id) {
			MainMenuController.sharedInstance().aircraftPackPurchased("Cargo");
			PlayerPrefs.SetInt("INFINITY_FUEL", 1);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PCK_ARMY].Id) {
			// The army pack Id maps to the pack name "Jet".
			MainMenuController.sharedInstance().aircraftPackPurchased("Jet");
			PlayerPrefs.SetInt("INFINITY_FUEL", 1);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PROMO_B747].Id) {
			MainMenuController.sharedInstance().aircraftPurchased(PREFAB_NAME_BOEING_747);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PROMO_COMERCIAL_AIRPLANE].Id) {
			MainMenuController.sharedInstance().aircraftPackPurchased("Comercial");
			PlayerPrefs.SetInt("INFINITY_FUEL", 1);
		}
		else if(itemId == Unibiller.AllPurchasableItems [UnibillController.IAP_PROMO_BUY_ALL].Id) {
			MainMenuController.sharedInstance().aircraftAllAircraftPurchased();
			// Calls finished again with the no-ads Id so the remove-ads branch also runs; that
			// nested call also runs its own rating prompt.
			finished (Unibiller.AllPurchasableItems [UnibillController.IAP_NO_ADS].Id); //Para sacar ADS ademas
			PlayerPrefs.SetInt("INFINITY_FUEL", 1);
		}
		//Gas
		else {
			// Reached by any Id not matched above, such as the coin and gas items; no balance is
			// credited here, only the labels are refreshed.
			MainMenuController.sharedInstance().updateLabelAvailableMoneyAndGas();
		}

		// A rating prompt follows every completed purchase handled here, when an AppRate instance
		// exists.
		if (AppRate.SharedInstance() != null) {
			AppRate.SharedInstance().AskForRate();
		}
	}

	/// <summary>
	/// Cancelled and failed purchases end here and change nothing.
	/// </summary>
	public static void failed(String itemId) {
	}

	/// <summary>
	/// Credits gasAmount only if the balance would stay at or below 10, otherwise credits 1. For
	/// example, a balance of 8 with gasAmount 3 fails 8 &lt;= 7 and gives 9; a balance of 7 gives
	/// 10.
	/// </summary>
	public static void UpdateGas (int gasAmount) {
		//Chequeo de que no se compre mas de lo permitido
		if (Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS) <= 10 - gasAmount) {
			Unibiller.CreditBalance (UnibillController.CURRENCY_GAS, (decimal)gasAmount);
		} else {
			Unibiller.CreditBalance (UnibillController.CURRENCY_GAS, (decimal)1);
		}

		MainMenuController.sharedInstance().updateLabelAvailableMoneyAndGas();
	}

}
