/*
 * Jolts this object's local position at random moments to fake turbulence, scaled by weather,
 * airspeed and altitude. Each call moves x and y by one signed offset, schedules the next jolt,
 * and calls adjust after 0.2 s to restore the position saved in Start.
 */
using UnityEngine;

public class Turbulence : MonoBehaviour {

	public float power = 1f;

	public float initAtKnots = 30f;
	
	private Aircraft aircraft;
	private Vector3 firstPosition;
	
	// Use this for initialization
	void Start () {
		aircraft = GameObject.FindObjectOfType<Aircraft>();
		firstPosition = transform.localPosition;
		Invoke("turbulence",1f);
	}
	
	/// <summary>
	/// Start makes the first call 1 s in; each call then reschedules the next through Invoke.
	/// </summary>
	void turbulence(){
		
		float plus =  0f;
		
		// choise a wheater
		float timeToNextTurbulence=0f;
		// Integer Random.Range excludes its upper bound, so clear sky gives plus 0 to 4 and waits
		// of 3 to 14 s. Unmatched weather leaves both at 0.
		if(TimeOfTheDay.wheater==TimeOfTheDay.WHEATER_CLEAR_SKY) { plus = Random.Range(0,5); timeToNextTurbulence = Random.Range(3, 15);}
		else if(TimeOfTheDay.wheater==TimeOfTheDay.WHEATER_SOME_CLOUDS) { plus = Random.Range(0,10); timeToNextTurbulence = Random.Range(3, 15); }
		else if(TimeOfTheDay.wheater==TimeOfTheDay.WHEATER_RAINING) { plus = Random.Range(0,20); timeToNextTurbulence = Random.Range(2, 5); }
		else if(TimeOfTheDay.wheater==TimeOfTheDay.WHEATER_THUNDER_STORM) { plus = Random.Range(0,40); timeToNextTurbulence = Random.Range(1, 3); }
		
		float fator = (aircraft.GetAirspeedKnots())/initAtKnots;
		fator = (fator>1)?1:fator;
		
		// Clamped to 1..2, so it is 1 below 500 and 2 from 1000 up, then forced to 0.1 above 4000.
		float altFator = aircraft.GetAltitude()/500f;
		
		altFator = (altFator<1)?1:altFator;
		altFator = (altFator>2)?2:altFator;
		
		// if altitude greather
		altFator = (aircraft.GetAltitude()>4000)?0.1f:altFator;

		plus = ((plus/10f)*fator*power)*altFator;

		bool sig = Random.Range(0,100)%2 == 0;
		
		float offset = (sig?-1:1) * plus;
		
		transform.localPosition = new Vector3(transform.localPosition.x + offset , transform.localPosition.y + offset, transform.localPosition.z);
		
		Invoke("turbulence",timeToNextTurbulence);
		Invoke("adjust",0.2f);
	}
	
	void adjust(){
		transform.localPosition = firstPosition;
	}
}
