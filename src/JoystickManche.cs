using UnityEngine;

/// <summary>
/// The control stick, from the device's tilt: -1 to 1 on each axis, x is roll, y is pitch. The
/// cockpit yoke and stick models follow it.
/// </summary>
public class JoystickManche : MonoBehaviour
{
	public static Vector2 axis = Vector2.zero;

	void Update()
	{
		axis = new Vector2(Mathf.Clamp(Input.acceleration.x, -1f, 1f), Mathf.Clamp(Input.acceleration.y, -1f, 1f));
	}
}
