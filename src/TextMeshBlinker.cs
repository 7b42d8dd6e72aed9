/*
 * Toggles this object's MeshRenderer every interval seconds, starting one interval after start, so
 * the text blinks.
 */
using UnityEngine;

public class TextMeshBlinker : MonoBehaviour {
	
	public float interval;
	
	MeshRenderer meshRenderer;
	
	// Use this for initialization
	void Start () {
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		InvokeRepeating("blink", interval, interval);
	}
	
	void blink () {
		meshRenderer.enabled = !meshRenderer.enabled;
	}

}
