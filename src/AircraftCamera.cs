using UnityEngine;

[AddComponentMenu("UnityFS/Base/AircraftCamera")]
public class AircraftCamera : MonoBehaviour {
	
	// Indicates whether this camera is the one in use.
	protected bool CameraActive;
	
	/// <summary>
	/// Makes this camera the one in use, or not: its flag and its camera.
	/// </summary>
	public void SetCameraActive(bool active)
	{
		CameraActive = active;
		camera.enabled = active;
	}
	
	/// <summary>
	/// The camera button: the aircraft's next camera in turn becomes the one in use and the others
	/// go off. The first, the chase camera, is in use at the start.
	/// </summary>
	public static void SwitchCamera()
	{
		AircraftCamera[] cameras = FindObjectOfType<Aircraft>().GetComponentsInChildren<AircraftCamera>();
		int next = 1;
		for (int i = 0; i < cameras.Length; i++)
			if (cameras[i].CameraActive)
				next = (i + 1) % cameras.Length;
		for (int i = 0; i < cameras.Length; i++)
			cameras[i].SetCameraActive(i == next);
	}
}
