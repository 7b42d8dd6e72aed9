// Stand-in for the "Auto" coroutine tween helpers (headless): MoveTo and RotateTo ease a transform's
// world position or rotation from where it is to a target over some seconds, a step each frame.
using System;
using System.Collections;
using UnityEngine;

public enum EaseType { Linear, SineIn, SineOut, SineInOut }

public static class Auto
{
	public static IEnumerator MoveTo(Transform transform, Vector3 target, float seconds, EaseType ease)
	{
		Vector3 start = transform.position;
		for (float elapsed = 0f; elapsed < seconds; )
		{
			yield return null;
			elapsed += Time.deltaTime;
			transform.position = start + (target - start) * Ease(elapsed / seconds, ease);
		}
		transform.position = target;
	}

	public static IEnumerator RotateTo(Transform transform, Quaternion target, float seconds, EaseType ease)
	{
		Quaternion start = transform.rotation;
		for (float elapsed = 0f; elapsed < seconds; )
		{
			yield return null;
			elapsed += Time.deltaTime;
			transform.rotation = Quaternion.Slerp(start, target, Ease(elapsed / seconds, ease));
		}
		transform.rotation = target;
	}

	static float Ease(float t, EaseType ease)
	{
		if (t > 1f) t = 1f;
		switch (ease)
		{
			case EaseType.SineIn: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.SineOut: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.SineInOut: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
			default: return t;
		}
	}
}
