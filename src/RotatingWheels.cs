/*
 * Spins the wheel about local x each frame in proportion to airspeed, capped at 100 knots and 50
 * degrees per frame. reverse flips the direction.
 */
using UnityEngine;

public class RotatingWheels : MonoBehaviour {

	Vector3 rotation;
	Aircraft aircraft;
	public bool reverse;

	// Use this for initialization
	void Start () {
		rotation = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		if(aircraft == null){
			aircraft = FindObjectOfType<Aircraft>();

		}else{
			float speedFactor = (aircraft.GetAirspeedKnots()/100.0f);
			speedFactor = speedFactor > 1 ? 1 : speedFactor;
			
			rotation.x = (reverse ? -1 : 1)*50*speedFactor;
			
			
			// Above altitude 3 the spin drops to 1/25. For example, 60 knots gives 30 degrees on
			// the ground and 1.2 in the air.
			rotation.x = aircraft.GetAltitude() > 3 ? rotation.x/25.0f : rotation.x;
			
			transform.Rotate(rotation);
		}

	}
}
