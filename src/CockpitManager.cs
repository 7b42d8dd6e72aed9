/*
 * Switches the aircraft between exterior and cockpit view by polling the static
 * CockpitCam.cockpitCamIsActive. In cockpit view the aircraft's Model child is reparented to this
 * object and the CameraCockpit camera is enabled and turned to CockpitCam.eulerLocalRotation.
 * Otherwise Model goes back under the aircraft with zeroed local position and rotation, and the
 * camera is disabled. The Aircraft, Model and CameraCockpit lookups happen on the first frame, and
 * the view is handled from the next frame on.
 */
using UnityEngine;

public class CockpitManager : MonoBehaviour {

	Aircraft aircraft;
	Transform models;
	Transform cam;
	public GameObject[] inactives;
	public GameObject[] actives;
	Light[] modelLights;

	int ctd;

	bool oldState;

	// Use this for initialization
	void Start () {
		oldState = CockpitCam.cockpitCamIsActive;
	}
	
	// Update is called once per frame
	void Update () {
		if(aircraft == null){
			aircraft = FindObjectOfType(typeof(Aircraft)) as Aircraft;
			
			models = aircraft.transform.FindChild("Model");
			cam = models.transform.FindChild("CameraCockpit");
		}else{
			if(cam == null)
				return;
			
			if(CockpitCam.cockpitCamIsActive != oldState)
			{
				oldState = CockpitCam.cockpitCamIsActive;
				// Resetting ctd makes enableDesable run only on the first frame after a switch.
				// Because ctd starts at 0, it also runs once for the initial view.
				ctd = 0;
			}
			
			if(CockpitCam.cockpitCamIsActive){
				if(ctd == 0)
					enableDesable(false);
				
				models.parent = transform;
				models.position = transform.position;
				
				cam.gameObject.camera.enabled = true;
				
				cam.gameObject.camera.transform.localEulerAngles = CockpitCam.eulerLocalRotation;
			}else{
				if(ctd == 0)
					enableDesable(true);
				
				models.parent = aircraft.transform;
				models.transform.localPosition = Vector3.zero;
				models.transform.localRotation = Quaternion.identity;
				
				cam.gameObject.camera.enabled = false;
			}
			
			ctd++;
		}
	}
	
	/// <summary>
	/// true shows the inactives and the model lights and turns off the cockpit cameras. false does
	/// the opposite.
	/// </summary>
	public void enableDesable(bool state){
		foreach(GameObject obj in inactives){
			obj.SetActive(state);
		}
		
		foreach(GameObject obj in actives){
			obj.SetActive(!state);
		}
		
		// The lights are collected once and cached, so lights added to the model later are not
		// toggled.
		if(modelLights == null || modelLights.Length == 0){
			modelLights = models.GetComponentsInChildren<Light>();
		}
		
		foreach(Light light in modelLights){
			light.gameObject.SetActive(state);
		}
		Camera[] cams = cam.GetComponentsInChildren<Camera>();
		
		// This covers every camera under CameraCockpit, itself included.
		foreach(Camera c in cams){
			c.enabled = !state;
		}
	}
}
