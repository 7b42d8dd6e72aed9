/*
 * Persistent object that starts Unibill, hooks its events and forwards purchase outcomes to
 * InAppManager. If the inventory resource is missing, it disables itself before hooking or
 * initialising anything. Once the biller is ready, it waits for a MainMenuController instance,
 * polling every second if needed, then sets isBillerReady and has the menu refresh its prices.
 */
using UnityEngine;
using System;

public class UnibillController : MonoBehaviour {

	public static String OWN_SMALL_PACK = "OWN_SMALL_PACK";
	public static String OWN_COMERCIAL_PACK = "OWN_COMERCIAL_PACK";
	public static String OWN_CARGO_PACK = "OWN_CARGO_PACK";
	public static String OWN_ARMY_PACK = "OWN_ARMY_PACK";

	public static String CURRENCY_GAS = "Gas";

	/// <summary>
	/// Each is a position in Unibiller.AllPurchasableItems, so the values must follow the order of
	/// the items there.
	/// </summary>
	public static int IAP_5000			= 0;
	public static int IAP_12000			= 1;
	public static int IAP_25000			= 2;
	public static int IAP_65000			= 3;
	public static int IAP_140000		= 4;
	public static int IAP_GAS			= 5;
	public static int IAP_NO_ADS		= 6;
	public static int IAP_CEZNA			= 7;
	public static int IAP_BEACH_B		= 8;
	public static int IAP_LEEJET_60		= 9;
	public static int IAP_BOING_757		= 10;
	public static int IAP_BOING707		= 11;
	public static int IAP_B747			= 12;
	public static int IAP_ARBUS_320		= 13;
	public static int IAP_AV_24			= 14;
	public static int IAP_AV_12			= 15;
	public static int IAP_AERO_147		= 16;
	public static int IAP_RS_35			= 17;
	public static int IAP_MG_29			= 18;
	public static int IAP_FIGHTER_22	= 19;
	public static int IAP_FIGHTER_18	= 20;
	public static int IAP_FIGHTER_86	= 21;
	public static int IAP_AV_GUN		= 22;
	public static int IAP_PCK_SMALL		= 23;
	public static int IAP_PCK_COMERCIAL = 24;
	public static int IAP_PCK_ARMY		= 25;
	public static int IAP_PCK_CARGO		= 26;
	public static int IAP_PROMO_COMERCIAL_AIRPLANE = 27;
	public static int IAP_PROMO_B747		= 28;
	public static int IAP_PROMO_BUY_ALL	= 29;

	/// <summary>
	/// Set only after the menu has been told to refresh its prices.
	/// </summary>
	public static bool isBillerReady = false;

	void Awake () {

	}

	// Use this for initialization
	void Start () {
		// Kept across scene loads so the event handlers stay alive.
		DontDestroyOnLoad(gameObject);

		//Fix Blackberry null referenc
		if (Resources.Load("unibillInventory.json") == null) {
			// Without the inventory, nothing is subscribed and Unibill is never initialised, so no
			// purchase callbacks arrive.
			gameObject.SetActive (false);
			return;
		}

		// Handlers are attached before Initialise so that the ready event is not missed.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseComplete += onPurchased;

		Unibiller.Initialise();
	}

	void onBillerReady(UnibillState state) {
		if (MainMenuController.sharedInstance () != null) {
			isBillerReady = true;
			MainMenuController.sharedInstance().updatePrice();
		} else {
			// Polls updatePrice every second, starting after one second, until the menu exists.
			InvokeRepeating ("updatePrice", 1f, 1);
		}
	}

	void updatePrice () {
		if (MainMenuController.sharedInstance () != null) {
			isBillerReady = true;
			MainMenuController.sharedInstance().updatePrice();
			// Stops the polling after the first successful refresh.
			CancelInvoke ("updatePrice");
		}
	}

	void onTransactionsRestored (bool success) {
		Debug.Log("Transactions restored.");
	}
	
	void onPurchased(PurchasableItem item) {
		Debug.Log("Purchase OK: "+item.Id);
		Debug.Log(String.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));
		
		// Forwards only the Id; InAppManager.finished decides the effect.
		InAppManager.finished (item.Id);
	}
	
	void onCancelled(PurchasableItem item) {
		Debug.Log("Purchase cancelled: "+item.Id);

		// Cancellation and failure both go to InAppManager.failed.
		InAppManager.failed (item.Id);
	}
	
	void onFailed(PurchasableItem item) {
		Debug.Log("Purchase failed: "+item.Id);

		InAppManager.failed (item.Id);
	}

}
