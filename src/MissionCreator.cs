/*
 * Sets up a flight scene from a Mission and tracks its completion. Start takes the current
 * mission, or a fixed one from the mission file when none is set. It resolves the airports and the
 * direction waypoint among child components, then spawns the plane prefab at that waypoint. Once
 * the plane exists, ReplayManager either plays a saved replay or starts recording. The static
 * mission and airport fields keep this state for other code. checkMissionCompleted saves progress
 * to PlayerPrefs, then timed Invoke calls grant the reward and open the replay screen.
 */
using UnityEngine;
using System.Collections;

public class MissionCreator : MonoBehaviour {

 	
	/// <summary>
	/// notset (-1) means the inspector value defers to the weather saved in PlayerPrefs under
	/// WEATHER.
	/// </summary>
	public enum Methereology {notset = -1,clear = 0,someclouds = 1, rain = 2, thunderStorm = 3};
	public Methereology MethereologyStatus;
	private Waypoint point;
	public GameObject missionCompletedText;
	private GameObject planeToSpawn;
	private Airport[] lstAirports; 
	public static Airport initialAirport;
	public static Airport finalAirport;
	public static Mission mission;
	/// <summary>
	/// The MISSION_* strings are PlayerPrefs key prefixes, joined with the prefab name and a
	/// mission number, e.g. MISSION_COMPLETED + prefab + 3.
	/// </summary>
	public static string WEATHER = "WEATHER";
	public static string MISSION_COMPLETED = "MISSION_COMPLETED";
	public static string MISSION_UNLOCKED = "MISSION_UNLOCKED";
	public static string MISSION_TO_PLAY = "MISSION_TO_PLAY";

	/// <summary>
	/// Index into the mission file's plane list, read only by loadDevelopmentMission.
	/// </summary>
	public int planeOnDevelopment = 0;
	// Use this for initialization
	void Start () {

		Application.targetFrameRate = 60;
		Resources.UnloadUnusedAssets(); 

		// With no current mission set, loadDevelopmentMission picks a fixed plane and mission instead.
		if(MissionGenerator.getCurrentMission()==null){ 
			loadDevelopmentMission();
		}
		else {
			// The plane is spawned only when loadMissionInfo found the direction waypoint;
			// otherwise the scene gets no plane.
			if(loadMissionInfo(MissionGenerator.getCurrentMission())){

				LoadingManager currentLoadingController = gameObject.GetComponent<LoadingManager>();
				currentLoadingController.firstThingsFirst();
				Quaternion q =point.transform.rotation;
				// Keeping only the y and w parts leaves a turn about the vertical axis, so the
				// plane copies the waypoint's heading but not its pitch or roll.
				q.x = 0;
				q.z = 0;
				
			// X and z come from the waypoint, while height comes from the prefab's own y position.
			GameObject plane = (GameObject)Instantiate (planeToSpawn,new Vector3(point.transform.position.x,
		                     planeToSpawn.transform.position.y,
		                     point.transform.position.z),
		                     q
		                     );
				
				plane.tag = "Player";

				setupReplayManager(plane.transform);	
				// Unity calls ShowAds by name 5 seconds after spawning.
				Invoke("ShowAds",5f);
			}
		}
	}

	private void ShowAds(){
		TGMediation.ShowBanner(false);
	}

	private void setupReplayManager(Transform target){

		ReplayManager.sharedInstance().target = target;
		// The replay file name is the prefab name followed by the current mission number, e.g.
		// "Jet" and 2 give "Jet2".
		ReplayManager.sharedInstance().setFilename(mission.missionPlane.prefabName + PlayerPrefs.GetInt(MainMenuController.CURRENT_MISSION));

		// A REPLAY_MODE of 1 plays back a saved replay. If that replay can't be loaded, the
		// Loading scene opens with TO_LOAD set to MainMenu.
		if(PlayerPrefs.GetInt(ReplayManager.REPLAY_MODE)==1){
			if(ReplayManager.sharedInstance().loadReplay()){
				ReplayManager.sharedInstance().showReplayScreen(false);
			}
			else{
				PlayerPrefs.SetString("TO_LOAD","MainMenu");
				PlayerPrefs.Save();
				Application.LoadLevel("Loading");
			}
		}
		else
			ReplayManager.sharedInstance().setAction(ReplayManager.Action.record);
	}
	
	private void loadDevelopmentMission(){
		

		ArrayList missionPlanes = MissionGenerator.loadMissionFile();

		MissionPlane missionPlane = (MissionPlane)missionPlanes[planeOnDevelopment];
		
		
		// The mission index is fixed at 1, the plane's second mission.
		int missionIndex = 1;
		
		Mission developmentMission = (Mission)missionPlane.missions[missionIndex];
		
		
		if(loadMissionInfo(developmentMission)){

			LoadingManager currentLoadingController = gameObject.GetComponent<LoadingManager>();
			currentLoadingController.firstThingsFirst();
			Quaternion q = point.transform.rotation;
			 
			q.x = 0;
			q.z = 0;
			
			GameObject plane = (GameObject)Instantiate (planeToSpawn,new Vector3(point.transform.position.x,
			                                                                     planeToSpawn.transform.position.y,
			                                                                     point.transform.position.z),
			                                            q
			                                            );
			plane.tag = "Player";
			
			setupReplayManager(plane.transform);	
		}
	}

	/// <summary>
	/// Returns true only when a waypoint named mission.direction exists under the start airport.
	/// Before that, it stores the mission, sets the weather and loads the plane prefab from
	/// Resources/Aircraft.
	/// </summary>
	public bool loadMissionInfo(Mission mission_){
		
		//Get the mission 		

		mission = mission_;
 
		MissionGenerator.setCurrentMission(mission);

		int weatherValue = (int)MethereologyStatus;

		if(weatherValue==(int)Methereology.notset)
			weatherValue = PlayerPrefs.GetInt(WEATHER);

		TimeOfTheDay.wheater = weatherValue;
		

		
		//Get the plane required by the mission

		planeToSpawn = (GameObject) Resources.Load("Aircraft/"+mission.missionPlane.prefabName);
		
		
		// Airports are matched by exact GameObject name among this object's children.
		lstAirports = gameObject.GetComponentsInChildren<Airport>();


		//Set initial and end airports
		Airport startAirport = null;
		foreach(Airport air in lstAirports){
		
			if(air.gameObject.name == mission.aeroportoInicial){
				startAirport = air;
				break;
			}
			
		}
		
		initialAirport = startAirport;
		
		foreach(Airport air in lstAirports){
			
			// finalAirport is assigned only on a match, so an unmatched name leaves its previous
			// value.
			if(air.gameObject.name == mission.aeroportoFinal){
				finalAirport = air;
				break;
			}
			
		}

		//search the direction waypoint
		Waypoint[] childrenPoints;
		childrenPoints= startAirport.GetComponentsInChildren<Waypoint>();
	
		point=null;

		foreach(Waypoint p in childrenPoints){
		
			if(p.gameObject.name== mission.direction){
				point = p;
				break;
			}
		}

		if(point!=null){
			return true;
		}
		else{
			return false;
		}
	}
	

	public bool checkMissionCompleted(string runway){

		if(runway==null)
			return false;

		// The match is a case-insensitive substring: runway "LPPT_03" counts for final airport
		// "lppt". On a match, the mission is marked completed, the next number is unlocked and set
		// as the one to play.
		if(runway.ToLower().IndexOf(mission.aeroportoFinal.ToLower())>=0){

			Invoke("ativarMissionComplete",7.5f);
			int currentMission = PlayerPrefs.GetInt(MainMenuController.CURRENT_MISSION);


			string key  = MISSION_COMPLETED+mission.missionPlane.prefabName+currentMission;
			//save the completed mission
			PlayerPrefs.SetInt(key,1);
			
			//Unlock and save the next mission
			key  = MISSION_UNLOCKED+mission.missionPlane.prefabName+(currentMission+1);
			PlayerPrefs.SetInt(key,1);
			
			Debug.Log("Mission Complete! Landed on right airport: "+runway);

			key = MISSION_TO_PLAY + mission.missionPlane.prefabName;

			PlayerPrefs.SetInt(key,currentMission+1);
			PlayerPrefs.Save();
		 
			return true;
		}

		return false;
	}

	public void ativarMissionComplete(){

		int reward = int.Parse(MissionGenerator.getCurrentMission().reward);
		// The reward is capped at 500, so "750" credits 500 while "300" credits 300.
		reward = reward<=500?reward:500;

		Unibiller.CreditBalance("F.S. Points",reward);
	
		
		missionCompletedText.SetActive(true);

		// Eight seconds later, GoToMainMenu bumps the promo counter and opens the replay screen.
		Invoke("GoToMainMenu",8);

	}


	public void GoToMainMenu(){  

		PlayerPrefs.SetInt(InAppManager.SHOW_PROMO_CTRL, PlayerPrefs.GetInt(InAppManager.SHOW_PROMO_CTRL)+1);
		PlayerPrefs.Save();
		ReplayManager.sharedInstance().showReplayScreen(true);
	}

	public Airport getAirportInitial(){

		// Each call rescans the children and returns null when no airport has the mission's name.
		lstAirports = gameObject.GetComponentsInChildren<Airport>();

		foreach(Airport air in lstAirports){
			
			if(air.gameObject.name == mission.aeroportoInicial){
				return air;
			}
			
		}
	
		return null;
	}

	public Runway getTakeOffRunway(){

		Airport iniAirport = getAirportInitial();

		// takeoffRunway holds an index into the airport's runways array, parsed from text.
		return iniAirport.runways[int.Parse(mission.takeoffRunway)];
	}

	public Runway getLandingRunway(){
		
		Airport endAirport = getAirportFinal();
		
		return endAirport.runways[int.Parse(mission.landingRunway)];
	}

	public Airport getAirportFinal(){

		lstAirports = gameObject.GetComponentsInChildren<Airport>();

		foreach(Airport air in lstAirports){
			
			if(air.gameObject.name == mission.aeroportoFinal){
				return air;
			}
			
		}
		
		return null;
	}

}
