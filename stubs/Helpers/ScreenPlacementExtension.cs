// Stand-in for the ScreenPlacement transform extension (headless): puts a transform at a corner, an
// edge's middle or the centre of a camera's view, at the depth it has in front of that camera.
using UnityEngine;

public enum ScreenPosition { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

public static class ScreenPlacementExtension
{
	public static void ScreenPlacement(this Transform transform, ScreenPosition position, Camera camera)
	{
		Vector3 offset = transform.position - camera.transform.position;
		Vector3 forward = camera.transform.forward;
		float depth = offset.x * forward.x + offset.y * forward.y + offset.z * forward.z;
		int i = (int)position;
		transform.position = camera.ViewportToWorldPoint(new Vector3((i % 3) * 0.5f, 1f - (i / 3) * 0.5f, depth));
	}
}
