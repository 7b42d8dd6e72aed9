/*
 * Keeps the screen awake, then after one second grants starting currency once. It then loads the
 * tutorial when TO_LOAD is empty, else the main menu, through the Loading scene.
 */
using UnityEngine;

public class SplashController : MonoBehaviour {
	
	void Awake () {

	}
	
	void initGas() {
		
		// GAS_INITIATED reads 0 until it is stored, so the grant runs only until this flag is
		// saved.
		if (PlayerPrefs.GetInt("GAS_INITIATED") == 0) {
			Unibiller.CreditBalance("F.S. Points", 500);
			Unibiller.CreditBalance("Gas", 10);
			PlayerPrefs.SetInt("GAS_INITIATED", 1);
		}

	}
		
	void Start () {
		Screen.sleepTimeout = -1;
		
		Screen.sleepTimeout = -1;

		Invoke("loadGame", 1);
	}
	
	void loadGame () {
		
		initGas();
		
		string toLoad = "" + PlayerPrefs.GetString("TO_LOAD");
		
		if(toLoad == null || toLoad.Length == 0) {
		
			AudioListener.pause = true;
			PlayerPrefs.SetString("TO_LOAD", "Tutorial");
			PlayerPrefs.Save();
			Application.LoadLevel("Loading");
		} else {
			
			PlayerPrefs.SetString("TO_LOAD", "MainMenu");
			PlayerPrefs.Save();
			Application.LoadLevel("Loading");
		}
	}
}
