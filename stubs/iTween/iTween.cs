// Stand-in for the iTween tweening library (headless): MoveTo along a path of points, with easing,
// loop type, turning to face the path, and the "oncomplete" message; Stop; Hash.
// The tween is a component on the moved object that advances each frame by Time.deltaTime.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine }

	public enum LoopType { none, loop, pingPong }

	Vector3[] path;
	float[] lengths; // cumulative length of the path at each point
	float time;
	float elapsed;
	LoopType loopType;
	EaseType easeType;
	bool orientToPath;
	string onComplete;
	GameObject onCompleteTarget;

	/// <summary>A table of the arguments given as name, value, name, value...</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves the object along args["path"] in args["time"] seconds.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3[] path = args["path"] as Vector3[];
		if (path == null || path.Length == 0)
		{
			Debug.Log("iTween: MoveTo " + target.name + " has no path");
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.path = path;
		tween.lengths = new float[path.Length];
		for (int i = 1; i < path.Length; i++)
			tween.lengths[i] = tween.lengths[i - 1] + Vector3.Distance(path[i - 1], path[i]);
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (args.ContainsKey("looptype")) tween.loopType = (LoopType)args["looptype"];
		if (args.ContainsKey("easetype")) tween.easeType = (EaseType)args["easetype"];
		tween.orientToPath = args.ContainsKey("orienttopath") && (bool)args["orienttopath"];
		tween.onComplete = args["oncomplete"] as string;
		tween.onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		tween.Place(0f, true);
	}

	/// <summary>Stops every tween running on the object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponentsInChildren<iTween>())
		{
			if (tween.gameObject != target || !tween.enabled) continue;
			tween.enabled = false;
			Destroy(tween);
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? elapsed / time : 1f;
		if (loopType == LoopType.none)
		{
			if (t >= 1f)
			{
				Place(1f, true);
				enabled = false;
				Destroy(this);
				if (onComplete != null && onCompleteTarget != null)
					onCompleteTarget.SendMessage(onComplete);
				return;
			}
			Place(t, true);
		}
		else if (loopType == LoopType.loop)
		{
			Place(t - (float)Math.Floor(t), true);
		}
		else
		{
			float cycle = t % 2f;
			Place(cycle <= 1f ? cycle : 2f - cycle, cycle <= 1f);
		}
	}

	/// <summary>Puts the object at the fraction t of the path's time (eased), facing along it if asked.</summary>
	void Place(float t, bool forward)
	{
		float distance = Ease(t) * lengths[lengths.Length - 1];
		int i = 0;
		while (i < path.Length - 2 && lengths[i + 1] < distance) i++;
		Vector3 position = path[i];
		if (path.Length > 1)
		{
			float segment = lengths[i + 1] - lengths[i];
			Vector3 direction = path[i + 1] - path[i];
			if (segment > 0f) position = path[i] + direction * ((distance - lengths[i]) / segment);
			if (orientToPath && segment > 0f)
				transform.rotation = Quaternion.LookRotation(forward ? direction : -direction);
		}
		transform.position = position;
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case EaseType.easeInOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
			default: return t;
		}
	}
}
