/*
 * Returns the assigned RotationCamera, otherwise finds one among the children and caches it.
 */
using UnityEngine;

public class HangarAircraft : MonoBehaviour {

	public RotationCamera rotationCamera;
	
	public RotationCamera getRotationCamera () {
		if (rotationCamera == null) {
			rotationCamera = gameObject.GetComponentInChildren<RotationCamera>();
		}
		return rotationCamera;
		
	}
	
}
