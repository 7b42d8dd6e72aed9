/*
 * At start, hides MeshRenderers on this object and its children whose names contain "bone", in any
 * case.
 */
using UnityEngine;

public class RemoveMeshFromBones : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		MeshRenderer[] meshes = gameObject.GetComponentsInChildren<MeshRenderer>();

		foreach (MeshRenderer m in meshes) {
			if (m.name.ToLower().IndexOf("bone") >= 0) {
				m.enabled = false;
			}
		}
	}
}
