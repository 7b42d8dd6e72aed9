/*
 * Turns the object to face the pivot transform every frame.
 */
using UnityEngine;

public class RotationCamera : MonoBehaviour {
	
	public Transform pivot;
	
	public float maxY;
	public float minY;
	
	void Start () {
	
	}
	
	void Update () {
		transform.LookAt(pivot);
		
	}
}
