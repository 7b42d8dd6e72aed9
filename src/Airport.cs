using UnityEngine;

public class Airport : MonoBehaviour {
	

	public enum airportSize {aeroclube, aeroporto, aeroportoInternacional};
	public const int AIRPORT_MEDIO = 1, AIRPORT_GRANDE = 2;
	public airportSize porte;

	public string _name = string.Empty;
	/// <summary>
	/// Starts with one entry, so a single runway slot is ready to fill.
	/// </summary>
	public Runway[] runways = new Runway[1];
	public float latitude;
	public float longitude;


	// Use this for initialization
	void Start () {
	}

	
	// Update is called once per frame
	void Update () {		
	}
}
