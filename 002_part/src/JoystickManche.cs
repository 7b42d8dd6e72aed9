using UnityEngine;

/// <summary>
/// The control stick's deflection, -1 to 1 on each axis: x is roll, y is pitch. The cockpit yoke
/// and stick models follow it.
/// </summary>
public class JoystickManche
{
	public static Vector2 axis = Vector2.zero;
}
