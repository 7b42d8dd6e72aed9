/*
 * Closing the buy-more-money pop-up returns to the main panel through the MainMenuController on
 * the same object.
 */
using UnityEngine;

public class PopUpBuyMoreMoneyController : MonoBehaviour {

	public GameObject popUpBuyMoreMoney;
	public GameObject buttonClose;
	
	MainMenuController mainMenuController;
	
	void Start () {
		mainMenuController = gameObject.GetComponent<MainMenuController>();		
	}
	

	public void onButtonClosePopUpClicked () {
		mainMenuController.showMainPanel();
	}
}
