/*
 * Each frame, stretches the GUITexture's pixel inset from the origin to the camera's current pixel
 * size.
 */
using UnityEngine;

public class MinimapEdge : MonoBehaviour {
	
	public GUITexture guiTexture;
	public Camera currentCamera;
	
	
	void Update(){
		guiTexture.pixelInset = new Rect(0, 0,
		                                 currentCamera.pixelWidth,
		                                 currentCamera.pixelHeight);
	}
}
