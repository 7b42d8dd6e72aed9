/*
 * Runs a scripted flight tutorial as a chain of timed steps built on Invoke and InvokeRepeating.
 * Start loads mission 1 of the chosen plane, spawns a Cessna at the mission's waypoint and polls
 * checkTrottle; later steps teach throttle, climbing, turning right and left, and descending
 * before returning to the main menu. Each handoff resets the shared counter ctdTutorial and the
 * offset handY to 0, because every step method treats ctdTutorial == 0 as its own first call,
 * where it shows its hints and starts repeating itself.
 */
using UnityEngine;
using System.Collections;

public class MissionTutorial : MonoBehaviour
{
	public static bool isOnTutorial;
	
	#region Mission Methereology
	public enum Methereology {
		notset = -1,
		clear = 0,
		someclouds = 1,
		rain = 2,
		thunderStorm = 3
	}
	public MissionTutorial.Methereology MethereologyStatus;
	#endregion
	
	public static string WEATHER = "WEATHER";
	public static string MISSION_COMPLETED = "MISSION_COMPLETED";
	public static string MISSION_UNLOCKED = "MISSION_UNLOCKED";
	public static string MISSION_TO_PLAY = "MISSION_TO_PLAY";
	
	public GameObject missionCompletedText;
	
	private Waypoint point;
	
	private GameObject planeToSpawn;
	
	private Airport[] lstAirports;
	
	public static Airport initialAirport;
	public static Airport finalAirport;
	public static Mission mission;
	public int planeOnDevelopment;
	public UISprite sptHand;
	public UISprite sptThrottle;
	/// <summary>
	/// Offset shared by the hand's position on the throttle and the rising lblNiceJob label, so
	/// handoffs reset it.
	/// </summary>
	private float handY;
	public UILabel lblWelcome;
	public UILabel lblTitle;
	public UILabel lblDescription;
	public UISprite background;
	public UILabel lblNiceJob;
	public GameObject ArrowDown;
	public GameObject ArrowUp;
	public GameObject ArrowLeft;
	public GameObject ArrowRight;
	public GameObject[] lstInactives;
	private Aircraft aircraft;
	public UISprite sptDevice;
	private int ctdTutorial;
	/// <summary>
	/// Altitude captured when the climb step starts; that step ends once the aircraft is more than
	/// 20 above it.
	/// </summary>
	private float altitudeAircraft;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		Resources.UnloadUnusedAssets();
		ArrayList missions = MissionGenerator.loadMissionFile();
		MissionPlane missionPlane = (MissionPlane)missions[planeOnDevelopment];
		
		Mission tutorialMission = (Mission)missionPlane.missions[1];
		
		planeToSpawn = (GameObject)Resources.Load("Aircraft/Cessna172");
		// loadMissionInfo sets point, which the spawn below reads, so it has to run first.
		loadMissionInfo(tutorialMission);
		LoadingManager load = this.gameObject.GetComponent<LoadingManager>();
		load.firstThingsFirst();
		// Zeroing x and z keeps only the y and w parts of the waypoint's rotation; the spawn takes
		// x and z from the waypoint but its height from the prefab.
		Quaternion quaternionWayPoint = point.transform.rotation;
		quaternionWayPoint.x = 0;
		quaternionWayPoint.z = 0;
		Instantiate(planeToSpawn, new Vector3(point.transform.position.x,planeToSpawn.transform.position.y,point.transform.position.z), quaternionWayPoint);
		// Polls every 0.2 s from ctdTutorial 0, so the throttle lesson opens on the 21st call,
		// about 4.2 s in.
		InvokeRepeating("checkTrottle", 0.2f, 0.2f);
		JoystickController.blockFadeOut = true;
		background.enabled = false;
		lblTitle.enabled = false;
		lblDescription.enabled = false;
		sptDevice.enabled = false;
		lblNiceJob.enabled = false;
		sptHand.gameObject.SetActive(false);
		foreach (GameObject ob in lstInactives) {
			ob.SetActive(false);
		}
		isOnTutorial = true;
	}

	private void checkTrottle() {
		if (ctdTutorial == 20) {
			lblWelcome.enabled = false;
			sptHand.transform.parent = sptThrottle.transform;
			sptHand.gameObject.SetActive(true);
			CancelInvoke("checkTrottle");
			InvokeRepeating("MoveHand", 0.02f, 0.02f);
			ctdTutorial = 0;
			background.enabled = true;
			lblTitle.enabled = true;
			lblDescription.enabled = true;
			lblTitle.text = "Accelerate your Aircraft";
			lblDescription.text = "Touch and drag the throttle lever to accelerate your aircraft. The faster you go, more lift you have and it is easier to takeoff";
			// Looked up only now, after the spawned aircraft exists; pitch reads its altitude
			// later.
			aircraft = FindObjectOfType<Aircraft>();
		}
		ctdTutorial++;
	}
	
	private void MoveHand() {
		// The hand rises 0.3 per tick from the bottom of the throttle (-height/2) and wraps at the
		// top; a height of 90 takes 300 ticks, 6 s at 0.02 s.
		if (handY < sptThrottle.height) {
			handY += 0.3f;	
		}
		else {
			handY = 0;
		}
		sptHand.transform.localPosition = new Vector3(0, -sptThrottle.height/2f + handY, 0);
		ctdTutorial++;
		// Passing 0.7 ends the lesson: the hand is hidden, lblNiceJob starts rising from the
		// centre, and pitch runs 5 s later with ctdTutorial at 0.
		if (ThrottleController.actualThrottle > 0.7f) {
			lblNiceJob.transform.localPosition = new Vector3(0,0,0);
			lblNiceJob.enabled = true;
			CancelInvoke("MoveHand");
			InvokeRepeating("movingNiceJob", 0.02f, 0.02f);
			Invoke("pitch", 5);
			sptHand.transform.parent = background.transform.parent;
			sptHand.gameObject.SetActive(false);
			background.enabled = false;
			lblTitle.enabled = false;
			lblDescription.enabled = false;
			handY = 0;
			ctdTutorial = 0;
		}
	}
	
	/// <summary>
	/// Mirror of MoveHand: the hand moves down 0.3 per tick and wraps back to the top.
	/// </summary>
	private void MoveHandDown() {
		if (handY > 0) {
			handY -= 0.3f;	
		}
		else {
			handY = sptThrottle.height;
		}
		sptHand.transform.localPosition = new Vector3(0, -sptThrottle.height/2f + handY, 0);
	}
	
	/// <summary>
	/// handY keeps growing, so the label climbs 15 units per second until the next step cancels
	/// this.
	/// </summary>
	private void movingNiceJob() {
		handY += 0.3f;
		lblNiceJob.transform.localPosition = new Vector3(0,handY,0);
	}
	/// <summary>
	/// Entered once through Invoke; at ctdTutorial 0 it shows the climb hints and repeats itself
	/// every 0.5 s. Each tick tilts the device sprite 3 degrees about x, snapping it upright every
	/// 10 ticks.
	/// </summary>
	private void pitch() {
		if (ctdTutorial == 0) {
			lblNiceJob.enabled = false;
			CancelInvoke("movingNiceJob");
			InvokeRepeating("pitch", 0.5f, 0.5f);
			sptDevice.enabled = true;
			ArrowDown.SetActive(true);
			background.enabled = true;
			lblTitle.enabled = true;
			lblDescription.enabled = true;
			lblTitle.text = "Going up";
			lblDescription.text = "To make your aircraft go up, you need to turn your device as the arrows indicate.";
			altitudeAircraft = aircraft.GetAltitude();
		}
		ctdTutorial ++;
		sptDevice.transform.Rotate(new Vector3(3,0,0));
		if (ctdTutorial % 10 == 0) {
			sptDevice.transform.rotation = Quaternion.identity;
		}
		// Judged by height gained since the step began: captured at 100, it ends once GetAltitude
		// returns more than 120.
		if (aircraft.GetAltitude() > altitudeAircraft + 20) {
			lblNiceJob.enabled = true;
			lblNiceJob.text = "Great takeoff!";
			background.enabled = false;
			lblTitle.enabled = false;
			lblDescription.enabled = false;
			handY = 0;
			InvokeRepeating("movingNiceJob", 0.02f, 0.02f);
			CancelInvoke("pitch");
			Invoke("turnRight", 5);
			ctdTutorial = 0;
			sptDevice.enabled = false;
			ArrowDown.SetActive(false);
			sptDevice.transform.rotation = Quaternion.identity;
		}
	}
	
	/// <summary>
	/// Does not check the aircraft: it shows the tilt for ten 0.5 s ticks, turning the device
	/// sprite -3 degrees about z each time, then starts turnLeft one second later.
	/// </summary>
	private void turnRight() {
		if (ctdTutorial == 0) {
			lblNiceJob.enabled = false;
			CancelInvoke("movingNiceJob");
			InvokeRepeating("turnRight", 0.5f, 0.5f);
			sptDevice.enabled = true;
			ArrowRight.SetActive(true);
			background.enabled = true;
			lblTitle.enabled = true;
			lblDescription.enabled = true;
			lblTitle.text = "Turning";
			lblDescription.text = "To go right, tilt your device right.";
			sptDevice.enabled = true;
		}
		ctdTutorial ++;
		sptDevice.transform.Rotate(new Vector3(0,0,-3));
		if (ctdTutorial == 10) {
			background.enabled = false;
			lblTitle.enabled = false;
			lblDescription.enabled = false;
			handY = 0;
			CancelInvoke("turnRight");
			Invoke("turnLeft", 1);
			ctdTutorial = 0;
			ArrowRight.SetActive(false);
			sptDevice.enabled = false;
			sptDevice.transform.rotation = Quaternion.identity;
		}
	}
	
	/// <summary>
	/// Same ten-tick demonstration in the other direction. It leaves lblNiceJob and movingNiceJob
	/// alone because turnRight already hid and cancelled them.
	/// </summary>
	private void turnLeft() {
		if (ctdTutorial == 0) {
			InvokeRepeating("turnLeft", 0.5f, 0.5f);
			lblTitle.text = "Turning";
			lblDescription.text = "To go left, tilt your device left.";
			background.enabled = true;
			lblTitle.enabled = true;
			lblDescription.enabled = true;
			ArrowLeft.SetActive(true);
			sptDevice.enabled = true;
		}
		ctdTutorial ++;
		sptDevice.transform.Rotate(new Vector3(0,0,3));
		if (ctdTutorial == 10) {
			lblNiceJob.enabled = true;
			lblNiceJob.text = "Nice controls!";
			background.enabled = false;
			lblTitle.enabled = false;
			lblDescription.enabled = false;
			handY = 0;
			ctdTutorial = 0;
			InvokeRepeating("movingNiceJob", 0.02f, 0.02f);
			CancelInvoke("turnLeft");
			Invoke("turnDown", 8);
			sptDevice.enabled = false;
			ArrowLeft.SetActive(false);
			sptDevice.transform.rotation = Quaternion.identity;
		}
	}
	
	/// <summary>
	/// Pairs the throttle hand, moving down through MoveHandDown, with the up arrow and the device
	/// tilt. It runs twenty ticks, about 10 s, whatever the player does, then schedules
	/// GoToMainMenu.
	/// </summary>
	private void turnDown() {
		if (ctdTutorial == 0) {
			lblNiceJob.enabled = false;
			CancelInvoke("movingNiceJob");
			InvokeRepeating("turnDown", 0.5f, 0.5f);
			lblTitle.text = "Going down and landing";
			lblDescription.text = "To land your aircraft, you need to decrease your speed on throttle lever and also tilt your device as the arrows indicate.";
			background.enabled = true;
			lblTitle.enabled = true;
			lblDescription.enabled = true;
			ArrowUp.SetActive(true);
			sptDevice.enabled = true;
			handY = sptThrottle.height;
			sptHand.transform.parent = sptThrottle.transform;
			sptHand.gameObject.SetActive(true);
			InvokeRepeating("MoveHandDown", 0.02f, 0.02f);
		}
		ctdTutorial ++;
		sptDevice.transform.Rotate(new Vector3(3,0,0));
		if (ctdTutorial % 10 == 0) {
			sptDevice.transform.rotation = Quaternion.identity;
		}
		if (ctdTutorial == 20) {
			ArrowUp.SetActive(false);
			sptHand.gameObject.SetActive(false);
			lblNiceJob.enabled = true;
			lblNiceJob.text = "Nice! Now, you are ready to flight!";
			background.enabled = false;
			lblTitle.enabled = false;
			lblDescription.enabled = false;
			handY = 0;
			ctdTutorial = 0;
			CancelInvoke("MoveHandDown");
			InvokeRepeating("movingNiceJob", 0.02f, 0.02f);
			CancelInvoke("turnDown");
			Invoke("GoToMainMenu", 5);
			sptDevice.enabled = false;
		}
	}
	
	#region Mission Management
	/// <summary>
	/// Stores the mission statically and in MissionGenerator, then matches child Airport objects by
	/// name to the start and end airports, and a Waypoint under the start airport to
	/// mission.direction. point is cleared first, so a failed match leaves null; finalAirport
	/// changes only on a match. Returns whether a waypoint matched.
	/// </summary>
	public bool loadMissionInfo(Mission mission_){
		mission = mission_;
		MissionGenerator.setCurrentMission(mission);
		
		// The weather is set to some clouds here whatever the mission holds.
		TimeOfTheDay.wheater = TimeOfTheDay.WHEATER_SOME_CLOUDS;
		
		string missionInfo = mission.missionPlane.prefabName;
		missionInfo = missionInfo + " InitAt: " + mission.aeroportoInicial;
		missionInfo = missionInfo + " Direction: " + mission.direction;
		missionInfo = missionInfo + " EndAt: " + mission.aeroportoFinal;
		missionInfo = missionInfo + " Landing Runway: " + mission.landingRunway;
		Debug.Log ("Mission: " + missionInfo);
		
		lstAirports = this.gameObject.GetComponentsInChildren<Airport>();
		Airport initAt = null;
		foreach (Airport ap in lstAirports) {
			if (ap.gameObject.name == mission.aeroportoInicial) {
				initAt = ap;
				break;
			}
		}
		initialAirport = initAt;
		foreach (Airport ap in lstAirports) {
			if (ap.gameObject.name == mission.aeroportoFinal) {
				finalAirport = ap;
				break;
			}
		}
		Waypoint[] lstPoints = initAt.GetComponentsInChildren<Waypoint>();
		point = null;
		foreach (Waypoint w in lstPoints) {
			if (w.gameObject.name == mission.direction) {
				point = w;
				break;
			}
		}
		if (point != null)
			return true;
		return false;
	}
	
	/// <summary>
	/// Saves PlayerPrefs before switching to the Loading scene, so the TO_LOAD value is written
	/// first.
	/// </summary>
	public void GoToMainMenu(){
		isOnTutorial = false;
		JoystickController.blockFadeOut = false;
		PlayerPrefs.SetString("TO_LOAD", "MainMenu");
		PlayerPrefs.Save();
		Application.LoadLevel("Loading");
	}
	#endregion
}
