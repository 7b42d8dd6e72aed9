using UnityEngine;

public class JoystickRotation : MonoBehaviour {

	public float maxRotation = 45.0f, maxPitch;

	Vector3 pitchPos, rotationPos;

	// Use this for initialization
	void Start () {
		rotationPos = transform.localEulerAngles;
		pitchPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Stick x turns about local y and stick y about local z, both added to the angles read in
		// Start.
		transform.localEulerAngles = new Vector3(rotationPos.x, rotationPos.y + maxRotation*JoystickManche.axis.x, rotationPos.z + maxPitch*JoystickManche.axis.y);
	}
}
