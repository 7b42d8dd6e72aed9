/*
 * Sets the attached camera to a window of fixed height whose left edge and width depend on the
 * screen aspect ratio, or to full screen on demand.
 */
using UnityEngine;

public class CameraResize : MonoBehaviour{

	private Camera currentCamera;
	private float viewPortY = 0.4f;
	private float viewPortH = 0.48f;

	
	private float [] listOfAspectRatio = { (float)4/3, (float)3/2, (float) 16/10, (float)5/3, (float) 1024/600, 1.7604166f, (float)1136/640}; 
	private float [] listOfX = 				   {0.001f,	0.05f,				0.08f,				0.095f,		0.105f,		0.12f,		0.12f};
	private float [] listOfW = 				   {0.71f,	0.64f,				0.6f,				0.58f,		0.56f,		0.54f,		0.54f};
	
	private int getIndexOfXandW () {
		float currentAspectRatio = (float)Screen.width / (float) Screen.height;
		
		for (int i = 0; i < listOfAspectRatio.Length; i ++) {
			// Compares ratios truncated to two decimals. For example, 1280x800 gives 160, which
			// first matches 16/10, so x is 0.08 and width is 0.6. Screens wider than every entry
			// fall back to index 0.
			if ((int)(currentAspectRatio * 100) <= (int) (listOfAspectRatio[i] * 100)) {
				return i;
			}
		}
		return 0;
	}

	void Start () {
		currentCamera = gameObject.GetComponent<Camera>();
		toWindowMode ();
	}
	
	public void toFullScreen(){
		currentCamera.rect = new Rect(0, 0, 1, 1);
	}
	
	public void toWindowMode() {
		int indexOfXandW = getIndexOfXandW();
		currentCamera.rect = new Rect (listOfX[indexOfXandW], viewPortY, listOfW[indexOfXandW], viewPortH);
	}
	
}
