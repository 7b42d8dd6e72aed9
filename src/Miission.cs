using UnityEngine;

/// <summary>
/// Attached to a game object but holds no fields and does nothing in Start or Update.
/// </summary>
public class Miission : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
