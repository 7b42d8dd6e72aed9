using UnityEngine;

/// <summary>
/// Serializable, so Airport's runway array is stored and edited per scene.
/// </summary>
[System.Serializable]
public class Runway
{
	public string top = string.Empty;
	public string down = string.Empty;
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
