/*
 * Provides a second drag-to-look camera that works like the cockpit camera: lazy setup in the
 * first Update, clamped yaw and pitch from pointer drag, an optional ease back to the starting
 * rotation, and lowered engine pitch while active. It publishes clearCamIsActive so the cockpit
 * camera knows not to restore shared settings while this one is showing. It finds the aircraft
 * camera by exact name, and when centering ends it leaves the rotation where the last slerp step
 * put it.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("UnityFS/Cameras/Clear Cam")]
public class EvneroCam : AircraftCamera {
  
	public string ZoomInputAxis = string.Empty;

	public float ZoomSpeed = 100f;
  
	/// <summary>
	/// The minimum field of view.
	/// </summary>
	public float MinFOV = 1f;
  
	/// <summary>
	/// The maximum field of view.
	/// </summary>
	public float MaxFOV = 179f;
	
	private Vector3 startOrientation;
	
	//por causa da aceleração
	private Engine[] engines;
	/// <summary>
	/// Becomes false after the pitches are lowered, which stops the 0.75 factor from building up on
	/// later active frames.
	/// </summary>
	private bool changeSound;
	private float[] pitchIdle,pitchMaxRPM;
	//endpor causa da aceleração

	public static bool clearCamIsActive;
	
	/// <summary>
	/// The yaw step grows each frame the drag continues and is zeroed when it stops. Example: a 50
	/// px offset at deltaTime 0.02 adds 50 × 0.08 × 0.02 = 0.08.
	/// </summary>
	private float CameraAngleX = 0;
	private float speedOfRotationX = 0.08f;
	
	private float CameraAngleY;
  	private float speedOfRotationY = 0.04f;
	
    public void Start () {
	   
	    camera.enabled = false;
		startOrientation = gameObject.transform.localEulerAngles;
    }
	
	private bool FirstClick = true;
	private Vector3 MouseStart;

	private Camera aircraftCam;
	
	private Vector3 resetView;
	private Quaternion resetQuaternion;
	private int ctdReset;
	private int ctdLook;

	private bool canCenterView;
	private int ctdCenterView;
	
	public void Update () {	
		// Setup happens on the first Update, so the reset rotation and the engine list reflect
		// that moment.
		if (engines == null)
		{
			resetView = gameObject.transform.localEulerAngles;
			resetQuaternion = gameObject.transform.localRotation;
			
			engines = GameObject.FindObjectsOfType<Engine>();
			
			// Each engine's own pitches are kept, to be restored to it.
			pitchIdle = new float[engines.Length];
			pitchMaxRPM = new float[engines.Length];
			for (int i = 0; i < engines.Length; i++)
			{
				pitchIdle[i] = engines[i].PitchAtIdleRPM;
				pitchMaxRPM[i] = engines[i].PitchAtMaxRPM;
			}
			changeSound = true;
			
			foreach (Camera current in Camera.allCameras)
			{
				// The name must match exactly. If no camera matches, aircraftCam stays null and
				// the near-clip and sound restores below never run.
				if(current.name == "9 - Camera Aircraft")
				{
					aircraftCam = current;
				}
			}
		}



		// This is set before the inactive branch reads it, so this camera's own flag is already
		// false there.
		clearCamIsActive = CameraActive;

		if (CameraActive)
		{
			ctdLook++;

			// Reapplies the saved rotation once each time the camera becomes active.
			if(ctdReset == 0)
			{

				gameObject.transform.localEulerAngles = resetView;
				gameObject.transform.localRotation = resetQuaternion;
				ctdReset++;
			}

			if(aircraftCam != null)
				aircraftCam.nearClipPlane = .1f;
			
			//por causa da aceleração
			if (changeSound)
			{
				changeSound = false;
				changeSoundOfEngines(true);
			}
			//endpor causa da aceleração
			
			bool isLooking = false;
			
			foreach(Touch touch in Input.touches) 
			{
				if(touch.phase == TouchPhase.Began)
				{
					isLooking = true;
				}
				else if(touch.phase == TouchPhase.Moved)
				{
					isLooking = true;
				}
				else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					isLooking = false;
				}
			}
			
			if(!isLooking)
				isLooking = Input.GetMouseButton(0);
			
			// A nonzero JoystickController.hitCount routes to the idle branch, which clears both
			// steps.
			if(isLooking && JoystickController.hitCount == 0)
			{
				if(FirstClick)
				{
					MouseStart = Input.mousePosition;
					FirstClick = false;
				}
				
				float mouseX;
				float mouseY;
				
				mouseX = (Input.mousePosition - MouseStart).x;
				mouseY = (Input.mousePosition - MouseStart).y;
				
				CameraAngleX += mouseX*speedOfRotationX*Time.deltaTime;
				CameraAngleY += mouseY*(-speedOfRotationY)*Time.deltaTime;
				
				// Re-anchoring on even frames keeps each delta to one or two frames of pointer
				// motion.
				if(ctdLook % 2 == 0)
				{
					MouseStart = Input.mousePosition;
				}
			}
			
			else
			{
				FirstClick = true;
				CameraAngleX = 0;
				CameraAngleY = 0;
			}
			
			Vector3 MyEuler = gameObject.transform.localEulerAngles;
			
			Vector3 newEuler = new Vector3( MyEuler.x + CameraAngleY, gameObject.transform.localEulerAngles.y + CameraAngleX, gameObject.transform.localEulerAngles.z);
			
			// Pitch is limited to 0–50 or 290–360, so 70 becomes 50. Yaw is limited to 0–115 or
			// 230–360, so 200 becomes 230.
			newEuler.x = newEuler.x < 180 && newEuler.x > 50 ? 50 : newEuler.x > 180 && newEuler.x < 290 ? 290 : newEuler.x;
			newEuler.y = newEuler.y < 180 && newEuler.y > 115 ? 115 : newEuler.y > 180 && newEuler.y < 230 ? 230 : newEuler.y;
			
			if(canCenterView)
			{
				// Each frame moves deltaTime × 5 of the remaining way, for example 0.1 at 50
				// frames per second.
				gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, resetQuaternion, Time.deltaTime*5f);
				
				float dx = (Mathf.Abs(gameObject.transform.localRotation.x - resetQuaternion.x));
				float dy = (Mathf.Abs(gameObject.transform.localRotation.y - resetQuaternion.y));
				float dz = (Mathf.Abs(gameObject.transform.localRotation.z - resetQuaternion.z));
				float precision = 0.005f;
				
				// The w component is not compared. Past 30 frames the ease stops and the rotation
				// is left where the slerp put it.
				if((dx < precision && dy < precision && dz < precision) || ctdCenterView > 30)
				{
					canCenterView = false;
					ctdCenterView = 0;
				}
				
				ctdCenterView++;
			}
			
			else
			{
				gameObject.transform.localEulerAngles = newEuler;
			}
		}
		else
		{
			//por causa da aceleração
			if(aircraftCam != null && !EvneroCam.clearCamIsActive && !CockpitCam.cockpitCamIsActive)
			{
				aircraftCam.nearClipPlane = 1;
				
				if (!changeSound)
				{
					changeSound = true;
					changeSoundOfEngines(false);
				}
			}
			//endpor causa da aceleração
			
			ctdReset = 0;
		}	
	}
	
	/// <summary>
	/// Sets only the flag. The easing happens in later active Update calls.
	/// </summary>
	public void centerView()
	{
		canCenterView = true;
	}
		
	private void changeSoundOfEngines(bool inside)
	{	
		if (engines == null && engines.Length == 0) return;
		
		foreach (Engine engine in engines)
		{
			if (inside)
			{
				engine.PitchAtIdleRPM *= 0.75f;
				engine.PitchAtMaxRPM *= 0.75f;
			}
			else
			{
				// Array.IndexOf finds this engine's slot so its recorded pitches are written back
				// unchanged.
				int i = System.Array.IndexOf(engines, engine);
				engine.PitchAtIdleRPM = pitchIdle[i];
				engine.PitchAtMaxRPM = pitchMaxRPM[i];
			}
		}
	}
}
