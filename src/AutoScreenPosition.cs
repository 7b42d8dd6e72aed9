/*
 * Once at start, scales the object's local x position by the screen's aspect ratio relative to
 * 1.5.
 */
using UnityEngine;

[System.Serializable]
public class AutoScreenPosition : MonoBehaviour
{
	static float SCREEN_REFERENCE = 1.5f;	// initial width / height
	
	public void Start ()
	{
		float screenW = Screen.width;
		float screenH = Screen.height;
		var screenRatio = screenW / screenH;
		// Example: on a 1920x1080 screen, 1.778 / 1.5 gives a scale of about 1.185.
		var ratio = screenRatio / SCREEN_REFERENCE;
		transform.localPosition = new Vector3(transform.localPosition.x * ratio, transform.localPosition.y, transform.localPosition.z);
	}
	
}
