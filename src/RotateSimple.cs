using UnityEngine;

/// <summary>
/// Spins every frame about the chosen local axes at speed degrees per second.
/// </summary>
public class RotateSimple : MonoBehaviour {

	public bool x = true;
	public bool y=false;
	public bool z=false;

    public float speed = 100f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(x ? 1 : 0,y ? 1 : 0,z ? 1 : 0) * Time.deltaTime * speed);
	}
}
