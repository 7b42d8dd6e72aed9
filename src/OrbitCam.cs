using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("UnityFS/Cameras/Orbit Cam")]
public class OrbitCam : AircraftCamera
{
	public static bool orbitCamIsActive = false;
	
	private Quaternion resetQuaternion;
	
	public void Start ()
	{
		resetQuaternion = gameObject.transform.localRotation;
	}
	
	public void Update ()
	{
		orbitCamIsActive = CameraActive;
	}
	
	/// <summary>
	/// Turns the camera back to the orientation it started with.
	/// </summary>
	public void centerView()
	{
		gameObject.transform.localRotation = resetQuaternion;
	}
}
