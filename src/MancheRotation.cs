/*
 * Moves the control stick from JoystickManche.axis. The x axis sets a rotation along axisRotation
 * scaled by maxRotation. The y axis either sets a rotation along axisPitch scaled by maxPitch or
 * slides the stick from its start position along axisPitch.
 */
using UnityEngine;

public class MancheRotation : MonoBehaviour {

	public Vector3 axisRotation, axisPitch;
	public float maxRotation = 45.0f, maxPitch;
	public bool pitchIsRotation;
	public bool doRotation = true;
	public bool doPitch = true;

	Vector3 pitchPos;

	// Use this for initialization
	void Start () {
		pitchPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(doRotation){
			// The angles are absolute, not added to the starting rotation. Example: axisRotation
			// (0,0,1), maxRotation 45 and axis.x -0.5 give z = -22.5.
			transform.localEulerAngles = new Vector3(maxRotation*( axisRotation.x * JoystickManche.axis.x), maxRotation*(axisRotation.y * JoystickManche.axis.x), maxRotation*(axisRotation.z * JoystickManche.axis.x));
		}

		if(doPitch){
			if(pitchIsRotation){
				// This replaces all the angles set above, so with both options on only the pitch
				// rotation applies.
				transform.localEulerAngles = new Vector3(maxPitch*(axisPitch.x * JoystickManche.axis.y), maxPitch*(axisPitch.y * JoystickManche.axis.y), maxPitch*(axisPitch.z * JoystickManche.axis.y));
			}else{
				transform.localPosition = new Vector3(pitchPos.x + axisPitch.x * maxPitch*JoystickManche.axis.y, pitchPos.y + axisPitch.y * maxPitch*JoystickManche.axis.y, pitchPos.z + axisPitch.z*maxPitch*JoystickManche.axis.y );
			}
		}
	}
}
