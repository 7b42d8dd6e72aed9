using UnityEngine;

/// <summary>
/// The throttle lever on the screen, an NGUI widget that the player touches and drags: its
/// position, 0 (idle) to 1 (full). The engines and the cockpit lever follow it.
/// </summary>
public class ThrottleController : MonoBehaviour
{
	public static float actualThrottle = 0f;

	// The touch that holds the lever counts among the controls' touches.
	void OnPress(bool pressed)
	{
		JoystickController.hitCount += pressed ? 1 : -1;
	}

	// A drag over the lever's whole height goes from idle to full.
	void OnDrag(Vector2 delta)
	{
		actualThrottle = Mathf.Clamp01(actualThrottle + delta.y / GetComponent<UIWidget>().height);
	}
}
