/*
 * Turns taps or clicks into messages. A ray from the camera through the screen point picks the
 * first listed Button whose transform was hit. That button's target then receives its function
 * name by SendMessage, with the Button passed as the argument when withSender is set.
 */
using UnityEngine;

public class ButtonsController : MonoBehaviour {
	
	public Camera currentCamera;	
	public Button [] listOfButtons;
	public bool withSender = false;
	public GameObject clickSoundPrefab;
	
	#region PRIVATE_STUFF
	private Ray ray;
	private RaycastHit raycastHit;
	#endregion
	
	
	void Start () {

	}
	
	private void playClickSound () {
		if (clickSoundPrefab != null) {
			// The sound object is destroyed after one second, so longer clips are cut off.
			GameObject newSound = Instantiate(clickSoundPrefab ,Vector3.zero, Quaternion.identity) as GameObject;
			Destroy(newSound, 1f);	
		}
	}
	
	public bool processTouch (Vector2 point) {
		ray = currentCamera.ScreenPointToRay(point);	
		
		if (Physics.Raycast(ray.origin, ray.direction, out raycastHit)) {
			foreach (Button currentButton in listOfButtons) {
				if (currentButton.transform == raycastHit.transform) {
					if (withSender == false) {
						// The "nosound" tag suppresses only the click sound; the message is still
						// sent.
						if (currentButton.customTag != "nosound") {
							playClickSound();
						}
						currentButton.target.SendMessage(currentButton.targetFunction);
					} else {
						if (currentButton.customTag != "nosound") {
							playClickSound();
						}
						currentButton.target.SendMessage(currentButton.targetFunction, currentButton);
					}
					return true;
				}	
			}
		}
		return false;
	}
	
	private void touchMonitorMobile () {
		// Only touches that have just begun count, and the loop stops after the first one that
		// hits a button.
		foreach (Touch currentTouch in Input.touches) {
			if (currentTouch.phase == TouchPhase.Began) {
				if (processTouch (currentTouch.position)) {
					return;
				}
			}
		}
		
	}

	
	private void touchMonitorDefault () {
		if (Input.GetMouseButtonDown (0)) {
			processTouch (Input.mousePosition);
		}
	}
	
	
	void Update () {
		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.WindowsEditor) {
			
			touchMonitorMobile();
		
		} else {
			touchMonitorDefault();
		}
		
		
	}
	
}
