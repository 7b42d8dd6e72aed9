using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[AddComponentMenu("UnityFS/Aircraft")]
public class Aircraft : MonoBehaviour {
	
	/// <summary>
	/// How strongly the roll is damped. AircraftInfo sets it from the aircraft's own value.
	/// </summary>
	public float RollwiseDamping = 5f;
	
	/// <summary>
	/// The rigidbody's speed in knots. For example, 50 m/s gives 97 knots.
	/// </summary>
	public float GetAirspeedKnots(){
		return rigidbody.velocity.magnitude*Conversions.MetersPerSecondToKnots;
	}
	
	/// <summary>
	/// The height above y = 0 in feet. For example, 1000 m gives 3280 ft.
	/// </summary>
	public float GetAltitude(){
		return transform.position.y*Conversions.MetersToFeet;
	}
}
