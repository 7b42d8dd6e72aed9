/*
 * Flies an online aircraft between airports. Each frame it turns gradually toward a point
 * defaultAltitude above the target airport and moves forward at a constant speed. Within
 * minimalArriveDistance of that point, it picks another airport.
 */
using UnityEngine;

public class OnlineAircraft : MonoBehaviour {

	public float aircraftSpeed;
	public float aircraftRotationSpeed;
	
	public GameObject body;
	
	public TextMesh label;

	public Transform target;
	public Vector3 targetPosition;
	
	public float defaultAltitude;

	public float minimalArriveDistance = 50.0f;
	
	public Transform[] listOfAirports;
	
	public void SetTargetAirport (Transform currentTarget) {
		// Int Random.Range excludes its upper bound, so with 4 airports this yields 0 to 2; index
		// 3 is reached only by the step past a match with the current airport.
		int airportIndex = Random.Range(0, listOfAirports.Length-1);
		
		if (currentTarget == listOfAirports[airportIndex]) {
			airportIndex++;
			if (airportIndex == listOfAirports.Length) {
				airportIndex = 0;
			}
		}
		
		target = listOfAirports[airportIndex];		
		targetPosition = target.position;
		targetPosition.y += defaultAltitude;
	}
	
	
	void Update () {
		if (target!= null) {
			
			Quaternion targetRotation = Quaternion.LookRotation(targetPosition - transform.position);
			
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, aircraftRotationSpeed/2.0f * Time.deltaTime);

			transform.position += transform.forward * aircraftSpeed * Time.deltaTime;
		
			if (Vector3.Distance(transform.position, targetPosition) <= minimalArriveDistance) {
				SetTargetAirport(target);
			}
		}
		
	}
}
