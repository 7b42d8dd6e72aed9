/*
 * UI click handlers that each start an in-app purchase through InAppManager. Each uses the Id of
 * the Unibiller item at one of UnibillController's index constants: five money amounts and one gas
 * item.
 */
using UnityEngine;

public class MoneyPurchase : MonoBehaviour {



	public void onButton5000Clicked () {
		// The constant picks the item by its position in AllPurchasableItems, so catalogue order
		// decides which product is bought.
		InAppManager.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_5000].Id);
	}
	public void onButton12000Clicked () {

		InAppManager.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_12000].Id);

	}
	public void onButton25000Clicked () {

		InAppManager.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_25000].Id);
		
	}
	public void onButton65000Clicked () {

		InAppManager.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_65000].Id);
		
	}
	public void onButton140000Clicked () {

	
		InAppManager.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_140000].Id);
		
	}

	public void onButtonGasClicked () {
		
		
		InAppManager.initiatePurchase(Unibiller.AllPurchasableItems[UnibillController.IAP_GAS].Id);
		
	}


}
