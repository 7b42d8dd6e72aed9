/*
 * Fills the pack price label from the store catalogue, with plain fallback text while the biller
 * is not ready.
 */
using UnityEngine;

public class PopUpBuyPackController : MonoBehaviour {


	public Camera popupCamera;	
	public GameObject popUpBuyAircraft;
	
	public UILabel labelAircraftName;
	public UILabel labelPackName;
	public UILabel labelListOfAircraft;
	public UILabel labelAircraftPrice;
	public UILabel labelPackPrice;
	
	public GameObject packSmall;
	public GameObject packComercial;
	public GameObject packCargo;
	public GameObject packJet;
	
	GameObject aircraftCamera;
	MainMenuController mainMenuController;
	
	GameObject lastPack;
	
	void Start () {
		mainMenuController = gameObject.GetComponent<MainMenuController>();
	}
	
	public void onButtonClosePopUpClicked () {

	}
	
	/// <summary>
	/// Matching is a case-insensitive substring test on item names and the loop never stops early,
	/// so the last matching item sets the label; e.g. pack "jet" matches any item with "Jet" in its
	/// name.
	/// </summary>
	public void updatePackPrice (string pack) {
		if (UnibillController.isBillerReady) {
			for (int i=0; i<Unibiller.AllPurchasableItems.Length; i++) {
				if (Unibiller.AllPurchasableItems[i].name.ToLower().Contains(pack.ToLower())) {
					labelPackPrice.text = Unibiller.AllPurchasableItems[i].localizedPriceString;
				}
			}
		} else {
			labelPackPrice.text = "Buy Pack";	
		}
	}
	
	public void onLockedLevelClicked (MissionPlane missionPlane) {
		
	}

}
