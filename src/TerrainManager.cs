/*
 * Instantiates the terreno prefabs one per second, starting five seconds after Start, at the
 * origin under this object's parent.
 */
using UnityEngine;

public class TerrainManager : MonoBehaviour {
	public GameObject[] terreno;

	private int indice;

	// Use this for initialization
	void Start () {
		Invoke ("load", 5f);	
	}

	void load(){
		GameObject cloneGO = (GameObject)Instantiate (terreno [indice], Vector3.zero, Quaternion.identity);
		cloneGO.transform.parent = transform.parent;
		indice++;
		if (indice < terreno.Length) {
			Invoke ("load", 1f);
		}
	}
}
