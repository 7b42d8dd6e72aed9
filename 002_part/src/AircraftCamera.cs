using UnityEngine;

[AddComponentMenu("UnityFS/Base/AircraftCamera")]
public class AircraftCamera : MonoBehaviour {
	
	// Indicates whether this camera is the one in use.
	protected bool CameraActive;
}
