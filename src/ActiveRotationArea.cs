/*
 * Turns drags over this object's collider into camera motion: horizontal drag spins the
 * RotationCamera's pivot about Y, vertical drag moves the camera up or down. Update polls touch or
 * mouse by platform and feeds processTouch, which stores a clamped offset from the drag origin.
 * Update then decays that offset and applies it. Nothing runs until a camera is assigned; reset
 * also fixes the x and z the camera is pinned to.
 */
using UnityEngine;

public class ActiveRotationArea : MonoBehaviour {
	public Camera referenceCamera;
	public RotationCamera rotationCamera;

	/// <summary>
	/// Only the x component is read, as a multiplier on the yaw rate.
	/// </summary>
	public Vector2 activeAxis;

	public float rotationSpeed;
	public float maxRotationSpeed ;
	public float decelerationSpeed;


	private Ray ray;
	private RaycastHit raycastHit;
	private bool mouseDown;
	private float touchStartX;
	private float touchStartY;
	private float currentRotationSpeed;
	private Vector3 startPositionCamera;
	private float deltaX;
	private float deltaY;

	/// <summary>
	/// Only rays hitting this object's own transform count. The first hit stores the drag origin;
	/// later hits measure the offset from that origin, not from the previous frame, clamped to
	/// ±maxRotationSpeed: origin 100, pointer 40, limit 50 gives 60 clamped to 50.
	/// </summary>
	void processTouch(Vector2 point){
		ray = referenceCamera.ScreenPointToRay(point);



		if ( Physics.Raycast(ray.origin, ray.direction, out raycastHit) && 
		    raycastHit.transform ==  gameObject.transform) {
			
			if (!mouseDown) {
				touchStartX = point.x;
				touchStartY = point.y;
			} else {
				deltaX = touchStartX - point.x;
				deltaY = touchStartY - point.y;
				if(deltaX > maxRotationSpeed){
					deltaX = maxRotationSpeed;
				}else if(deltaX <  -maxRotationSpeed){
					deltaX = - maxRotationSpeed;
				}
				if(deltaY > maxRotationSpeed){
					deltaY = maxRotationSpeed;
				}else if( deltaY <  -maxRotationSpeed){
					deltaY = - maxRotationSpeed;
				}
			}
			
			mouseDown = true;
		}
	}
	
	void touchMonitorMobile(){
		foreach(var touch in Input.touches) {
			if (touch.phase == TouchPhase.Moved) {
				processTouch(touch.position);
			}else if (touch.phase == TouchPhase.Ended) {
				mouseDown = false;
			}
		}
	}
	
	void touchMonitorDefault(){
		// On the press frame processTouch runs twice, first recording the origin, then giving a
		// zero offset.
		if (Input.GetMouseButtonDown(0)) {
			processTouch(Input.mousePosition);
		}else if (Input.GetMouseButtonUp(0)) {
			mouseDown = false;
		}
		if(mouseDown){
			processTouch(Input.mousePosition);
		}
	}

	public void reset(RotationCamera rotationCamera){
		currentRotationSpeed = rotationSpeed;
		deltaX = 0;
		deltaY = 0;
		this.rotationCamera = rotationCamera;
		startPositionCamera = rotationCamera.transform.localPosition;
	}

	// Update is called once per frame
	void Update (){
		if(rotationCamera != null){
			if (Application.platform == RuntimePlatform.Android
				||Application.platform == RuntimePlatform.IPhonePlayer
				||Application.platform == RuntimePlatform.BlackBerryPlayer
				||Application.platform == RuntimePlatform.WP8Player
				) {
				touchMonitorMobile();
			}else{
				touchMonitorDefault();
			}

			// deltaX shrinks by decelerationSpeed per frame and snaps to 0 within one step. Its
			// sign sets the base spin direction, so spinning continues the way the drag went.
			// Example: rotationSpeed 10, deltaX 30, deceleration 5 gives activeAxis.x * (25 + 10)
			// degrees per second.
			if(deltaX > 0){
				currentRotationSpeed = rotationSpeed;
				if(deltaX > decelerationSpeed){
					deltaX -= decelerationSpeed;
				}else{
					deltaX = 0;
				}
			}else if(deltaX < 0){
				currentRotationSpeed = -rotationSpeed;
				if(deltaX < (-decelerationSpeed)){
					deltaX += decelerationSpeed;
				}else{
					deltaX = 0;
				}
			}
			if(deltaY > 0){
				deltaY -= decelerationSpeed;
			}else if(deltaY < 0){
				deltaY += decelerationSpeed;
			}
			

			rotationCamera.pivot.Rotate(
				new Vector3 (
					0f,
					(activeAxis.x * (deltaX + currentRotationSpeed) * Time.deltaTime),
					0f
				)
			);

			rotationCamera.transform.Translate(new Vector3(0,deltaY * Time.deltaTime * 0.05f,0f));

			// Translate moves along the camera's local axes, so x and z are pinned back to the
			// reset position and only height changes.
			rotationCamera.transform.localPosition = new Vector3(
				startPositionCamera.x,
				rotationCamera.transform.localPosition.y,
				startPositionCamera.z
			);

			// Height is clamped only while the drag keeps pushing past a limit.
			if(rotationCamera.transform.localPosition.y <= rotationCamera.minY && deltaY < 0){
				Vector3 position = rotationCamera.transform.localPosition;
				position.y = rotationCamera.minY;
				rotationCamera.transform.localPosition = position;
			}else if(rotationCamera.transform.localPosition.y >= rotationCamera.maxY && deltaY > 0){
				Vector3 position = rotationCamera.transform.localPosition;
				position.y = rotationCamera.maxY;
				rotationCamera.transform.localPosition = position;
			}
		}
	}

}
