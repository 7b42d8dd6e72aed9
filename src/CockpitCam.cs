/*
 * Runs a drag-to-look cockpit camera whose angles are clamped and can be eased back to the
 * starting rotation, and lowers the pitch of every engine sound it finds while it is active. The
 * first Update does the setup: it saves the starting rotation, collects the engines and their
 * pitches, and picks the aircraft camera by name. On each active frame, pointer drag becomes yaw
 * and pitch steps, which are clamped and applied unless centerView has started an ease back. When
 * this camera is inactive and the clear camera is inactive too, the near clip and engine pitches
 * are put back.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("UnityFS/Cameras/Cockpit Cam")]
public class CockpitCam : AircraftCamera
{	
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
	/// True while the engines hold their recorded pitches and false once they are lowered, so the
	/// 0.75 factor is applied once per activation and not on every frame.
	/// </summary>
	private bool changeSound;
	/// <summary>
	/// The recorded pitches use the same indexing as engines, so each engine gets its own values
	/// back.
	/// </summary>
	private float[] pitchIdle,pitchMaxRPM;
	//endpor causa da aceleração


	public static bool cockpitCamIsActive = false;
	public static Vector3 eulerLocalRotation = Vector3.zero;
	
	/// <summary>
	/// This is a per-frame yaw step built up from drag distance. It is added to the current angle
	/// on every frame, so holding a drag away from the anchor keeps the view turning. Example: a
	/// 100 px offset at deltaTime 0.02 adds 100 × 0.08 × 0.02 = 0.16 to the step.
	/// </summary>
	private float CameraAngleX = 0;
	private float speedOfRotationX = 0.08f;
	
	private float CameraAngleY;
	private float speedOfRotationY = 0.04f;
	
	public void Start ()
	{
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
	
	public void Update ()
	{	
		// A null array marks the first run, so the saved rotation is the one at the first Update,
		// and engines created later are not collected.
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
				// If several camera names contain this text, the last one wins. If none does,
				// aircraftCam stays null and the near-clip changes are skipped.
				if(current.name.IndexOf("Camera Aircraft") >= 0)
				{
					aircraftCam = current;
				}
			}
		}

		cockpitCamIsActive = CameraActive;
		
		if(CameraActive)
		{		
			ctdLook++;
		
			// Zero means the camera has just become active, so the saved rotation is applied once
			// per activation. The inactive branch sets this back to zero.
			if(ctdReset == 0)
			{
			
				gameObject.transform.localEulerAngles = resetView;
				gameObject.transform.localRotation = resetQuaternion;
				ctdReset++;
			}

			if(aircraftCam != null)
				aircraftCam.nearClipPlane = 0.1f;
			
			//por causa da aceleração
			if (changeSound)
			{
				changeSound = false;
				changeSoundOfEngines(true);
			}
			//endpor causa da aceleração
			
			bool isLooking = false;
			
			// The last touch in the list decides, so an Ended touch that follows a moving touch
			// leaves isLooking false.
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
			
			// ctdLook rises on every active frame, so the anchor moves to the pointer every second
			// frame and each delta spans one or two frames of motion.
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
			
			// Local Euler angles run from 0 to 360, so pitch stays in 0–50 or 290–360. For
			// example, 60 becomes 50 and 250 becomes 290.
			newEuler.x = newEuler.x < 180 && newEuler.x > 50 ? 50 : newEuler.x > 180 && newEuler.x < 290 ? 290 : newEuler.x;
			// Yaw stays in 0–115 or 230–360, so 120 becomes 115 and 200 becomes 230.
			newEuler.y = newEuler.y < 180 && newEuler.y > 115 ? 115 : newEuler.y > 180 && newEuler.y < 230 ? 230 : newEuler.y;

			if(canCenterView)
			{
				// With t = deltaTime × 5, each frame closes that share of the remaining gap (0.1
				// at deltaTime 0.02), so the turn eases out.
				gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, resetQuaternion, Time.deltaTime*5f);
				
				float dx = (Mathf.Abs(gameObject.transform.localRotation.x - resetQuaternion.x));
				float dy = (Mathf.Abs(gameObject.transform.localRotation.y - resetQuaternion.y));
				float dz = (Mathf.Abs(gameObject.transform.localRotation.z - resetQuaternion.z));
				float precision = 0.005f;
				
				// Only x, y and z are compared. After more than 30 frames the view snaps to the
				// saved rotation even if it is still far from it.
				if((dx < precision && dy < precision && dz < precision) || ctdCenterView > 30)
				{
					gameObject.transform.localRotation = resetQuaternion;
					canCenterView = false;
					ctdCenterView = 0;
				}

				ctdCenterView ++;

			}
			
			else
			{
				gameObject.transform.localEulerAngles = newEuler;
			}
		}
		else
		{
			//por causa da aceleração
			if(aircraftCam != null && !EvneroCam.clearCamIsActive && !cockpitCamIsActive)
			{
				// The clear camera's flag may hold its value from the previous frame, depending on
				// the order in which the two Updates run.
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

		eulerLocalRotation =  gameObject.transform.localEulerAngles;
	}
	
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
				// The restore writes back the values recorded at the first Update and overwrites
				// any pitch that was set in between.
				int i = System.Array.IndexOf(engines, engine);
				engine.PitchAtIdleRPM = pitchIdle[i];
				engine.PitchAtMaxRPM = pitchMaxRPM[i];
			}
		}
	}
}
