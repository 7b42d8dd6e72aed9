/*
 * Base for on-screen buttons driven by TGTouchManager's shared state. Start resets that state and
 * calls init; each Update dispatches began, moving and ended callbacks.
 */
using UnityEngine;

public abstract class TG_ACT_BUTTON : MonoBehaviour {
	
    //	Called at the first time
	public abstract void init();
    public abstract void onBegan();  //	Called when began touch 
	public abstract void onMoving(); //	Called when moving touch 
	public abstract void onEnded();  //	Called when ended touch 
	
	private RaycastHit hit;
	private Ray ray;
	private bool hasBegan;
	
	private void Start() {
		TGTouchManager.state = TGTouchManager.STATE_ENDED;
		init();
	}
	
	private void Update() {
		if ( TGTouchManager.state == TGTouchManager.STATE_BEGAN ) {
			// Each enabled camera casts a ray through the pointer; onBegan runs once per camera
			// whose ray hits this object's collider.
			foreach(Camera camera in Camera.allCameras) {
                if (camera.enabled) {
                    ray = camera.ScreenPointToRay(TGTouchManager.pos);
                    if (Physics.Raycast(ray, out hit)) {
                        if (hit.collider.gameObject == gameObject) {
                            hasBegan = true;
                            onBegan();
                        }
                    }
                }
            }
		}
		// Only the button that received the press gets onMoving.
		if ( TGTouchManager.state == TGTouchManager.STATE_MOVING && hasBegan ) {
			onMoving();
		}
		// Every button gets onEnded on each idle frame, pressed or not.
		if ( TGTouchManager.state == TGTouchManager.STATE_ENDED ) {
			hasBegan = false;
			onEnded();
		}
	}
}
