using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;

/// <summary>
/// Groups every mission loaded for one aircraft prefab. Its descriptive fields come from the first
/// mission entry seen for that prefab, and bundleId stays null unless a purchasable item is
/// matched.
/// </summary>
public class MissionPlane
{
	public string prefabName;
	public string name;
	public string price;
	public string group;
	public string bundleId;

	/// <summary>
	/// Holds Mission objects in file order for this plane.
	/// </summary>
	public ArrayList missions = new ArrayList();
}

public class MissionGenerator : MonoBehaviour 
{
	/// <summary>
	/// Parsed only by loadMissionFile, and only once per process, because the result is cached in
	/// lstMissionPlanes.
	/// </summary>
	public TextAsset missionJSON;
	/// <summary>
	/// Filled only in generation mode. getAirport draws from it, so it must hold a qualifying
	/// airport before any draw.
	/// </summary>
	private ArrayList aeroportos;
	/// <summary>
	/// When true, Start builds a new mission file instead of loading missionJSON.
	/// </summary>
	public bool generateMissionFile = false;
	/// <summary>
	/// Static cache shared across scenes: null until the first load, then reused without reading
	/// the JSON again.
	/// </summary>
	public static ArrayList lstMissionPlanes;
	/// <summary>
	/// Missions generated for each aircraft, so the generated file holds this many entries per
	/// prefab.
	/// </summary>
	private int numeroMissioes = 20;
	private static Mission currentMission;
	/// <summary>
	/// Set in Awake. loadMissionFile reads missionJSON through it, so loading before any Awake has
	/// run cannot work.
	/// </summary>
	private static MissionGenerator instance;
	public static bool isCreated =false;
	public static Vector3 posicaoFinal = new Vector3 (1000, 1000, 1000);

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	public static MissionGenerator sharedInstance() {
		return instance;
	}

	// Use this for initialization
	void Start () 
	{
		// Becomes true on the first Start and is not reset anywhere in this class.
		isCreated = true;
		AudioListener.pause = false;
		if(!generateMissionFile)
		{
			// The return value is ignored; the call only fills the static cache.
			loadMissionFile();
		}
		else
		{
			aeroportos = new ArrayList();
			// Only Airport components under this object are candidates for start and finish.
			Airport[] aerportosObjeto = gameObject.GetComponentsInChildren<Airport>();
			foreach (Airport aeroObject in aerportosObjeto) 
			{
				aeroportos.Add(aeroObject);
			}

			//Generated missions
			JSONArray jsonMaster = new JSONArray();
			int seed = 0;
			// A fixed seed makes each generation run draw the same sequence of airports, runways,
			// weather and failures for the same scene and assets.
			UnityEngine.Random.seed = seed;
			//load all prefabs
			Object[] aircraftObjects = Resources.LoadAll("Aircraft/");
			Aircraft[] aircrafts = new Aircraft[aircraftObjects.Length];

			//Now sort them and store in their rightplace in the list
			for (int i = 0; i < aircrafts.Length; i++)
			{
				// The cast assumes every asset loaded from Aircraft/ is a GameObject.
				GameObject airTemp = (GameObject) aircraftObjects[i];
				aircrafts[i] =  airTemp.GetComponent<Aircraft>();
			}


			//Sort planes
			int index = 0;
			// Places each prefab in the slot equal to its AircraftInfo.indice, scanning the whole
			// list once per pass until every slot is filled. The indices must be 0 to n-1 with
			// each used once; a gap or a duplicate leaves index short of n and the loop never
			// ends. Example: indices loaded as 2,0,1 fill slots 0 and 1 on the first pass and slot
			// 2 on the second.
			while(true)
			{
				for (int i = 0; i < aircraftObjects.Length; i++) 
				{
					GameObject airTemp = (GameObject) aircraftObjects[i];
					AircraftInfo info =  airTemp.GetComponent<AircraftInfo>();

					if(info.indice == index)
					{
						aircrafts[index] =  airTemp.GetComponent<Aircraft>();
						index++;
					}
				}
				if(index >= (aircraftObjects.Length))
					break;
			}
					
			//create the missions for each plane in the game
			foreach (Aircraft aircraft in aircrafts) 
			{
				// Limits the engine-failure draw to one per aircraft.
				int contEngineFail = 0;
				bool failleEngine;
				JSONArray lstPlaneMissions = new JSONArray();
				// Start-finish pairs already used for this aircraft, stored as "start-finish"
				// strings.
				ArrayList missionUsed = new ArrayList();
				for (int i= 0; i < numeroMissioes; i++)
				{
					//Mission TEMP ARRAY
					JSONArray tempMissao = new JSONArray();
					
					//PLANE 01
					JSONObject jsonPlaneName = new JSONObject();
					jsonPlaneName.Add("Plane", new JSONValue(aircraft.name));
					
					
					//PLANE_NAME_02
					AircraftInfo infoPlane = aircraft.GetComponent<AircraftInfo>();
					JSONObject jsonPlaneName2 = new JSONObject();
					jsonPlaneName2.Add("Name", new JSONValue(infoPlane.aircraftName));
					
					//O maximo de loop para tentar evitar um par de aeroporto que 
					//ja existe na lista de missoes salvas
					Airport takeOffAirPort = getAirport("pega qualquer um", (int)infoPlane.aircraftGroup, true);
					Airport landingAirPort = getAirport(takeOffAirPort.name, (int)infoPlane.aircraftGroup, false);
					int loopSalva = 0;
					// Rerolls both airports while the pair matches a used one. After 100 rerolls a
					// repeat is accepted. Matching is by substring of the stored text, so B-A
					// counts as a repeat of A-B, and a name contained in a longer name can also
					// match.
					while(true)
					{
						bool paresIguais = false;
						// After a reroll, the remaining stored pairs are checked against the new
						// airports, and the outer loop then checks them all again.
						foreach (string pares in missionUsed) 
						{
							if((pares.IndexOf(takeOffAirPort.name) >=0 && pares.IndexOf(landingAirPort.name) >=0))
							{	
								//atualiza para tentar evitar
								takeOffAirPort = getAirport("pega qualquer um", (int)infoPlane.aircraftGroup, true);
								landingAirPort = getAirport(takeOffAirPort.name, (int)infoPlane.aircraftGroup, false);
								paresIguais = true;

							}
						}
						if(paresIguais)
							loopSalva++;
						
						if(!paresIguais || loopSalva >=100)
							break;
						
					}
					missionUsed.Add(takeOffAirPort.name +"-"+landingAirPort.name);

					//AEROPORTO 02
					int landingRunwayIndice = UnityEngine.Random.Range(0, landingAirPort.runways.Length);
					
					//AEROPORTO 01
					int takeOffRunwayIndice = UnityEngine.Random.Range(0, takeOffAirPort.runways.Length);
					Runway airportRunway =  takeOffAirPort.runways[takeOffRunwayIndice];
					// Odd rolls (50 of the values 0..99) choose the down end; even rolls choose
					// the top end.
					string direction =  UnityEngine.Random.Range(0,100) % 2 !=0 ? airportRunway.down : airportRunway.top;

					//AVISO DO EngineFail - 4, sorteia se deve inserir um engineFail 
					string planeGroupName = string.Empty;
					// Any group other than the three named ones is labelled Jet.
					switch((int)infoPlane.aircraftGroup)
					{
					case AircraftInfo.AIRCRAFT_GROUP_SMALL:
						planeGroupName = "Small";
						break;
					case AircraftInfo.AIRCRAFT_GROUP_COMERCIAL:
						planeGroupName = "Comercial";
						break;
					case AircraftInfo.AIRCRAFT_GROUP_CARGO:
						planeGroupName = "Cargo";
						break;
					default:
						planeGroupName = "Jet";
						break;
					}
					
					failleEngine= false;
					//sorteia a possibilidade de ter uma falha no motor;
					if(contEngineFail == 0 && i >2)
					{
						if((UnityEngine.Random.Range(0,100))%2 == 0)
						{
							failleEngine = true;
						}
						contEngineFail = 1;
					}

					//ADD A DISTANCIA DA MISSAO
					int distanceFromAirports = (int) Vector3.Distance(takeOffAirPort.transform.position, landingAirPort.transform.position);

					//AVISO DO EngineFail - 4
					JSONObject jsonMissionStart = new JSONObject();
					jsonMissionStart.Add("Aeroporto-start", new JSONValue(takeOffAirPort.gameObject.name));
					JSONObject jsonMissionFinish = new JSONObject();
					jsonMissionFinish.Add("Aeroporto-finish", new JSONValue(landingAirPort.gameObject.name));
					JSONObject jsonMissionTakeOffRunway = new JSONObject();
					jsonMissionTakeOffRunway.Add("TakeOffRunway", new JSONValue(takeOffRunwayIndice));
					JSONObject jsonMissionDirection = new JSONObject();
					jsonMissionDirection.Add("Direction", new JSONValue(direction));
					JSONObject jsonMissionLandingRunway = new JSONObject();
					jsonMissionLandingRunway.Add("LandingRunway", new JSONValue(landingRunwayIndice));
					JSONObject jsonMissionEngine = new JSONObject();
					jsonMissionEngine.Add("EngineStatus", new JSONValue(!failleEngine ? "ok" : "fail"));
					JSONObject jsonMissionWheater = new JSONObject();
					// Weather is an int from 0 to 3.
					jsonMissionWheater.Add("Wheater", new JSONValue( UnityEngine.Random.Range(0, 4)));
					JSONObject jsonMissionDistance = new JSONObject();
					jsonMissionDistance.Add("Mission-distance", new JSONValue(distanceFromAirports));

					//PAGAMENTO DA MISSAO
					JSONObject jsonMissionReward = new JSONObject();
					jsonMissionReward.Add("Mission-reward", new JSONValue(getReward(infoPlane, distanceFromAirports)));
					
					//FUEL 
					JSONObject jsonMissionFuel = new JSONObject();
					jsonMissionFuel.Add("Mission-fuel", new JSONValue(getFuel(infoPlane, distanceFromAirports)));
					JSONObject jsonMissionPrice = new JSONObject();
					jsonMissionPrice.Add("Price", new JSONValue(infoPlane.price));
					JSONObject jsonMissionGroup = new JSONObject();
					jsonMissionGroup.Add("Plane-Group", new JSONValue(planeGroupName));

					// Each mission is an array of one-key objects. getValue finds fields by key,
					// so readers do not depend on this order.
					tempMissao.Add(new JSONValue(jsonPlaneName));
					tempMissao.Add(new JSONValue(jsonPlaneName2));
					tempMissao.Add(new JSONValue(jsonMissionStart));
					tempMissao.Add(new JSONValue(jsonMissionFinish));
					tempMissao.Add(new JSONValue(jsonMissionTakeOffRunway));
					tempMissao.Add(new JSONValue(jsonMissionDirection));
					tempMissao.Add(new JSONValue(jsonMissionLandingRunway));
					tempMissao.Add(new JSONValue(jsonMissionEngine));
					tempMissao.Add(new JSONValue(jsonMissionWheater));
					tempMissao.Add(new JSONValue(jsonMissionDistance));
					tempMissao.Add(new JSONValue(jsonMissionReward));
					tempMissao.Add(new JSONValue(jsonMissionFuel));
					tempMissao.Add(new JSONValue(jsonMissionPrice));
					tempMissao.Add(new JSONValue(jsonMissionGroup));
					//FIM DA CONSTRUCAO DA MISSAO

					lstPlaneMissions.Add(tempMissao);
				}
				

				// Sort a list by property.
				//http://stackoverflow.com/questions/3765431/sorting-an-array-of-c-sharp-objects-by-any-property
				//Just small change btw C# Array and our JSONArray
				
				bool lastMission = false;
				bool searchSmallest = true;
				int sortedCount = 0;
				int lastvalue = 0;
				// Moves missions into jsonMaster. The first three picks take the shortest
				// remaining distance, skipping any distance equal to the previous pick; the rest
				// follow in generation order. At the third pick sortedCount is 2, so
				// searchSmallest turns false. From then on smallestIndex stays 0 and each pass
				// takes the head of the list. The final single mission is also taken at index 0.
				while(!lastMission)
				{
					
					int smallestIndex = 0;
					// Distances at or above this starting value are never picked, and index 0 is
					// used instead.
					int smallest = 999999;
					
					int missionCount = lstPlaneMissions.Length;
					if(missionCount == 1)
					{
						lastMission = true;
					}
					else if(searchSmallest)
					{
						for (int j = 0; j < missionCount; ++j)
						{
							
							JSONValue missionValue = lstPlaneMissions[j];
							JSONArray missionFields = missionValue.Array;
							
							int distance = int.Parse(getValue(missionFields, "Mission-distance"));
							// If every remaining distance equals lastvalue, nothing is chosen and
							// index 0 is taken.
							if (distance < smallest && distance != lastvalue)
							{
								smallest = distance;
								smallestIndex = j;
							}
						}
					}
					// In the passes that do no search this becomes 999999, which has no effect
					// because no further search runs.
					lastvalue = smallest;
					
					searchSmallest = sortedCount < 2;
					
					jsonMaster.Add(lstPlaneMissions[smallestIndex]);
					// Removes by position, so the next pass sees a shorter list whose index 0 is
					// the next mission in generation order.
					lstPlaneMissions.Remove(smallestIndex);
					sortedCount++;
				}
			}
			// Written in the mission file's format, so it can replace missionJSON.
			System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "missions.json.txt"), jsonMaster.ToString());
		}
	}

	#region Missoes
	/// <summary>
	/// Draws random airports until one passes the size rule and is not named except. For takeoff,
	/// small and jet planes accept any size, comercial only AIRPORT_GRANDE, and cargo AIRPORT_MEDIO
	/// or AIRPORT_GRANDE; any other group is refused. There is no retry limit, so at least one
	/// qualifying airport must exist or the call never returns.
	/// </summary>
	public Airport getAirport(string except,int aircraftGroup, bool takeOff) 
	{
		while (true)
		{
			int index = UnityEngine.Random.Range(0, aeroportos.Count);
			Airport airport = (Airport)aeroportos[index];
			int porte = (int)airport.porte;
			
			
			bool sizeAllowed = true;
			if(takeOff)
			{
				sizeAllowed = ((aircraftGroup == AircraftInfo.AIRCRAFT_GROUP_SMALL) || 
				       (aircraftGroup == AircraftInfo.AIRCRAFT_GROUP_JET)) ? 
					true : 
						((aircraftGroup == AircraftInfo.AIRCRAFT_GROUP_COMERCIAL) && (porte == Airport.AIRPORT_GRANDE)) ? 
							true: 
								(( aircraftGroup == AircraftInfo.AIRCRAFT_GROUP_CARGO) && (porte == Airport.AIRPORT_MEDIO || porte == Airport.AIRPORT_GRANDE)) ?
									true : 
										false;
			}
			else
			{
				sizeAllowed = ((aircraftGroup == AircraftInfo.AIRCRAFT_GROUP_SMALL) || 
				       (aircraftGroup == AircraftInfo.AIRCRAFT_GROUP_JET)) ? 
					true : 
						(aircraftGroup == AircraftInfo.AIRCRAFT_GROUP_COMERCIAL) && (porte == Airport.AIRPORT_MEDIO || porte == Airport.AIRPORT_GRANDE)? 
							true: 
								(( aircraftGroup == AircraftInfo.AIRCRAFT_GROUP_CARGO) && (porte == Airport.AIRPORT_MEDIO || porte == Airport.AIRPORT_GRANDE)) ?
									true : 
										false;
			}
			
			// Landing picks accept any airport size, so only the name exclusion applies to them.
			sizeAllowed = (!takeOff) ? true : sizeAllowed;
			
			// Compares GameObject names. If there is a single airport and except equals its name,
			// no draw can succeed.
			if(airport.name != except  && sizeAllowed)
				return airport;
		}
	}
	#endregion

	#region Inapp
	//IngameMoney aqui
    private static void setBundleId(MissionPlane missionPlane)
    {
        // Matches the prefab name to a purchasable item and stores that item's Id. A prefab with
        // no matching branch keeps a null bundleId.
        if (missionPlane.prefabName == InAppManager.PREFAB_NAME_CESSNA172)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_CEZNA].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_BEECH_MUSKETEER)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_BEACH_B].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_LEARJET60XR)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_LEEJET_60].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_757)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING_757].Id;
        }
		//
		// Novos aviões
		//
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_707)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING707].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_747)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_B747].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_A320)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_ARBUS_320].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV24)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_24].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV12)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_12].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_BAE_147)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_AERO_147].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_SU35)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_RS_35].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_MIG29)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_MG_29].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_F22)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_22].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_F18)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_18].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_F86)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_86].Id;
        }
        else if (missionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV_MILITAR)
        {
            missionPlane.bundleId = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_GUN].Id;
        }
    }
	#endregion

	/// <summary>
	/// Parses missionJSON once and groups its flat list of mission entries by their Plane field,
	/// creating a MissionPlane on the first entry for each prefab. Later calls return the cached
	/// list without parsing again, even if missionJSON has changed.
	/// </summary>
	public static ArrayList loadMissionFile()
	{
		if (lstMissionPlanes == null)
		{
			JSONArray jsonArray = JSONArray.Parse(instance.missionJSON.text);
			lstMissionPlanes = new ArrayList();
			foreach (JSONValue obj in jsonArray) 
			{
				JSONArray objMission = obj.Array;
				MissionPlane missionPlane = null;
				// Linear search for an existing plane with this prefab name. Together with the add
				// below, it keeps one MissionPlane per prefab.
				foreach(MissionPlane auxPlane in lstMissionPlanes) {
					if(auxPlane.prefabName == getValue(objMission, "Plane"))
					{
						missionPlane = auxPlane;
					}
				}
				if (missionPlane == null)
				{
					missionPlane = new MissionPlane();
					missionPlane.prefabName = getValue(objMission, "Plane");
					missionPlane.name = getValue(objMission, "Name");
					missionPlane.price = getValue(objMission, "Price");
					missionPlane.group = getValue(objMission, "Plane-Group");
					
					// Bundle ids are looked up only when a GameObject named Unibill is in the
					// scene; otherwise bundleId stays null.
					GameObject tempGameObject = GameObject.Find("Unibill");
					if(tempGameObject != null)
					{
						setBundleId(missionPlane);
					}
					lstMissionPlanes.Add(missionPlane);
				}
				
				
				// Every mission field is kept as the string getValue returns, numbers included. A
				// missing key gives an empty string.
				Mission mission = new Mission();
				mission.aeroportoInicial = getValue(objMission, "Aeroporto-start");
				mission.aeroportoFinal = getValue(objMission, "Aeroporto-finish");
				mission.takeoffRunway = getValue(objMission, "TakeOffRunway");
				mission.direction = getValue(objMission, "Direction");
				mission.landingRunway = getValue(objMission, "LandingRunway");
				mission.engineFail = getValue(objMission, "EngineStatus");
				mission.wheater = getValue(objMission, "Wheater");
				mission.missionDistance = getValue(objMission, "Mission-distance");
				mission.reward = getValue(objMission, "Mission-reward");
				mission.fuel = getValue(objMission, "Mission-fuel");
				
				//Inserindo a mission na lista do aviao
				mission.missionPlane = missionPlane;
				missionPlane.missions.Add(mission);
			}
		}
		return lstMissionPlanes;
	}
	
	public static void cleanAirplanes () {
		// Needs lstMissionPlanes loaded first; a null list throws here. Resets the OWN flag for
		// every known prefab.
		foreach (MissionPlane missionPlane in lstMissionPlanes) {
			//Clean airplanes o flag
			PlayerPrefs.SetInt("OWN"+missionPlane.prefabName, 0);
		}
		//Save Changes
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Static slot shared across scenes; null until setCurrentMission is called.
	/// </summary>
	public static Mission getCurrentMission()
	{
		return currentMission;
	}
	
	public static void setCurrentMission(Mission mission)
	{
		currentMission = mission;
	}
	
	/// <summary>
	/// Returns the value of the first one-key object in ar that holds key with a non-empty value.
	/// That is the string if there is one, otherwise the number converted by string concatenation,
	/// so a stored 3 reads back as "3". A missing key returns an empty string, which int.Parse in
	/// Start would reject.
	/// </summary>
	public static string getValue(JSONArray ar, string key)
	{
		string value = "";
		foreach (JSONValue item in ar) {
			
			if ((item.Obj.GetValue(key) != null) && (!item.Obj.GetValue(key).Equals(string.Empty)))
			{
				var auxString = item.Obj.GetString(key);
				
				//get the string value. if has value break else check if it is a number
				if (auxString != null && !auxString.Equals(string.Empty))
				{
					value = auxString;
				}
				else
				{
					value = string.Empty + item.Obj.GetNumber(key);
				}
				//end   
				break;
			}
		}
		return value;
	}


	/// <summary>
	/// Scales a ceiling of 1000 by a type multiplier (small and medium 1, jet 2, heavy 3, any other
	/// 0) and by distance over 100000. It truncates the result, floors it to whole hundreds, then
	/// raises anything under 150 to 150. Example: heavy at 12345 gives 370.35, truncated to 370,
	/// floored to 300. Small at 10000 gives 100, raised to 150.
	/// </summary>
	public int getReward(AircraftInfo info, float distance)
	{

		int multiplyReward = 0;
		int aircraftType = (int)info.aircraftType;

		if (aircraftType == AircraftInfo.AIRCRAFT_SMALL || aircraftType == AircraftInfo.AIRCRAFT_MEDIUM)
		{
			multiplyReward = 1;
		}
		else if (aircraftType == AircraftInfo.AIRCRAFT_HEAVY)			//PLAY CARGO PLANE
		{
			multiplyReward = 3;	 
		}
		else if (aircraftType == AircraftInfo.AIRCRAFT_JET)
		{
			multiplyReward = 2;
		}
		int maxTaxReward = 1000;
		int maxDistance = 100000;
		float auxTax = distance/maxDistance;
		int taxReward = (int)(maxTaxReward* multiplyReward* auxTax);
		
		taxReward = taxReward / 100;
		taxReward = taxReward * 100;
		taxReward = (taxReward >= 150 ? taxReward : 150);
		
		return taxReward;
	}
	
	/// <summary>
	/// Multiplies a type factor (small 1, medium 2, heavy 3, jet 4, any other 0) by distance over
	/// 25000, truncates, then clamps to 1..5. Example: medium at 40000 gives 3.2, so 3. Jet at
	/// 50000 gives 8, capped at 5. Small at 20000 gives 0.8, truncated to 0 and raised to 1.
	/// </summary>
	public int getFuel(AircraftInfo info, float distance)
	{		
		int multiplyFuel = 0;
		int aircraftType = (int)info.aircraftType;

		if (aircraftType == AircraftInfo.AIRCRAFT_SMALL)
		{
			multiplyFuel = 1;
		}
		else if (aircraftType == AircraftInfo.AIRCRAFT_MEDIUM)
		{
			multiplyFuel = 2;
		}
		else if (aircraftType == AircraftInfo.AIRCRAFT_HEAVY)		//PLAY CARGO PLANE
		{
			multiplyFuel = 3;	 
		}
		else if (aircraftType == AircraftInfo.AIRCRAFT_JET)
		{
			multiplyFuel = 4;
		}
		int maxTaxFuel = 1;
		int maxDistance = 25000;
		float auxTax = distance/maxDistance;
		int taxFuel = (int)(maxTaxFuel* multiplyFuel* auxTax);
		taxFuel = (taxFuel  > 1 ? (taxFuel <= 5 ? taxFuel : 5): 1);

		return taxFuel;
	}

	/// <summary>
	/// Runs MissionCreator.loadMissionInfo on every loaded mission and stops at the first one that
	/// returns false, logging it. Needs a MissionCreator on this GameObject and the mission list
	/// already loaded.
	/// </summary>
	public void testAllMissionLoads()
	{
		MissionCreator mc = gameObject.GetComponent<MissionCreator>();

		foreach (MissionPlane plano in lstMissionPlanes) {
			foreach( Mission missao in plano.missions) 
			{
				if(!mc.loadMissionInfo(missao))
				{
					Debug.Log("EXISTE UM ERRO CRIANDO A MISSAO " + plano.ToString() + " Mission: " + missao.ToString());
					return;
				}
			}
		}
		Debug.Log("TESTE DA CRIACAO DE MISSOES FOI UM SUCESSO");
	}
}
