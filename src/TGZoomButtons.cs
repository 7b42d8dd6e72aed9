/*
 * Zoom button that scales the minimap terrain by increment per press and rescales the waypoint pin
 * to match.
 */
using UnityEngine;

public class TGZoomButtons : TG_ACT_BUTTON {
	
	public GameObject terrain;
	public float increment;
	public TGKeepScale waypoint;
	private float multiplier;
	
	public override void init() {
		// Records the x:y ratio so y steps by increment/multiplier and the aspect stays unchanged;
		// init also applies one step at start.
		multiplier = terrain.transform.localScale.x / terrain.transform.localScale.y;
		onBegan();
	}

	public override void onBegan() {
		// Keeps x within 1..6: from 5.5, a +0.5 step reaching 6 is refused.
		if(terrain.transform.localScale.x + increment <= 1 && increment<0) {
			return;	
		}
		if(terrain.transform.localScale.x + increment >= 6 && increment>0) {
			return;	
		}
		terrain.transform.localScale = new Vector3( terrain.transform.localScale.x + increment, 
			terrain.transform.localScale.y + increment/multiplier, terrain.transform.localScale.z );
		waypoint.updateScale();
	}
    public override void onMoving() {
    }
    public override void onEnded() {
    }
}
