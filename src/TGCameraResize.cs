using UnityEngine;

//	Scales the orthographic camera size to the screen aspect ratio
public class TGCameraResize : MonoBehaviour {
    public Camera cam;
    public float cameraSize = 5;
	
	private void Start() {
		// A 16:9 screen keeps the size; on 4:3 the size grows by 16/9 / 4/3, so 5 becomes about
		// 6.67.
		cameraSize *= (16f/9) / ((float)Screen.width/Screen.height);
		cam.orthographicSize = cameraSize;
	}
}
