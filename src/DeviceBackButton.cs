/*
 * On mobile players, the Escape key (the device back button) either quits the application or sends
 * functionTarget to targetObject.
 */
using UnityEngine;

public class DeviceBackButton : MonoBehaviour {

	public enum Action {
		exit,
		custom,
	}
	
	public Action action = Action.exit;
	public GameObject targetObject;
	public string functionTarget;	
	private bool blocked = false;
	
	private void performAction () {

		switch (action) {
			case Action.exit:
				Application.Quit();
				break;
			case Action.custom:
				targetObject.SendMessage(functionTarget);
				break;
		}
		
		
	}
	
	void Update () {
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.WP8Player ||
			Application.platform == RuntimePlatform.BB10Player) {
		
			// The blocked flag makes a held key fire only once; it resets only on a frame where
			// Escape is up.
			if (Input.GetKey(KeyCode.Escape) && blocked == false) {
				blocked = true;
				performAction();
			} else if (Input.GetKey(KeyCode.Escape) == false) {
				blocked = false;				
			}
		}
	}
}
