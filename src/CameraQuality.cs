/*
 * Sets the static quality tier shared by every instance from the processor count, shortening the
 * camera's far clip plane on two or fewer processors.
 */
using UnityEngine;

public class CameraQuality : MonoBehaviour
{
	public UILabel debbuguer;

	public static int quality;
	public float TwoProcessors = 6f;
	public float OneProcessor = 8f;


	// Use this for initialization
	void Start ()
	{
		Camera camera = gameObject.GetComponent<Camera>();

		if(debbuguer != null)
			debbuguer.text = "P: "+SystemInfo.processorCount;

		if(SystemInfo.processorCount > 2)
			quality = 0;
		else if(SystemInfo.processorCount == 2)
		{
			quality = 1;
			// With the default divisor 6, a far plane of 1000 becomes about 166.7.
			camera.farClipPlane = camera.farClipPlane / TwoProcessors;
		}
		else
		{
			quality = 2;
			camera.farClipPlane = camera.farClipPlane / OneProcessor;
		}
	}
}
