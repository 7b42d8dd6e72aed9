/*
 * Holds a list of transforms assigned in the Inspector, nothing more.
 */
using UnityEngine;

public class ChildrenList : MonoBehaviour {
	public Transform [] listOfTransform;
}
