using UnityEngine;

public class InfosOnCockpit : MonoBehaviour {
	private Aircraft aicraft;
	public UILabel lblInfos;
	bool hasCockpit;
	void Start () {

		// Refreshes ten times a second instead of every frame.
		InvokeRepeating("atualizarInformacoes", 0.1f, 0.1f);
	}

	public void atualizarInformacoes()
	{
		if (!aicraft) 
		{
			aicraft = FindObjectOfType<Aircraft> ();
			if (aicraft != null) {
				AircraftInfo _iaircraft = aicraft.GetComponent<AircraftInfo> ();
				if (_iaircraft != null) {
					hasCockpit = _iaircraft.hasCockpit;
				}
			}
		} else {
			float knots = aicraft.GetAirspeedKnots ();
			// 1 knot is 1.852 km/h; 100 knots gives 185.2 km/h and about 115 mph.
			float kmh = knots * 1.852f;
			float mph = kmh * 0.621f;
			float altitude = aicraft.GetAltitude ();
			float direction = aicraft.transform.localEulerAngles.y;
			string infoString = "Speed: "+ ((int) mph) +"mph | "+ ((int)kmh) +"kmh | Altitude: "+ ((int) altitude) +" ft Direction: "+ ((int) direction) +"'" ;
			lblInfos.text = infoString;

			// Shown only when the aircraft reports a cockpit and the cockpit camera is active;
			// with no AircraftInfo, hasCockpit stays false.
			lblInfos.enabled = (hasCockpit)? CockpitCam.cockpitCamIsActive: false;
		}
	}
}
