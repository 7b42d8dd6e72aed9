/*
 * Stores per-aircraft settings such as name, joystick multipliers, type, group, price and roll
 * damping. Start fills an empty name from the game object's name. Update looks for an Aircraft
 * every frame until it finds one, then copies rollwiseDamping into it.
 */
using UnityEngine;

public class AircraftInfo : MonoBehaviour {
	
	public string aircraftName = string.Empty;
	public float joystickXMultiplicador = 1f;
	public float joystickYMultiplicador = 1f;

	public static int AIRCRAFT_SMALL = 0;
	public static int AIRCRAFT_MEDIUM = 1;
	public static int AIRCRAFT_HEAVY = 2;
	public static int AIRCRAFT_JET = 3;
	
	public enum AircraftType {small=0, medium=1, heavy=2, jet=3};
	public AircraftType aircraftType;

	public enum AircraftGroup {Small=0, Comercial=1, Cargo=2, Jet=3};
	public const int AIRCRAFT_GROUP_SMALL = 0, AIRCRAFT_GROUP_COMERCIAL = 1, AIRCRAFT_GROUP_CARGO = 2, AIRCRAFT_GROUP_JET = 3;
	public AircraftGroup aircraftGroup;

	public int price = 0;

	public int indice = 0;

	public float rollwiseDamping = 5f;
	private Aircraft aircraft;
	
	// Use this for initialization
	void Start () {
		if (aircraftName.Equals(string.Empty)) {
			aircraftName = gameObject.name;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// After an Aircraft is found, this branch never runs again, so later changes to
		// rollwiseDamping are not copied.
		if (aircraft == null)
		{
			aircraft = FindObjectOfType<Aircraft>();
			if (aircraft != null)
				aircraft.RollwiseDamping = rollwiseDamping;
		}
	}


	public bool hasCockpit = false;
}
