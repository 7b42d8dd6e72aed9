/*
 * Handles the offer panel: watching a rewarded video or buying the gas item starts that action and
 * then hides the panel, and close only hides it.
 */
using UnityEngine;

public class OfferController : MonoBehaviour {
	
	public GameObject offerPanel;
	
	public GameObject[] listOfBanners;
	
	static OfferController instance;
	
	string productId;
	
	void Awake () {
		instance = this;
	}
	
	public void WhatchVideo () {
		TGMediation.ShowRewarded();		
		OnCloseButtonClicked();
	}

	public void OnButtonBuyNowClicked () {
		InAppManager.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_GAS].Id);
		
		OnCloseButtonClicked();
	}

	public void OnCloseButtonClicked () {
		offerPanel.SetActive(false);
	}
	
}
