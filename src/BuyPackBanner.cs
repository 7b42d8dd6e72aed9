/*
 * Every animationInterval seconds, steps through the buttons and sends each one OnClick in turn.
 */
using UnityEngine;

public class BuyPackBanner : MonoBehaviour {
	
	public GameObject [] listOfButtons;
	public int animationInterval = 1;
	
	private int indexOfListOfButtons = 0;

	void Start () {
		InvokeRepeating("animateBanner", animationInterval, animationInterval);
	}
	
	private void animateBanner () {
		// The index is incremented before use, so the first tick hits index 1; with three buttons
		// the order is 1, 2, 0, 1.
		indexOfListOfButtons ++;
		if (indexOfListOfButtons == listOfButtons.Length) {
			indexOfListOfButtons = 0;
		}
		
		listOfButtons[indexOfListOfButtons].SendMessage("OnClick");

	}

}
