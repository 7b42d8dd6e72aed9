using UnityEngine;

/// <summary>
/// Shared state of the on-screen controls.
/// </summary>
public class JoystickController : MonoBehaviour
{
	// Touches held by the controls. While it is not zero, the cockpit cameras ignore the drag.
	public static int hitCount = 0;

	// Keeps the controls from fading out while the tutorial runs.
	public static bool blockFadeOut = false;

	// Once no finger is on the screen, no control is held any more.
	void LateUpdate()
	{
		if (Input.touches.Length == 0 && !Input.GetMouseButton(0))
			hitCount = 0;
	}
}
