using UnityEngine;

/// <summary>
/// Shared state of the on-screen controls.
/// </summary>
public class JoystickController
{
	// Touches held by the controls. While it is not zero, the cockpit cameras ignore the drag.
	public static int hitCount = 0;

	// Keeps the controls from fading out while the tutorial runs.
	public static bool blockFadeOut = false;
}
