/*
 * Declares private aircraft, previous position and rotation fields; Start is empty.
 */
using UnityEngine;

public class RoundPosition : MonoBehaviour {

	Aircraft aircraft;

	Vector3 oldPos;
	Vector3 oldEuler;
	
	void Start () {
		
	}
}
