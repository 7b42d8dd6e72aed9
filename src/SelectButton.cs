/*
 * Shows or hides its selection indicator on selected and deselected.
 */
using UnityEngine;

public class SelectButton : MonoBehaviour {

	public GameObject selectionIndicator;

	public void selected() {
		
		selectionIndicator.SetActive(true);
	}
	
	public void deselected () {
		selectionIndicator.SetActive(false);
	}
}
