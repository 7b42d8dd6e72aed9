// Stand-in for iTween's iTweenPath (headless): a named list of world points that a scene lays out,
// found by name with GetPath.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	/// <summary>The points of the active path with that name, or null if there is none.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath p in FindObjectsOfType<iTweenPath>())
			if (p.pathName == requestedName)
				return p.nodes.ToArray();
		return null;
	}
}
