using UnityEngine;

/// <summary>
/// Empty behavior with no effect.
/// </summary>
public class TesterController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
