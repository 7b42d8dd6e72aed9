/*
 * Moves the throttle lever from its start pose along axisThrottle in proportion to
 * ThrottleController.actualThrottle. It rotates or slides the lever depending on
 * throttleIsRotation.
 */
using UnityEngine;

public class ThrottleMovement : MonoBehaviour {

	public Vector3 axisThrottle;
	public float fullThrottle;
	public bool throttleIsRotation;

	Vector3 throttlePos, throttleRotation;

	// Use this for initialization
	void Start () {
		throttlePos = transform.localPosition;
		throttleRotation = transform.localEulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		if(throttleIsRotation){
			// Example: fullThrottle 30, axisThrottle (1,0,0) and actualThrottle 0.5 add 15 degrees
			// to the starting x angle.
			transform.localEulerAngles = new Vector3(throttleRotation.x + fullThrottle*(axisThrottle.x*ThrottleController.actualThrottle), throttleRotation.y +fullThrottle*(axisThrottle.y*ThrottleController.actualThrottle), throttleRotation.z + fullThrottle*(axisThrottle.z*ThrottleController.actualThrottle));
		}else{
			// The offset is added to the position stored in Start, so it does not build up from
			// frame to frame.
			transform.localPosition = new Vector3(throttlePos.x + axisThrottle.x*fullThrottle*ThrottleController.actualThrottle,throttlePos.y + axisThrottle.y*fullThrottle*ThrottleController.actualThrottle, throttlePos.z + axisThrottle.z*fullThrottle*ThrottleController.actualThrottle);
		}
	}
}
