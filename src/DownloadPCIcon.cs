using UnityEngine;

/// <summary>
/// This has no behaviour; Start and Update are both empty.
/// </summary>
public class DownloadPCIcon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
