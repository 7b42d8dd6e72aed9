/*
 * Raises and lowers the landing gear on the g key or on the static changeState request, ignoring
 * input while the Gear clip is still playing. Each toggle flips the static gearDown and plays the
 * clip forward or backward from the matching end, depending on invert. It plays a sound and
 * enables the WheelColliders under the aircraft's Wheels child only while the gear is down.
 */
using UnityEngine;

public class GearControl : MonoBehaviour {
	public static bool changeState;

	public static bool gearDown = true;
	bool animating;
	public static float animationTime = 1;

	Aircraft aircraft;

	public bool invert;
	public float animationSpeed = 1;

	WheelCollider[] wheels;

	// Use this for initialization
	void Start () {
		// Example: a 2 s clip at animationSpeed 0.5 gives 4 s.
		animationTime = animation["Gear"].length/animationSpeed;	

		if(invert){
			animation["Gear"].normalizedTime = 0f;
			// Speed 100 makes the clip reach its end pose almost at once.
			animation["Gear"].speed = 100;
			animation.Play("Gear");
		}

		gearDown = true;
	}

	// Update is called once per frame
	void LateUpdate () {
	
		// && binds tighter than ||, so both the key and the request need !animating.
		if(Input.GetKeyDown("g") && !animating || changeState && !animating)
		{
			gearDown = !gearDown;
			changeState = false;
			if(ReplayManager.sharedInstance() != null)
				ReplayManager.sharedInstance().landingGear = 1;

			if(gearDown){
				// Without invert, lowering plays the clip backward from its end and raising plays
				// it forward from its start.
				animation["Gear"].normalizedTime = !invert ? 1f : 0;
				animation["Gear"].speed = !invert ? -animationSpeed : animationSpeed;
			}else{
				animation["Gear"].normalizedTime = !invert ? 0f : 1;
				animation["Gear"].speed = !invert ? animationSpeed : -animationSpeed;
			}


			audio.volume = 2.0f;
			audio.Play();
			animating = true;
			animation.Play("Gear");
			Invoke("Unblock",animation["Gear"].length/animationSpeed);

			if(wheels != null && wheels.Length > 0)
			{
				foreach(WheelCollider wheel in wheels)
				{
					wheel.enabled = gearDown;
				}
			}
		}else{
			// A request made during the animation is dropped, not queued.
			changeState = false;
		}	

		if(aircraft == null){
			aircraft = FindObjectOfType<Aircraft>();

			// The wheels are only found after the first LateUpdate, so a toggle on that frame does
			// not change the colliders.
			Transform pivoWheels = aircraft.transform.FindChild("Wheels");
			wheels = pivoWheels.GetComponentsInChildren<WheelCollider>();
		}
	}

	public void Unblock(){
		animating = false;
	}
}
