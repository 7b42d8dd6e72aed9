using UnityEngine;

public class JoystickRotation : MonoBehaviour {

	public float maxRotation = 45.0f, maxPitch;

	Vector3 pitchPos, startEulerAngles;

	// Use this for initialization
	void Start () {
		startEulerAngles = transform.localEulerAngles;
		pitchPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Stick x turns about local y and stick y about local z, both added to the angles read in
		// Start.
		transform.localEulerAngles = new Vector3(startEulerAngles.x, startEulerAngles.y + maxRotation*JoystickManche.axis.x, startEulerAngles.z + maxPitch*JoystickManche.axis.y);
	}
}
