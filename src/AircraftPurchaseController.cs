/*
 * Tracks which aircraft the player owns and sells them for the "F.S. Points" currency. Ownership
 * is stored in PlayerPrefs as "OWN" plus an aircraft name set to 1, alongside a flag for owning
 * every aircraft, and two aircraft are treated as free. A failed Unibiller debit starts a
 * real-money purchase sized to the shortfall.
 */
using UnityEngine;
using System.Collections;

public class AircraftPurchaseController : MonoBehaviour {

	#region PRIVATE_VARIABLES
	/// <summary>
	/// Built lazily by setFreeAppsAndPack, so every reader calls that first.
	/// </summary>
	private string [] listOfFreeAircrafts = null;
	#endregion
	
	#region SINGLETON
	private static AircraftPurchaseController instance;
	
	/// <summary>
	/// The last component to run Awake becomes the shared instance; sharedInstace returns null
	/// before any Awake.
	/// </summary>
	private void Awake () {
		instance = this;
		
	}
	#endregion

	private static string CURRENCY_MONEY = "F.S. Points"; 
	private static string CURRENCY_GAS = "Gas"; 

	void Start () {
	}
	
	private void setFreeAppsAndPack ()
	{

		if (listOfFreeAircrafts == null) 
		{
			listOfFreeAircrafts = new string [2];
			listOfFreeAircrafts[0] = "Cessna172";
			listOfFreeAircrafts[1] = "Learjet60xr";

		}
	}
	
	public static AircraftPurchaseController sharedInstace () {
		return instance;
	}

	public bool isFree (string airgraftType)
	{
		setFreeAppsAndPack();
		
		for (int i = 0; i < listOfFreeAircrafts.Length; i ++) {
			if (airgraftType == listOfFreeAircrafts[i]) {
				return true;
			}
		}

		return false;
	}
	

	
	/// <summary>
	/// Checks from broadest to most specific: the own-all flag, the free list, then per-plane keys
	/// under both the object name and the prefab name.
	/// </summary>
	public bool ownAircraft (MissionPlane missionPlane) {
		
		if (PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS) == 1) {
			return true;
		}

		setFreeAppsAndPack();

		for (int i = 0; i < listOfFreeAircrafts.Length; i ++) {
			if (missionPlane.prefabName == listOfFreeAircrafts[i]) {

				return true;
			}
		}

		

		if (PlayerPrefs.GetInt("OWN" + missionPlane.name) == 1) {

			
			return true;
		}
		
		return PlayerPrefs.GetInt("OWN" + missionPlane.prefabName) == 1;
	}

	/// <summary>
	/// Buys the first purchasable item whose description, parsed as an integer amount, exceeds the
	/// shortfall; for example, missing 150 with items of 100 and 500 picks 500, and nothing starts
	/// if no item is large enough.
	/// </summary>
	private void openIPA (decimal missingMoney) {
		for (int i = 0; i < Unibiller.AllPurchasableItems.Length; i ++) {
			int amount = int.Parse(Unibiller.AllPurchasableItems[i].description);
			if (missingMoney < amount) {
				InAppManager.initiatePurchase(Unibiller.AllPurchasableItems[i].Id);
				return;
			}
		}
	}

	private void savePurchasedPack (ArrayList aircraftPack) {

		foreach (MissionPlane missionPlane in aircraftPack) {
						PlayerPrefs.SetInt("OWN" + missionPlane.prefabName, 1);
				}
	}
	
	public void aircraftPackPurchased(ArrayList aircraftPack) {
		savePurchasedPack(aircraftPack);
	}

	/// <summary>
	/// Marks each plane in the pack as owned only when the debit succeeds; otherwise it returns
	/// false after starting a top-up purchase.
	/// </summary>
	public bool buyAircraftPack(ArrayList aircraftPack, int price) {
		if (Unibiller.DebitBalance(CURRENCY_MONEY, price)) {
			savePurchasedPack(aircraftPack);
			return true;
		} else {
			openIPA (price - Unibiller.GetCurrencyBalance(CURRENCY_MONEY));
			return false;
		}
	}
	
	public void aircraftPurchased (string airgraftName) {
		PlayerPrefs.SetInt("OWN" + airgraftName, 1);
	}
	
	public void aircraftAllAircraftPurchased () {
		PlayerPrefs.SetInt(InAppManager.OWN_ALL_AIRCRAFTS, 1);
		PlayerPrefs.Save();
	}
	
	public bool buyAircraft (string airgraftName, int price) {
		
		if (Unibiller.DebitBalance(CURRENCY_MONEY, price)) {
			PlayerPrefs.SetInt("OWN" + airgraftName, 1);
			return true;
		} else {
			openIPA (price - Unibiller.GetCurrencyBalance(CURRENCY_MONEY));
			return false;
		}
	}

}
