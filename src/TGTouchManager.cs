/*
 * Publishes one pointer's state and position in static fields shared by every TG_ACT_BUTTON. On
 * Android with a touch, the first touch's phase sets the state and its screen position fills posX,
 * posY and pos. Otherwise the left mouse button drives the state, pos is the mouse position and
 * posX/posY are axis deltas.
 */
using UnityEngine;

public class TGTouchManager : MonoBehaviour {

	public static float posX;			//	current x position (mouse axis delta in desktop)
	public static float posY;			//	current y position (mouse axis delta in desktop)
	public static Vector3 pos;			//	current x and y position
	public static Vector3 posDelta;
	
	/// <summary>
	/// State codes read by buttons: began, moving and ended; ENDED is the idle default.
	/// </summary>
	public static int STATE_BEGAN 		= 1;
	public static int STATE_MOVING 		= 2;
	public static int STATE_ENDED 		= 3;
	public static int state 			= STATE_ENDED;
	
	private bool mouseMoving;
	
	private void Start() {
		pos = new Vector3(0,0,0);
		state = STATE_ENDED;
	}
	
	private void Update() {
        // An Android device with no touch falls through to the mouse path; a stationary touch
        // leaves the state unchanged.
        if (Application.platform == RuntimePlatform.Android && Input.touches.Length > 0)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                state = STATE_BEGAN;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                state = STATE_MOVING;
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                state = STATE_ENDED;
            }
            posX = touch.position.x;
            posY = touch.position.y;
            pos.x = touch.position.x;
            pos.y = touch.position.y;
            pos.z = 0;
        }
        else
        {
            #region mouse simulation
            // BEGAN lasts just the press frame: while held, mouseMoving turns later frames into
            // MOVING, even if the mouse doesn't move.
            if (Input.GetMouseButtonDown(0))
            {
                state = STATE_BEGAN;
                mouseMoving = true;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                state = STATE_ENDED;
                mouseMoving = false;
            }
            else if (mouseMoving)
            {
                state = STATE_MOVING;
            }
            posX = Input.GetAxis("Mouse X");
            posY = Input.GetAxis("Mouse Y");
            pos = Input.mousePosition;
            #endregion
        }
	}

}
