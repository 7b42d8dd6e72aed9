using UnityEngine;

// remove the annoyng camera shake caused by external rendering of aircraft.
// it means aircraft is rendered after the camera position is updated
public class CameraUnshake : MonoBehaviour {
	#region PRIVATE VARIABLES 

	private Aircraft aircraft;
	private Vector3 goalPos;
	#endregion

	public Vector3 offset = new Vector3 (0.0f, 2.5f, -5.0f);

	public float moveSpeed = 1f;
	public float turnSpeed = 1f;


	void Start() {

	}

	/// <summary>
	/// Snaps position and rotation to the aircraft on every fixed step, with no smoothing.
	/// </summary>
	void FixedUpdate() {
		if (aircraft == null) {
			// Skips the step that finds the aircraft, so following starts on the next step.
			aircraft = FindObjectOfType(typeof(Aircraft)) as Aircraft;
			return;
		}

		// position
		transform.position = aircraft.transform.position;
		
		
		//rotation
		transform.rotation = aircraft.transform.rotation;

	}
}
