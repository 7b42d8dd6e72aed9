/*
 * Describes one clickable target for ButtonsController: which object gets messaged and which
 * function is called.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	
	public GameObject target = null;
	public string targetName;
	public string targetFunction;
	public string customTag;

	void Start () {
		// A non-blank targetName replaces any target assigned in the Inspector.
		if (targetName != null && targetName.Trim().Length > 0)		
			target = GameObject.Find(targetName);
	}
}
