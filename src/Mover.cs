using UnityEngine;

public class Mover : MonoBehaviour {

	public Vector3 pos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves pos per frame along local axes; speed follows frame rate.
		gameObject.transform.Translate(pos);
		Debug.Log(transform.position);
	}
}
