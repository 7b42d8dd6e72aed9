/*
 * Records an aircraft's flight and replays it. While recording, every third physics step stores a
 * Sample of pose, airspeed and a gear event, and the list is appended to a numbered chunk file
 * whenever it passes 1500 samples. commitReplay writes the last chunk plus an empty marker file
 * that loadReplay requires. Playback poses the kinematic target forward chunk by chunk, or
 * backward within the loaded chunk, at 1x to 4x.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class ReplayManager : MonoBehaviour {
	public static string REPLAY_MODE = "REPLAY_MODE";
	
	
	public Camera currentCamera;
	
	public TextMesh labelReplay;
	
	public Transform buttonPlay;
	public Transform buttonPause;
	public Transform buttonSpeed;
	public Transform target;
	
	/// <summary>
	/// A nonzero value marks a gear change for the next recorded sample; record resets it to 0, so
	/// the event lands in exactly one sample.
	/// </summary>
	public int landingGear;
	
	PropelerController[] listOfPropelerController;
	Aircraft aircraft;
	public ButtonsController buttonsController;
	
	
	public enum Action : int {
		idle = 0,
		record = 1,
		play_forward = 2,
		play_backward = 3,
		pause = 4,
		done = 5
	};
	
	Action action = Action.idle;
	
	ArrayList listOfSamples;
	int sampleIndex;
	
	int speed = 1;
	static ReplayManager instance;
	
	int ctrl;
	
	int maxBufferSize = 1500;
	
	string filename;
	int replayFileIndex;
	
	/// <summary>
	/// Set once commitReplay has run, so later calls do nothing for this instance.
	/// </summary>
	bool commited;
	
	void Awake () {
		instance = this;
	}
	
	public void setFilename (string filename) {
		this.filename = filename;
	}
	
	public static ReplayManager sharedInstance() {
		return instance;
	}
	
	void hideMissionCompleted() {
		GameObject o = GameObject.Find("MissionCompleted");
		if (o != null) {
			o.SetActive(false);
		}
	}
	
	void clearScene() {
		Invoke("hideMissionCompleted", 2.0f);
		GameObject[] listOfFlames = GameObject.FindGameObjectsWithTag("Flames");
		
		foreach (GameObject o in listOfFlames) {
			Destroy(o);
		}
	}
	
	public static bool isReplayAvailable (string prefabName, int missionIndex) {

		// Checks for the marker file commitReplay creates; e.g. prefab "Plane" and mission 3 check
		// "Plane3.dat".
		string filename = prefabName+missionIndex+".dat";
		return File.Exists(Application.persistentDataPath+"/"+filename);
	}
	
	
	public void showReplayScreen (bool commit) {
		
		buttonsController.enabled = true;
		
		int currentMissionIndex = PlayerPrefs.GetInt(MainMenuController.CURRENT_MISSION);
		string filename = MissionCreator.mission.missionPlane.prefabName+currentMissionIndex;
		
		setFilename(filename);
		
		// Commit sets the action to idle and empties the list, so after the index reset the first
		// playback step finds no samples and loads chunk 0.
		if(commit) {
			commitReplay();
			replayFileIndex = 0;
			sampleIndex = 0;
		}
		
		GameObject o = GameObject.Find("Instruments");
		if (o != null) {
			o.SetActive(false);
		}
		
		o = GameObject.Find("Controls");
		if (o != null) {
			o.SetActive(false);
		}

		currentCamera.gameObject.SetActive(true);

		target.rigidbody.isKinematic = true;
		
		listOfPropelerController = (PropelerController[]) FindObjectsOfType (typeof (PropelerController));
		
		aircraft = target.GetComponent<Aircraft>();
		clearScene();
		
		setAction(Action.play_forward);
	}
	
	public void setAction (Action action) {

		Action oldAction = this.action;
		
		this.action = action;

		if (this.action == Action.play_forward) {
			// Pressing play again while playing resets speed to 1. After pause it goes on where it
			// stopped; a finished replay starts again from its first chunk; after any other state it
			// restarts the chunk in memory at its first sample.
			if (oldAction == Action.play_forward) {
				speed = 1;	
			} else if (oldAction == Action.done)  {
				replayFileIndex = 0;
				loadReplay();
				sampleIndex = 0;
			} else if (oldAction != Action.pause)  {
				sampleIndex = 0;
			}
		} else if (this.action == Action.play_backward) {
			// Pressing backward again resets speed to 1; after pause it resumes, otherwise it
			// starts from the last sample of the chunk in memory.
			if (oldAction == Action.play_backward) {
				speed = 1;	
			}
			else if (oldAction != Action.pause)  {
				sampleIndex = listOfSamples.Count-1;
			}
		}
		else if (this.action == Action.record) {
			// Recording deletes the chunks and marker for the current filename, so filename must
			// be set before this call.
			deleteOldReplay();
			listOfSamples = new ArrayList();
			replayFileIndex = 0;
		}
	}
	
	void deleteOldReplay () {
		replayFileIndex = 0;
		// Deletes chunks _0, _1 and onward until the first missing number, then the marker; chunks
		// after a gap stay.
		string fileWithPath = Application.persistentDataPath+"/"+filename+"_"+replayFileIndex+".dat";
		
		while (File.Exists(fileWithPath)) {
			File.Delete(fileWithPath);
			
			replayFileIndex++;
			fileWithPath = Application.persistentDataPath+"/"+filename+"_"+replayFileIndex+".dat";
		
		}

		string checkfileWithPath = Application.persistentDataPath+"/"+filename+".dat";
		if (File.Exists(checkfileWithPath)) {
			File.Delete(checkfileWithPath);
		}
	}
	
	public void commitReplay () {
		if (!commited) {
			commited = true;
			setAction(Action.idle);
			saveReplay();
			// The marker is empty; loadReplay requires it to exist before reading any chunk.
			FileStream fs = File.Create(Application.persistentDataPath+"/"+filename+".dat");
			fs.Close();
			
		}
	}
	
	void saveReplay (){

		string filenameWithPath = Application.persistentDataPath+"/"+filename+"_"+replayFileIndex+".dat";
		
		foreach (Sample sample in listOfSamples) {
			// Samples are separated by "\r"; File.ReadAllLines treats a lone carriage return as a
			// line break, so each sample reads back as one line.
			File.AppendAllText(filenameWithPath, sample+"\r");
		}

		replayFileIndex++;
		listOfSamples.Clear();
	}
	
	/// <summary>
	/// Loads chunk replayFileIndex into memory and advances the index; it returns false when the
	/// marker or chunk is missing, which ends forward playback.
	/// </summary>
	public bool loadReplay () {

		string checkFilenameWithPath = Application.persistentDataPath+"/"+filename+".dat";
		string filenameWithPath = Application.persistentDataPath+"/"+filename+"_"+replayFileIndex+".dat";
		
		if (File.Exists(checkFilenameWithPath) && File.Exists(filenameWithPath)) {
			
			string[] lines;
			
			lines = File.ReadAllLines(filenameWithPath);
			
			listOfSamples = new ArrayList();
			
			foreach (string buffer in lines) {
				Sample sample = new Sample();
				sample.FromString(buffer);
				listOfSamples.Add(sample);
			}
			
			replayFileIndex++;
			
			return true;
		}
		else if (File.Exists(checkFilenameWithPath) && replayFileIndex == 0) {
			
			string[] lines;
			
			lines = File.ReadAllLines(checkFilenameWithPath);
			
			listOfSamples = new ArrayList();
			
			foreach (string buffer in lines) {
				Sample sample = new Sample();
				sample.FromString(buffer);
				listOfSamples.Add(sample);
			}
			
			replayFileIndex++;
			
			return true;
		}
		
		return false;
	}
	
	void record () {

		if (aircraft == null) {
			aircraft = target.GetComponent<Aircraft>();
		}
		
		
		Sample sample = new Sample(target.position, target.eulerAngles, aircraft.GetAirspeedKnots(), landingGear);
		landingGear = 0;
		listOfSamples.Add(sample);
		
		// Saving once the count exceeds 1500 gives 1501 samples per chunk, apart from the final
		// chunk written by commit.
		if (listOfSamples.Count > maxBufferSize) {
			saveReplay();
		}
	}
	
	void animatePropeler (float speedKnots) {
		if(listOfPropelerController != null){
			foreach (PropelerController p in listOfPropelerController) {
				// With 5 as the maximum, the propeller fade changes only below 5 knots; e.g. 2.5
				// knots gives ratio 0.5.
				p.updateSpeed(speedKnots, 5.0f);
			}
		}
	}
	
	/// <summary>
	/// Advances speed samples per call; past the chunk's end it loads the next chunk, and when none
	/// remains the action becomes done.
	/// </summary>
	void playForward () {
		
		if (sampleIndex < listOfSamples.Count) {
			Sample sample = (Sample) listOfSamples[sampleIndex];
			
			target.position = sample.getPosition();
			target.eulerAngles = sample.getEulerAngles();
			
			if (sample.landingGear != 0) {
				GearControl.changeState = true;
			}
			
			animatePropeler(sample.speed);
			
			sampleIndex+= speed;
		}
		else if (loadReplay()){
			sampleIndex = 0;
		} else {
			action = Action.done;
		}
	}
	
	void playBackward () {

		// Backward playback stays within the chunk in memory and finishes at its first sample.
		if (sampleIndex >= 0) {
			Sample sample = (Sample) listOfSamples[sampleIndex];
			
			target.position = sample.getPosition();
			target.eulerAngles = sample.getEulerAngles();
			
			animatePropeler(sample.speed);
			
			sampleIndex-= speed;
		} else {
			action = Action.done;
		}
	}
	
	void FixedUpdate () {
		
		// ctrl runs 0 to 61 and wraps, so work runs on multiples of 3, with only two steps between
		// 60 and the next 0.
		if(ctrl %3 == 0) {
			if (action == Action.record) {
				record();
			}
			else if (action == Action.play_forward) {
				playForward();
			} 		
			else if (action == Action.play_backward) {
				playBackward();
			}
		}
		ctrl = (ctrl <=60) ? ctrl+1 : 0;
	}
	
	void onButtonPlayClicked () {
		
		AudioListener.pause = false;
		
		setAction(Action.play_forward);

		if (speed>1) {
			labelReplay.text = "Replay "+speed+"x";
		} else {
			labelReplay.text = "Replay";	
		}
	}
	
	void onButtonPauseClicked () {
		AudioListener.pause = true;
		
		setAction(Action.pause);
	}
	
	void onButtonSpeedClicked () {
		
		// Speed cycles 1, 2, 3, 4 and back to 1; the label shows the multiplier only above 1x.
		speed++;
		
		if(speed > 4) {
			speed = 1;
		}

		if (speed>1) {
			labelReplay.text = "Replay "+speed+"x";
		} else {
			labelReplay.text = "Replay";	
		}
	}
	
	void onButtonMainMenuClicked () {
		PlayerPrefs.SetString("TO_LOAD", "MainMenu");
		PlayerPrefs.Save();
		Application.LoadLevel("Loading");
	}
}

[System.Serializable]
public class Sample  {
	
	public Vector3 position;
	public Vector3 eulerAngles;
	public float speed;
	public int landingGear;
	
	public Sample () {
	}
	
	public Sample(Vector3 position, Vector3 eulerAngles, float speed, int landingGear) {
		this.position = position;
		this.speed = speed;
		this.landingGear = landingGear;
		this.eulerAngles = eulerAngles;
	}
	
	public Vector3 getPosition() {
		return position;
	}
	
	public Vector3 getEulerAngles () {
		return eulerAngles;
	}
	

	
	
	
	/// <summary>
	/// Reads the eight leading fields in ToString's order; the empty field after the trailing '#'
	/// is ignored.
	/// </summary>
	public void FromString (string buffer){
		
		string[] fields = buffer.Split('#');
		
		int index = 0;
		
		this.position = new Vector3(float.Parse(fields[index++]), float.Parse(fields[index++]), float.Parse(fields[index++]));
		this.eulerAngles = new Vector3(float.Parse(fields[index++]), float.Parse(fields[index++]), float.Parse(fields[index++]));
		this.speed = float.Parse(fields[index++]);
		this.landingGear = int.Parse(fields[index++]);
	}
	
	override
	public string ToString() {
		
		// Each value is rounded to two decimals and followed by '#'; e.g. position (1,2,3), angles
		// (0,90,0), speed 120.5 and gear 1 give "1.00#2.00#3.00#0.00#90.00#0.00#120.50#1#".
		string buffer = string.Empty;

		buffer+=this.position.x.ToString("0.00")+ "#"+
				this.position.y.ToString("0.00") + "#"+
				this.position.z.ToString("0.00")+ "#";
				
		buffer+=this.eulerAngles.x.ToString("0.00")+ "#"+
				this.eulerAngles.y.ToString("0.00") + "#"+
				this.eulerAngles.z.ToString("0.00")+ "#";
				
		buffer+=this.speed.ToString("0.00")+ "#";
		buffer+=this.landingGear + "#";
		
		return buffer;
	}
}
