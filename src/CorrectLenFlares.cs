using UnityEngine;

/// <summary>
/// This only holds a flare reference; Start does nothing.
/// </summary>
public class CorrectLenFlares : MonoBehaviour {
	public Flare flare;

	// Use this for initialization
	void Start () {
	
	}
}
