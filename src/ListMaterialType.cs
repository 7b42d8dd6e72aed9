/*
 * Logs, at start, the name of each listed material whose shader name contains "Cutout" or
 * "Leaves".
 */
using UnityEngine;

public class ListMaterialType : MonoBehaviour {

	public Material[] materialList;

	void Start () {
		
		foreach (Material m in materialList) {
			if (m.shader.ToString().Contains("Cutout") || m.shader.ToString().Contains("Leaves")) {
				Debug.Log("material CUTOUT "+m.name);
			}
		}
	}
}
