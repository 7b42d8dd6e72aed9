/*
 * Toggles the help menu with the H key, ignoring presses within five frames of the last toggle;
 * helpExit only hides it.
 */
using UnityEngine;

public class HelpMenuController : MonoBehaviour {
	int ctd;
	public GameObject helpMenu;


	public void helpExit(){
		helpMenu.SetActive (false);
	}

	void Update () 
	{
		ctd++;
		if(Input.GetKeyDown(KeyCode.H) && ctd > 5)
		{
			ctd = 0;
			helpMenu.SetActive(!helpMenu.activeInHierarchy);
		}


	}
}
