/*
 * Cancels the parent's x and y scale so the object keeps a constant apparent size.
 */
using UnityEngine;


public class TGKeepScale : MonoBehaviour {
	
	public float size = 10;
	
	public void updateScale() {
		transform.localScale = new Vector3( 1/transform.parent.localScale.x/size, 1/transform.parent.localScale.y/size, 
			transform.localScale.z );
	}
}
