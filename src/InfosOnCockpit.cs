/*
 * Every 0.1 seconds, looks for the scene's Aircraft and its cockpit flag, and on later ticks
 * writes speed, altitude and heading into a label shown only when the aircraft has a cockpit and
 * the cockpit camera is active.
 */
using UnityEngine;

public class InfosOnCockpit : MonoBehaviour {
	private Aircraft aircraft;
	public UILabel lblInfos;
	bool hasCockpit;
	void Start () {

		InvokeRepeating("atualizarInformacoes", 0.1f, 0.1f);
	}

	public void atualizarInformacoes()
	{
		if (!aircraft) 
		{
			aircraft = FindObjectOfType<Aircraft> ();
			if (aircraft != null) {
				AircraftInfo aircraftInfo = aircraft.GetComponent<AircraftInfo> ();
				if (aircraftInfo != null) {
					hasCockpit = aircraftInfo.hasCockpit;
				}
			}
		} else {
			float knots = aircraft.GetAirspeedKnots ();
			// One knot is 1.852 km/h and one km/h is about 0.621 mph, so 100 knots shows as 185
			// kmh and 115 mph.
			float kmh = knots * 1.852f;
			float mph = kmh * 0.621f;
			float altitude = aircraft.GetAltitude ();
			float direction = aircraft.transform.localEulerAngles.y;
			lblInfos.text = "Speed: "+ ((int) mph) +"mph | "+ ((int)kmh) +"kmh | Altitude: "+ ((int) altitude) +" ft Direction: "+ ((int) direction) +"'" ;

			lblInfos.enabled = (hasCockpit)? CockpitCam.cockpitCamIsActive: false;
		}
	}
}
