/*
 * Sets up and runs the flight scene. Start reads the chosen mission from PlayerPrefs, spawns the
 * HUD and aircraft, places the aircraft on the departure runway threshold, marks the destination
 * airport with a trigger box, and wires the landing helper, minimap, liveries, saved game, GPS map
 * and mission waypoints. Each frame, Update keeps the aircraft near the scene origin by shifting
 * the world, gives the altimeter the height of the nearer airport, spawns city buildings every
 * fourth frame, refreshes the minimap and adds up airborne time. Latitude and longitude become
 * scene metres through a linear map over a fixed New York box. Update depends on fields that Start
 * fills, such as MinimapController and cityBuildingsSpawner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Random = System.Random;

public class TGGameManager2017 : MonoBehaviour {

    /// <summary>
    /// Set in Start, so code that reads it before this component's Start runs sees null.
    /// </summary>
    public static TGGameManager2017 Instance;

    public TGCityBuildingsSpawner cityBuildingsSpawner;


    /// <summary>
    /// Total shift applied to the world so far, which is the negative of worldTransform's position
    /// after each shift in MoveWorldIfNeeded.
    /// </summary>
    [HideInInspector]
    public Vector3 worldOffset;
    [HideInInspector]
    public Transform worldTransform;
    /// <summary>
    /// Degree bounds per city key, rebuilt by InitializeCityPositions on each Start. It holds only
    /// the "newyork" entry.
    /// </summary>
    public static Dictionary<string, CityPosition> cityPositions;
    /// <summary>
    /// When the aircraft's x or z leaves the range from minWorldPos to maxWorldPos,
    /// MoveWorldIfNeeded recentres the world on it.
    /// </summary>
    private const float maxWorldPos = 10000;
    private const float minWorldPos = -10000;
    /// <summary>
    /// Departure airport position in the current shifted frame. fromAirportOriginal keeps the
    /// unshifted value it is recomputed from.
    /// </summary>
    private Vector3 fromAirport;
    private Vector3 fromAirportOriginal;
    public static FlightMission selectedMission;
    public static bool isFsMission;
    public static bool isTutorial;
    /// <summary>
    /// Airborne time in hours, counted in Update only while the wheels are off the ground.
    /// </summary>
    [HideInInspector]
    public float FlightHours;


    public GameObject landingSquare0;
    RectTransform waypointsParent;
    [HideInInspector]
    public List<GameObject> waypointsToPass;
    /// <summary>
    /// Count when the markers are built. It is not lowered as markers are passed.
    /// </summary>
    [HideInInspector]
    public int totalWaypoints;

    /// <summary>
    /// Destination runway threshold in the current shifted frame, derived from toAirportOriginal
    /// after each world shift.
    /// </summary>
    public static Vector3 toAirport;
    TGMinimapController MinimapController;
    SetaPointToMission hudArrow;
    SaveAndLoadGame saveAndLoad;
    public Sprite planeIconSprite;
    public static string FSMissionDescription;


    Vector3 toAirportOriginal;


    /// <summary>
    /// Frame counter that limits building spawns to one per four frames.
    /// </summary>
    int spawnBuildingSkip;

    public static String GetFlightHour()
    {
        return GetFormattedTime(Instance.FlightHours);
    }
    /// <summary>
    /// Splits fractional hours into whole hours and minutes. For example, 1.5 gives 01h30m. Below
    /// one minute, the whole value is turned into seconds: 0.01 gives 36 s, shown as 00m36s. With
    /// remove0Hour and less than an hour, only minutes are shown: 0.25 gives 15m.
    /// </summary>
    public static String GetFormattedTime(float totaltime,bool remove0Hour=false)
    {
        float hours = Mathf.Floor(totaltime);
        float remainderHour = totaltime - hours;
        float mins = remainderHour * 60;

 

        

        if (hours == 0 && mins < 1)
        {
            return "00m" + ((int)(totaltime * 3600)).ToString("D2")+"s";
        }
        else if (remove0Hour && ((int)hours)==0)
        {
            return ((int)mins).ToString("D2") +"m";
        }
        else
        {
            return ((int)hours).ToString("D2") + "h" + ((int)mins).ToString("D2")+"m";
        }
    }

    // Use this for initialization
    void Start()
    {
        isPaused = false;
        FlightHours = 0;

        spawnBuildingSkip = 0;

        if (FindObjectOfType<TutorialConfigSet>() != null)
        {

            FindObjectOfType<TutorialConfigSet>().Initialize();
        }

        InitializeCityPositions();

        worldOffset = Vector3.zero;
        // This pref value is overwritten with "newyork" a few lines below, before anything reads
        // cityName.
        cityName = PlayerPrefs.GetString("SELECTED_MISSION_CITY").ToLower().Replace(" ", string.Empty);
        string fromAirport = PlayerPrefs.GetString("SELECTED_MISSION_FROM_ICAO");
        string toAirport = PlayerPrefs.GetString("SELECTED_MISSION_TO_ICAO");

        // An airport code of INAIR on one end takes the other end's code, so every later lookup
        // gets a real airport name.
        if (fromAirport == "INAIR")
            fromAirport = toAirport;

        if (toAirport == "INAIR")
            toAirport = fromAirport;

        Instance = this;
        cityBuildingsSpawner = new TGCityBuildingsSpawner();

        //INICIALIZA O MUNDO! CONFIGURA POSIÇÃO NO MUNDO, ETC.
        cityName = "newyork";
        // The New York terrain collider root becomes the world root that MoveWorldIfNeeded shifts
        // and that the monument and landing helper are parented to.
        GameObject NY_terrain = GameObject.Find("NY_TerrainColliders");
        this.worldTransform = NY_terrain.transform;
        LoadMonument();

        string fromRunwayNumber = PlayerPrefs.GetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER");


        GameObject hudInstantiated = Instantiate(Resources.Load<GameObject>("Hud/HUD-FLYWINGS"));
        waypointsParent = hudInstantiated.transform.Find("Layout/LandingHelper").GetComponent<RectTransform>();
        string AircraftName = PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB");
        GameObject aircraftPrefab = Resources.Load<GameObject>(AircraftName);
        GameObject aircraft = Instantiate(aircraftPrefab);
        TGAircraft Aircraftcomp = aircraft.GetComponent<TGAircraft>();
        Aircraftcomp.init();


        HUDReferenceToDisables hudDis = hudInstantiated.GetComponent<HUDReferenceToDisables>();
        hudDis.hudFadeOut.gameObject.SetActive(true);//force execution of awake so it link hud to game instance
        isFsMission = PlayerPrefs.GetInt("IsFSMission") == 1;



        // Scene threshold objects are named without a leading K and without a leading zero on the
        // runway. For example, KABC with runway 09 gives Threshold_ABC_9.
        string fromAirportName = fromAirport.StartsWith("K") ? fromAirport.Substring(1) : fromAirport;
        string fromRunwayNumberName = fromRunwayNumber.StartsWith("0") ? fromRunwayNumber.Substring(1) : fromRunwayNumber;
        string runwayThresholdName = "Threshold_" + fromAirportName + "_" + fromRunwayNumberName;
        GameObject runwayThreshold = GameObject.Find(runwayThresholdName);

        // Full-sim missions keep the aircraft where its prefab or the loaded mission puts it.
        // Other missions start 0.1 above the departure threshold, facing down the runway.
        if (!isFsMission)
        {
            aircraft.transform.position = runwayThreshold.transform.position + new Vector3(0, 0.1f, 0);
            aircraft.transform.rotation = runwayThreshold.transform.rotation;
        }

        GameObject airplaneSpawnersPrefab = Instantiate(Resources.Load<GameObject>("AirplaneSpawners"));
        // False keeps the spawners' prefab-local offset relative to the aircraft.
        airplaneSpawnersPrefab.transform.SetParent(aircraft.transform, false);



        GameObject toAirportObject = GameObject.Find(toAirport);
        string toRunwayNumber = PlayerPrefs.GetString("SELECTED_MISSION_TO_RUNWAY_NUMBER");
        TGAircraftFacade.missionStartingAirport = fromAirport;
        TGAircraftFacade.missionEndingAirport = toAirport;

        string completeToAirport = toAirport;
        // N07 is looked up through its path under NY-AirportsNew, while the other destinations are
        // found by name alone.
        if (toAirport == "N07")
        {
            completeToAirport = "NY-AirportsNew/" + toAirport;
        }

        // The tag and trigger box let the destination be recognised when the aircraft enters it.
        GameObject airportColliderTrigger = GameObject.Find(completeToAirport);
        airportColliderTrigger.tag = "DESTINATIONAIRPORT";
        AddBoxCollidersOnAirport(airportColliderTrigger);

        #region Landing Helper
        TGLandingHelper landingHelper = FindObjectOfType<TGLandingHelper>();

        string toAirportName = toAirport.StartsWith("K") ? toAirport.Substring(1) : toAirport;
        string toRunwayNumberName = toRunwayNumber.StartsWith("0") ? toRunwayNumber.Substring(1) : toRunwayNumber;
        runwayThresholdName = "Threshold_" + toAirportName + "_" + toRunwayNumberName;
        // The destination threshold gives the landing helper its target pose. Its position also
        // becomes toAirport, and an unshifted copy is kept so world shifts can recompute it.
        GameObject runwayThreshold2 = GameObject.Find(runwayThresholdName);
        landingHelper.thresholdLandingPosition = runwayThreshold2.transform.position;
        landingHelper.thresholdLandingRotation = runwayThreshold2.transform.rotation;
        landingHelper.InitHelper();
        TGGameManager2017.toAirport = landingHelper.thresholdLandingPosition;
        toAirportOriginal = TGGameManager2017.toAirport;
        #endregion

        this.fromAirport = GameObject.Find(fromAirport).transform.position;
        fromAirportOriginal = this.fromAirport;




        MinimapController = FindObjectOfType<TGMinimapController>();
        MinimapController.Initialize(toAirportObject, cityName);

        TGAircraftCreator aircraftCreated = FindObjectOfType<TGAircraftCreator>();
        string aircraftLiveryPath = PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE");
        string aircraftOpacityLiveryPath = PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY");
        Material aircraftLivery = Resources.Load(aircraftLiveryPath) as Material;
        Material opacityLivery = Resources.Load(aircraftOpacityLiveryPath) as Material;
        aircraftCreated.airplane.GetComponent<SkinnedMeshRenderer>().material = aircraftLivery;
        aircraftCreated.opacity.GetComponent<SkinnedMeshRenderer>().material = opacityLivery;
        // This changes the shared material asset loaded from Resources, so every renderer using
        // that material gets the new shadow intensity.
        opacityLivery.SetFloat("_ShadowIntensity", 0.15f);
        Transform landingHelperPosition = GameObject.Find("LandingHelper").transform;
        // Parenting to the world root with world position kept makes the landing helper move with
        // each floating-origin shift.
        landingHelperPosition.SetParent(this.worldTransform, true);


        TGAircraftInfo aircraftInfo = FindObjectOfType<TGAircraftInfo>();
        Material cabineMaterial = (Material)Resources.Load("Aircraft/Materials/" + aircraftInfo.materialCabine);
        Material cabineOpacityMaterial = (Material)Resources.Load("Aircraft/Materials/" + aircraftInfo.materialCabineOpacity);
        SetMaterialTo(aircraftCreated.cabine, cabineMaterial);
        SetMaterialTo(aircraftCreated.cabineOpacity, cabineOpacityMaterial);

        MeshRenderer cabineOpacityMeshRenderer = aircraftCreated.cabineOpacity.GetComponent<MeshRenderer>();
        SkinnedMeshRenderer cabineOpacitySkinnedMeshRenderer = aircraftCreated.cabineOpacity.GetComponent<SkinnedMeshRenderer>();


        // The cabin opacity part gets its material above but is then hidden, whichever renderer
        // type it has.
        if (cabineOpacityMeshRenderer != null)
        {
            cabineOpacityMeshRenderer.enabled = false;
        }
        if (cabineOpacitySkinnedMeshRenderer != null)
        {
            cabineOpacitySkinnedMeshRenderer.enabled = false;
        }


        // IS_NEW_GAME is 0 for a new game. Otherwise its value is used as the save slot id: a slot
        // of 0 or more loads the game now and the aircraft state below, and a negative value loads
        // neither.
        int isNewGame = PlayerPrefs.GetInt("IS_NEW_GAME");
        int load_id = -1;
        if (isNewGame != 0)
        {
            saveAndLoad = FindObjectOfType<SaveAndLoadGame>();
            load_id = isNewGame;
            if (load_id >= 0)
            {
                saveAndLoad.loadGame(load_id);
            }
        }

        // Only a new game switches to the orbit camera and starts the HUD fade.
        if (isNewGame == 0)
        {
            TGAircraftFacade.changeCamera(TGAircraftFacade.Cameras.orbit, false);
            FadeOut();
        }
        else if (load_id >= 0)
        {
            saveAndLoad.loadAircraftState(aircraft.GetComponent<TGAircraft>());
        }

        if (isFsMission)
        {
            GameObject fsMissionObject = Resources.Load<GameObject>(PlayerPrefs.GetString("FSMissionPrefab"));
            Instantiate(fsMissionObject);
        }

        // The HUD arrow must be found before LoadWaypoints, which points it at the first marker.
        hudArrow = FindObjectOfType<SetaPointToMission>();

        GPSMissionsManager gps = LoadGPS(hudInstantiated);
        LoadWaypoints(gps);

        // GetWorldPosition sets worldX as a side effect, so this call makes sure it holds the city
        // width.
        if (worldX == 0)
        {
            GetWorldPosition(0, 0, 0);
        }

        // Needs the planeIcon that LoadGPS creates, which only exists if a HUD-Pause child was
        // found.
        MinimapController.pauseairplane = airplaneIcon.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Builds one trigger box covering every MeshRenderer under the airport, inactive ones
    /// included. The first flag starts the union from a real renderer's bounds, because growing the
    /// zero box would always take in the world origin. Height is forced to 10. The centre is stored
    /// relative to the parent's position. With no renderers the box keeps zero width and depth.
    /// </summary>
    private static void AddBoxCollidersOnAirport(GameObject parent)
    {
        bool first = false;
        Bounds totalBounds = new Bounds(Vector3.zero, Vector3.zero);
        foreach (Renderer meshRenderer in parent.transform.GetComponentsInChildren<MeshRenderer>(true))
        {
            if (meshRenderer == null)
                continue;

            if (first == false)
            {
                totalBounds = meshRenderer.bounds;
                first = true;
            }
            else
            {
                totalBounds.Encapsulate(meshRenderer.bounds);
            }
        }
        //deixa a altura menor
        Vector3 size = totalBounds.size;
        size.y = 10;
        totalBounds.size = size;

        BoxCollider airportCenterBoxCollider = parent.AddComponent<BoxCollider>();
        airportCenterBoxCollider.center = totalBounds.center - parent.transform.position;
        airportCenterBoxCollider.size = totalBounds.size;
        airportCenterBoxCollider.isTrigger = true;
    }

    /// <summary>
    /// Puts a marker at 1000 units height for each mission point except the first and last. Each
    /// marker's fix is found by the point's index among the children of the GPS fixes root's first
    /// child. The first marker made, at i == 1, becomes the HUD arrow target. With no selected
    /// mission the list stays empty.
    /// </summary>
    void LoadWaypoints(GPSMissionsManager gps)
    {
        waypointsToPass = new List<GameObject>();

        if (selectedMission == null)
        {
            totalWaypoints = 0;
            return;
        }

        for (int i = 0; i < selectedMission.points.Count; i++)
        {
            if (i == 0 || i == selectedMission.points.Count - 1)
                continue;

            GameObject landingSquare = Instantiate(landingSquare0);

            FixInfo fixInfo = gps.fixesParent.GetChild(0).GetChild(selectedMission.points[i].index).GetComponent<FixInfo>();
            AirWaypointBehaviour waypoint = landingSquare.AddComponent<AirWaypointBehaviour>();
            waypoint.SetText(fixInfo.name, this);
            landingSquare.transform.position = GetWorldPosition(fixInfo.latitude, 1000, fixInfo.longitude);
            // With worldPositionStays false, the world coordinates just assigned are kept as the
            // local position under the HUD's LandingHelper.
            landingSquare.transform.SetParent(waypointsParent, false);
            waypointsToPass.Add(landingSquare);

            if (i == 1)
            {
                hudArrow.toLook = landingSquare.transform;
            }
        }

        totalWaypoints = waypointsToPass.Count;
    }

    GPSMissionsManager gpsManager = null;



    GameObject airplaneIcon = null;


    /// <summary>
    /// Looks among the HUD root's first child's children for HUD-Pause and builds the GPS map
    /// canvas inside it. Scale, anchored position and size delta are reset, and the canvas is moved
    /// to the first sibling so the other pause elements draw over it. It also creates the planeIcon
    /// image under the map's fixes. Returns null if no HUD-Pause child exists.
    /// </summary>
    GPSMissionsManager LoadGPS(GameObject hudInstantiated)
    {
        for (int i = 0; i < hudInstantiated.transform.GetChild(0).childCount; i++)
        {
            GameObject child = hudInstantiated.transform.GetChild(0).GetChild(i).gameObject;
            if (child.name == "HUD-Pause")
            {
                GameObject gpsHud = Instantiate(Resources.Load<GameObject>("CanvasGPS"));
                gpsManager = gpsHud.GetComponentInChildren<GPSMissionsManager>();
                gpsManager.Initialize(false);
                gpsManager.SetToGameSceneModeBefore();
                gpsManager.ShowHideDeleteRouteButton(false);
                gpsManager.SetToGameSceneModeAfter();

                gpsHud.transform.SetParent(child.transform, true);
                RectTransform gpsRectTransform = gpsHud.GetComponent<RectTransform>();
                gpsRectTransform.localScale = Vector3.one;
                gpsRectTransform.anchoredPosition = Vector2.zero;
                gpsRectTransform.sizeDelta = Vector2.zero;

                gpsRectTransform.SetAsFirstSibling();

#region AirplaneIconInsideMap
                airplaneIcon = new GameObject("planeIcon");
                Image airplaneIconImage = airplaneIcon.AddComponent<Image>();
                airplaneIconImage.sprite = planeIconSprite;
                airplaneIcon.transform.SetParent(gpsManager.fixesParent, true);
                #endregion

                return gpsManager;
            }
        }

        return null;
    }
    public static string cityName = null;


    /// <summary>
    /// Only New York has a monument. The statue is placed by latitude and longitude at ground
    /// height, turned 134 degrees about y and parented to the world root so it moves with shifts.
    /// </summary>
    void LoadMonument()
    {
        GameObject statue = null;
        if (cityName == "newyork")
        {
            statue = Resources.Load<GameObject>("Statue_Of_Liberty");
            Instantiate(statue, GetWorldPosition(40.68919f, 0, -74.044464f), Quaternion.Euler(0, 134, 0), this.worldTransform);
        }
    }

    /// <summary>
    /// Great-circle distance by the spherical law of cosines. The central angle in degrees times 60
    /// times 1.1515 gives statute miles. K multiplies that by 1.609344 to get kilometres, N by
    /// 0.8684 to get nautical miles, and any other unit character returns statute miles.
    /// </summary>
    public static float DistanceTo(float lat1, float lon1, float lat2, float lon2, char unit = 'K')
    {
        var radlat1 = Mathf.PI * lat1 / 180;
        var radlat2 = Mathf.PI * lat2 / 180;
        var theta = lon1 - lon2;
        var radtheta = Mathf.PI * theta / 180;
        var dist = Mathf.Sin(radlat1) * Mathf.Sin(radlat2) + Mathf.Cos(radlat1) * Mathf.Cos(radlat2) * Mathf.Cos(radtheta);
        dist = Mathf.Acos(dist);
        dist = dist * 180 / Mathf.PI;
        dist = dist * 60 * 1.1515f;
        switch (unit)
        {
            case 'K': //Kilometers -> default
                return dist * 1.609344f;
            case 'N': //Nautical Miles 
                return dist * 0.8684f;
            default:
                return dist;

        }
    }

    void FadeOut()
    {
        HUDFadeOut.fadeOut(true);
    }
    /// <summary>
    /// Width of the city in metres, set by GetWorldPosition. It is 0 until that method first runs
    /// for New York.
    /// </summary>
    private float worldX;

    public const float nytoplat = 41f;
    public const float nybottomlat = 40.5f;
    public const float nyleftlong = -74.5f;
    public const float nyrightlong = -73.5f;

    /// <summary>
    /// Scene-metre extents matched to the lat/long box above, which is what GetWorldPosition
    /// interpolates between.
    /// </summary>
    public const float nytopmeters = 30910.7f;
    public const float nybottommeters = -24687f;
    public const float nyleftmeters = -65878.95f;
    public const float nyrightmeters = 18356.9f;

    public const float nytoplat2017 = 41.20722f;
    public const float nybottomlat2017 = 40.342316f;
    public const float nyleftlong2017 = -74.55474f;
    public const float nyrightlong2017 = -73.412605f;



    /// <summary>
    /// Linearly maps a coordinate inside the New York box to metres, while Ypos is passed through
    /// as the height. For example, longitude -74.0 gives percX 0.5, so x = 84235.85 × 0.5 −
    /// 65878.95 ≈ −23761. Latitude 40.75 gives percZ 0.5, so z = 55597.7 × 0.5 − 24687 ≈ 3112.
    /// </summary>
    Vector3 GetWorldPosition(float latitude, float Ypos, float longitude)
    {
        worldX = 0;
        if (cityName == "newyork")
        {
            worldX = nyrightmeters - nyleftmeters;//84235.85f;
        }
        float percX = (longitude - nyleftlong) / (nyrightlong - nyleftlong);
        float percZ = (latitude - nybottomlat) / (nytoplat - nybottomlat);

        float x = Mathf.Abs((nyrightmeters - nyleftmeters) * percX) + nyleftmeters;
        float z = Mathf.Abs((nytopmeters - nybottommeters) * percZ) + nybottommeters;
        return new Vector3(x, Ypos, z);
    }


    private void InitializeCityPositions()
    {
        cityPositions = new Dictionary<string, CityPosition>
        {
            {
                "newyork",
                new CityPosition
                {
                    topDegrees = nytoplat,
                    leftDegrees = nyleftlong,
                    bottomDegrees = nybottomlat,
                    rightDegrees = nyrightlong
                }
            },
        };
    }
    /// <summary>
    /// Floating origin: the world is moved back by the aircraft's horizontal position and the
    /// aircraft is placed at x = z = 0, keeping its height. For example, an aircraft at (10500, y,
    /// 200) moves the world by (−10500, 0, −200). The airport positions are then recomputed from
    /// their unshifted copies so the distances in UpdateAltimeterCorrection stay in the same frame.
    /// </summary>
    private void MoveWorldIfNeeded()
    {
        if (TGAircraft.aircraftTransform != null)
            if ((TGAircraft.aircraftTransform.position.x > maxWorldPos) || (TGAircraft.aircraftTransform.position.x < minWorldPos) || (TGAircraft.aircraftTransform.position.z > maxWorldPos) || (TGAircraft.aircraftTransform.position.z < minWorldPos))
            {
                worldTransform.position -= new Vector3(TGAircraft.aircraftTransform.position.x, 0, TGAircraft.aircraftTransform.position.z);
                worldOffset = -worldTransform.position;
                toAirport = toAirportOriginal - worldOffset;
                fromAirport = fromAirportOriginal - worldOffset;
                TGAircraft.aircraftTransform.position = new Vector3(0, TGAircraft.aircraftTransform.position.y, 0);

                // NY-AirportsNew is not under the world root, so it is set to the root's new
                // position on each shift.
                GameObject.Find("NY-AirportsNew").transform.position = worldTransform.position;
            }
    }
    /// <summary>
    /// MeshRenderer is tried before SkinnedMeshRenderer. The material array is first cut to one
    /// slot so the assigned material is the only one. A null object is ignored, and an object with
    /// neither renderer only gets logged.
    /// </summary>
    void SetMaterialTo(GameObject obj, Material mat)
    {
        if (obj == null)
            return;

        MeshRenderer meshRenderer = obj.GetComponent<MeshRenderer>();
        if (meshRenderer != null)
        {
            meshRenderer.materials = new Material[1];
            meshRenderer.material = mat;
        }
        else
        {
            SkinnedMeshRenderer skinnedMeshRenderer = obj.GetComponent<SkinnedMeshRenderer>();
            if (skinnedMeshRenderer != null)
            {
                skinnedMeshRenderer.materials = new Material[1];
                skinnedMeshRenderer.material = mat;
            }
            else
            {
                Debug.Log("Nao encontrou mesh para aplicar material: " + obj.name);
            }
        }
    }
    void Update()
    {
        if (TGAircraft.aircraftTransform != null)
        {
            MoveWorldIfNeeded();
            UpdateAltimeterCorrection();

            // The counter reaches 4 and then resets, so one building spawns every fourth frame.
            spawnBuildingSkip++;
            if (spawnBuildingSkip > 3)
            {
                cityBuildingsSpawner.SpawnBuilding();
                spawnBuildingSkip = 0;
            }
            MinimapController.UpdateMinimap(worldOffset);

            // deltaTime is scaled by timeScale, so dividing by timeScale gives real seconds, and
            // dividing by 3600 turns them into hours. The zero checks keep paused or zero-scale
            // frames from dividing by zero.
            if (Time.deltaTime != 0 && Time.timeScale != 0 && !TGAircraft.aircraft.wheelsManager.isGrounded())
                FlightHours += (Time.deltaTime / Time.timeScale) / (3600f);


            if(isPaused)
            {
                FixPauseAirplaneIcon();
            }
        }   
    }

    RectTransform airplaneIconRectT;
    public bool isPaused;

    /// <summary>
    /// Keeps the pause-map plane icon turned like the minimap player icon and sized as a square
    /// from the map's airport icon width. The RectTransform is looked up once and then cached.
    /// </summary>
    public void FixPauseAirplaneIcon()
    {
        if (airplaneIconRectT == null)
        {
            airplaneIconRectT = airplaneIcon.GetComponent<RectTransform>();
        }

        airplaneIconRectT.rotation = MinimapController.PlayerMinimapIcon.rotation;
        airplaneIconRectT.sizeDelta = new Vector2(gpsManager.newAirportSizeDelta.x, gpsManager.newAirportSizeDelta.x);
    }

    /// <summary>
    /// Sends the distance to the destination threshold to the aircraft facade. The altimeter's
    /// reference height is taken from whichever airport, departure or destination, is currently
    /// nearer.
    /// </summary>
    void UpdateAltimeterCorrection()
    {
        if (TGAircraft.aircraftTransform == null) {
            return;
        }

        if(TGAircraft.aircraft == null)
        {
            return;
        }

        var distanceFrom = Vector3.Distance(fromAirport, TGAircraft.aircraftTransform.position);
        var distanceTo = Vector3.Distance(toAirport, TGAircraft.aircraftTransform.position);

        TGAircraftFacade.setDistanceToAirport(distanceTo);
        TGAircraft.aircraft.updateAltimeterCorrection(distanceFrom < distanceTo ? fromAirport.y : toAirport.y);
    }

    /// <summary>
    /// Accepts only the marker at the head of the list, so fixes must be passed in order, and the
    /// others are ignored. After a removal the arrow moves to the next marker, or to the HUD's
    /// airport point once none are left.
    /// </summary>
    public void PassedWaypoint(AirWaypointBehaviour waypoint)
    {
        if (this.waypointsToPass.Count > 0 && this.waypointsToPass[0] == waypoint.gameObject)
        {
            this.waypointsToPass.RemoveAt(0);
            Destroy(waypoint.gameObject);

            if (this.waypointsToPass.Count == 0)
            {
                hudArrow.toLook = FindObjectOfType<HUDControls>().airportPoint.transform;
            }
            else
            {
                hudArrow.toLook = this.waypointsToPass[0].transform;
            }
        }
    }

    /// <summary>
    /// Degree bounds of a city's mapped area, filled from the constants above in
    /// InitializeCityPositions.
    /// </summary>
    public class CityPosition
    {
        public float topDegrees;
        public float leftDegrees;
        public float bottomDegrees;
        public float rightDegrees;
    }
}
