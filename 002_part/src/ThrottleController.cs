using UnityEngine;

/// <summary>
/// The throttle lever's position, 0 (idle) to 1 (full). The engines and the cockpit lever follow it.
/// </summary>
public class ThrottleController
{
	public static float actualThrottle = 0f;
}
