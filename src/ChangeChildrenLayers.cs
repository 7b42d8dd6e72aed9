/*
 * Copies this object's layer onto every descendant, depth first, in one LateUpdate.
 */
using UnityEngine;

public class ChangeChildrenLayers : MonoBehaviour {

	void LateUpdate ()
	{
		ChangeLayersRecursively(transform, gameObject.layer);

		// Disabling stops later passes; enabling it again repeats the copy.
		enabled = false;

	}


	void ChangeLayersRecursively(Transform trans, int layer)
	{
		foreach (Transform child in trans)
		{
			child.gameObject.layer = layer;
			ChangeLayersRecursively(child, layer);
		}
	}

}
