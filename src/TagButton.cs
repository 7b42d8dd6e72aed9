/*
 * Stores an integer tag on a button object.
 */
using UnityEngine;

public class TagButton : MonoBehaviour {
	
	public int customTag;
}
