/*
 * One second after start, splits the label list into lines, adds 0 or 1 to the aircraft count, and
 * spawns that many aircraft. Each gets a random Resources prefab, a random airport to start above
 * at altitude 1000, a random label and a first destination.
 */
using UnityEngine;

public class OnlineAircraftController : MonoBehaviour {
	
	public Transform[] listOfAirports;
	
	public string[] listOfAircrafts;
	
	public TextAsset labelList;
	
	public int numberOfOnlineAircrafts = 3;
	
	int airportIndex = 0;
	
	string[] listOfLabels;
	
	void CreateOnlineAircraft (int aircraftIndex) {
		GameObject aircraft = (GameObject) Resources.Load("AircraftOnline/"+listOfAircrafts[aircraftIndex]);

		Transform currentAirport = listOfAirports[Random.Range(0,listOfAirports.Length-1)];
		
		Vector3 aircraftPosition = currentAirport.position;
		aircraftPosition.y = 1000.0f;
		
		aircraft = (GameObject)Instantiate (aircraft, aircraftPosition, Quaternion.identity);
		
		int labelIndex = Random.Range(0, listOfLabels.Length-1);
		
		string suffix = string.Empty;
		
		// About half the aircraft get a numeric suffix such as "_417", so repeated labels differ.
		if (Random.Range(0,1000) % 2 == 0) {
			suffix = "_"+Random.Range(0,1000);
		}
		
		OnlineAircraft onlineAircraft = aircraft.GetComponent<OnlineAircraft>();
		onlineAircraft.label.text = listOfLabels[labelIndex].Trim()+suffix;
		onlineAircraft.label.color = Color.red;
		
		onlineAircraft.listOfAirports = listOfAirports;
		onlineAircraft.SetTargetAirport(currentAirport);
	}
	
	
	void Start () {
		Invoke("InitOnlineAircrafts", 1);
	}
	
	void InitOnlineAircrafts () {

		char[] delimiters = {'\r'};
		// Lines are split on carriage return only, so the Trim in CreateOnlineAircraft removes the
		// newline left at the start of each CRLF line.
		listOfLabels = labelList.text.Split(delimiters);
		
		numberOfOnlineAircrafts += Random.Range(0,2);
		for (int i=0; i<numberOfOnlineAircrafts;i++) {
			CreateOnlineAircraft(Random.Range(0,listOfAircrafts.Length));
		}
	}
}
