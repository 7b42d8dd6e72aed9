/*
 * Builds a flight route from the initial airport's takeoff runway to the final airport's landing
 * runway and shows the part near the aircraft. Start resets the shared static arrays, pools
 * fifteen markers and schedules searchPoints and updateWaypointVisible every 0.1 s. Once an
 * Aircraft exists, searchPoints cancels its own repeat and lays out seven key poses in
 * lstGPSPoints, using the scratch object endWayInLine. It then walks this object's transform
 * between those poses, saving a pose every 300 units into lstPositions. updateWaypointVisible
 * moves the pooled markers onto the saved poses near the aircraft.
 */
using UnityEngine;

public class NewApproachingVector : MonoBehaviour {
    private Aircraft aircraft;
    private GameObject endWayInLine;
    private float lookAtDamping = 0.05f;
    private float maxAltitude;
    /// <summary>
    /// Statics initialize before instance fields, so m is already 10 here and speed starts at 40.
    /// </summary>
    private float speed = 4*m;
    private float wayCreationInterval = 0.8f;
    private int wayPointCount;
    private float speedUpDown = 50f;
    /// <summary>
    /// Key poses in order: start, after takeoff, first turn, lateral, prep final, final, arrival.
    /// </summary>
    public static Positioning[] lstGPSPoints = new Positioning[7];
    private GameObject[] lstWaypoints = new GameObject[15];
    private GameObject startPoint;
    private GameObject endPoint;
    private static float feetToMeter = 0.3048f;
    private float maxFeetAltitude;
    private float inLineDistance = 2000f;
    private int index = 1;
    public GameObject wayPointPrefab;    
    public GameObject helper;

    private static float m = 10f;

    public static bool GPSPointsReady = false;

    /// <summary>
    /// Intermediate poses written by createWayPoint; indCreation counts the filled slots.
    /// </summary>
    public static Positioning[] lstPositions = new Positioning[500];
    private bool pointsFound = false;
    private int indCreation = 0;
    private int ctdUtil = 0;
    private int visibleIndice = 0;

    private LineRenderer lineRenderer;

    /// <summary>
    /// Whether the start point lies at lower or equal world x (and z) than the end point.
    /// </summary>
    private bool aeroportoInicialAEsquerda;
    private bool aeroportoInicialABaixo;

    public bool debug = false;
    private void searchPoints() {
        // The lookup repeats on each scheduled call until an Aircraft exists; the cancel below
        // then stops further runs, so the route is built once.
        aircraft = FindObjectOfType<Aircraft>();
        if (aircraft != null) {
            MissionCreator missionCreator = FindObjectOfType<MissionCreator>();
            CancelInvoke("searchPoints");
            for (int i = 0; i < NewApproachingVector.lstPositions.Length; i++) {
                NewApproachingVector.lstPositions[i] = null;
            }
            
            AircraftInfo aircraftInfo = aircraft.GetComponentInChildren<AircraftInfo>();
            // Types outside these four keep the field defaults: maxFeetAltitude 0, inLineDistance
            // 2000, speedUpDown 50.
            switch(aircraftInfo.aircraftType){                
                case AircraftInfo.AircraftType.small:
                    maxFeetAltitude = 2000f;
                    inLineDistance = 3000f;
                    speedUpDown = 50f;
                    break;
                case AircraftInfo.AircraftType.medium:
                    maxFeetAltitude = 2500f;
                    inLineDistance = 4000f;
                    speedUpDown = 30f;
                    break;
                case AircraftInfo.AircraftType.heavy: 
                    maxFeetAltitude = 3500f;
                    inLineDistance = 5000f;
                    speedUpDown = 25f;
                    break;
                case AircraftInfo.AircraftType.jet:
                    maxFeetAltitude = 3500f;
                    inLineDistance = 5000f;
                    speedUpDown = 50f;
                    break;
            }            

            Runway takeOffRunway = missionCreator.getTakeOffRunway();
            Runway landingRunway = missionCreator.getLandingRunway();
            Mission mission = MissionCreator.mission;


            startPoint = new GameObject("startPoint");
            endPoint = new GameObject("endPoint");

            Waypoint[] initialAirportWaypoints = missionCreator.getAirportInitial().GetComponentsInChildren<Waypoint>();
            Waypoint initialPoint = null;
            foreach(var waypoint in initialAirportWaypoints){
                // The takeoff waypoint is named after the runway's top end, or its down end when
                // top equals the mission direction.
                var wayName = takeOffRunway.top;
                if(takeOffRunway.top == mission.direction){
                    wayName = takeOffRunway.down;
                }
                if(waypoint.gameObject.name == wayName){
                    initialPoint = waypoint;
                    break;
                }
            }

            Waypoint[] finalAirportWaypoints = missionCreator.getAirportFinal().GetComponentsInChildren<Waypoint>();
            Waypoint finalPoint = null;
            foreach(var waypoint in finalAirportWaypoints){
                var wayName = landingRunway.top;
                if(waypoint.gameObject.name == wayName){
                    finalPoint = waypoint;
                    break;
                }
            }

            // If no waypoint name matched, the point is still null and this line throws; the
            // repeat is already cancelled, so no route is built.
            startPoint.transform.parent = initialPoint.transform;
            endPoint.transform.parent = finalPoint.transform;

            startPoint.transform.localPosition = Vector3.zero;
            endPoint.transform.localPosition = Vector3.zero;
            startPoint.transform.localRotation = Quaternion.identity;
            endPoint.transform.localRotation = Quaternion.identity;
            startPoint.transform.localEulerAngles = new Vector3(270, 270, 270);
            // These evaluate to (-90, 180, 0) for the end point and (270, 270, 270) for the start.
            // Every key pose below is placed along the forward, up and right axes of these two
            // frames.
            endPoint.transform.localEulerAngles = new Vector3(270-360, 90+90, 90-90);

            pointsFound = true;

            // Example: 2000 ft × 0.3048 = 609.6 m for a small aircraft.
            maxAltitude = maxFeetAltitude * feetToMeter;

            // This object becomes the cursor that later walks the route, starting at the runway.
            transform.position = startPoint.transform.position;
            transform.rotation = startPoint.transform.rotation;
            endWayInLine = new GameObject("EndWayInLine");
            endWayInLine.transform.parent = endPoint.transform;
            endWayInLine.transform.position = startPoint.transform.position;
            endWayInLine.transform.rotation = startPoint.transform.rotation;


            aeroportoInicialAEsquerda = startPoint.transform.position.x <= endPoint.transform.position.x; 
            aeroportoInicialABaixo = startPoint.transform.position.z <= endPoint.transform.position.z;

            Positioning posStart = new Positioning();
            posStart.pos = startPoint.transform.position;
            posStart.rot = startPoint.transform.rotation;
            posStart.indice = 0;
            InstantiateHelper(posStart, "start point");

            // After takeoff: inLineDistance ahead and half maxAltitude up, e.g. 3000 forward and
            // 304.8 up for a small aircraft.
            endWayInLine.transform.position += endWayInLine.transform.forward * (inLineDistance);
            endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);

            Positioning posAfterTakeOff = new Positioning();
            posAfterTakeOff.pos = endWayInLine.transform.position;
            posAfterTakeOff.rot = endWayInLine.transform.rotation;
            posAfterTakeOff.indice = 1;
            InstantiateHelper(posAfterTakeOff, "after takeoff");

            // First turn: another half distance forward and another half altitude up (the full
            // maxAltitude in all), then a sideways offset.
            endWayInLine.transform.position += endWayInLine.transform.forward * (inLineDistance / 2f);
            endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);

            // The z flag does not change the outcome: a start at lower or equal x shifts left of
            // the current heading, otherwise right.
            if (aeroportoInicialAEsquerda && aeroportoInicialABaixo) {
                endWayInLine.transform.position -= endWayInLine.transform.right * inLineDistance;
            }
            else if (aeroportoInicialAEsquerda && !aeroportoInicialABaixo) {
                endWayInLine.transform.position -= endWayInLine.transform.right * inLineDistance;
            }
            else if (!aeroportoInicialAEsquerda && aeroportoInicialABaixo) {
                endWayInLine.transform.position += endWayInLine.transform.right * inLineDistance;
            }
            else if (!aeroportoInicialAEsquerda && !aeroportoInicialABaixo) {
                endWayInLine.transform.position += endWayInLine.transform.right * inLineDistance;
            }

            Positioning posFirstTurn = new Positioning();
            posFirstTurn.pos = endWayInLine.transform.position;
            posFirstTurn.rot = endWayInLine.transform.rotation;
            posFirstTurn.indice = 2;
            InstantiateHelper(posFirstTurn, "first turn");


            endWayInLine.transform.position = endPoint.transform.position;
            endWayInLine.transform.rotation = endPoint.transform.rotation;
            // Lateral point: try inLineDistance to the end frame's right. If that lands on the far
            // side of the end point from the initial airport in x, or level with it, use the left
            // instead.
            endWayInLine.transform.position += endWayInLine.transform.right * inLineDistance;

            if (aeroportoInicialAEsquerda) {
                Vector3 v = endWayInLine.transform.position;
                if(v.x >= endPoint.transform.position.x){
                    endWayInLine.transform.position = endPoint.transform.position;
                    endWayInLine.transform.rotation = endPoint.transform.rotation;
                    endWayInLine.transform.position -= endWayInLine.transform.right * (inLineDistance);
                }
            }
            else {
                Vector3 v = endWayInLine.transform.position;  
                if(v.x <= endPoint.transform.position.x){
                    endWayInLine.transform.position = endPoint.transform.position;
                    endWayInLine.transform.rotation = endPoint.transform.rotation;
                    endWayInLine.transform.position -= endWayInLine.transform.right * (inLineDistance);
                }
            }


            // Then rise half maxAltitude and go three inLineDistances along the end frame's
            // forward.
            endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);
            endWayInLine.transform.position += endWayInLine.transform.forward * (inLineDistance * 3.0f);


            Positioning posLateral = new Positioning();
            posLateral.pos = endWayInLine.transform.position;
            posLateral.rot = endWayInLine.transform.rotation;
            posLateral.indice = 3;
            InstantiateHelper(posLateral, "lateral");

            endWayInLine.transform.position = endPoint.transform.position;
            endWayInLine.transform.rotation = endPoint.transform.rotation;

            // Prep final sits on the end frame's forward axis, three distances out at 0.3 of
            // maxAltitude.
            endWayInLine.transform.position += endWayInLine.transform.forward * (inLineDistance * 3.0f);
            endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.3f);

            Positioning posPrepFinal = new Positioning();
            posPrepFinal.pos = endWayInLine.transform.position;
            posPrepFinal.rot = endWayInLine.transform.rotation;
            posPrepFinal.indice = 4;
            InstantiateHelper(posPrepFinal, "prep final");

            endWayInLine.transform.position = endPoint.transform.position;
            endWayInLine.transform.rotation = endPoint.transform.rotation;

            // Final: one distance out at 0.2 of maxAltitude.
            endWayInLine.transform.position += endWayInLine.transform.forward * inLineDistance;
            endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.2f);

            Positioning posFinal = new Positioning();
            posFinal.pos = endWayInLine.transform.position;
            posFinal.rot = endWayInLine.transform.rotation;
            posFinal.indice = 5;
            InstantiateHelper(posFinal, "final");

            endWayInLine.transform.position = endPoint.transform.position;
            endWayInLine.transform.rotation = endPoint.transform.rotation;

            // Arrival is the end point itself and, unlike the other key poses, gets no debug
            // marker.
            Positioning posArrive = new Positioning();
            posArrive.pos = endWayInLine.transform.position;
            posArrive.rot = endWayInLine.transform.rotation;
            posArrive.indice = 6;

            lstGPSPoints[0] = posStart;
            lstGPSPoints[1] = posAfterTakeOff;
            lstGPSPoints[2] = posFirstTurn;
            lstGPSPoints[3] = posLateral;
            lstGPSPoints[4] = posPrepFinal;
            lstGPSPoints[5] = posFinal;
            lstGPSPoints[6] = posArrive;
            // The scratch object returns to the after-takeoff pose while the cursor stays at the
            // start pose set earlier.
            endWayInLine.transform.position = lstGPSPoints[1].pos;
            endWayInLine.transform.rotation = lstGPSPoints[1].rot;

            if(debug){
                var lineObject = new GameObject("000 WaypointsLine"); lineRenderer = lineObject.AddComponent<LineRenderer>();
                lineRenderer.material = new Material(Shader.Find("Self-Illumin/Diffuse"));
                lineRenderer.material.color = Color.red;
                lineRenderer.SetWidth(100f, 100f);
                lineRenderer.SetVertexCount(lstGPSPoints.Length);
                lineRenderer.useWorldSpace = false;

                for (int i = 0; i < (lstGPSPoints.Length); i++) {
                    lineRenderer.SetPosition(i, lstGPSPoints[i].pos);
                }
            }

            //create intermediary way points.
            float waypointSpacing = 300f; 

            // Each pass walks the cursor from wherever the previous leg left it toward key pose
            // index. It starts at 1 because pose 0 is the cursor's own start.
            index = 1;

            float distanceToNext;
            while(index < lstGPSPoints.Length){
                distanceToNext = Vector3.Distance(transform.position, lstGPSPoints[index].pos);
                // Example: 3045 units away gives 10 steps and 5 turning steps. Turning steps never
                // exceed 8, and are halved once index + 3 reaches 7 (index 4 and above), so index
                // 4 gets 2.
                int qtdWays = (int)(distanceToNext / waypointSpacing);
                int qtdTurns = qtdWays < 16 ? qtdWays / 2 : 8;
                qtdTurns = (index + 3) < lstGPSPoints.Length ? qtdTurns : qtdTurns / 2;
                Vector3 vIni = lstGPSPoints[index].pos;
                // Lookahead indices clamp to the last pose, so near the end vPlus1 and vPlus2 can
                // repeat vIni.
                Vector3 vPlus1 = lstGPSPoints[(index + 1) < lstGPSPoints.Length ? (index + 1) : index].pos;
                Vector3 vPlus2 = lstGPSPoints[(index + 2) < lstGPSPoints.Length ? (index + 2) : (index + 1) < lstGPSPoints.Length ? (index + 1) : index].pos;
                endWayInLine.transform.position = vIni;
                endWayInLine.transform.rotation = lstGPSPoints[index].rot;
                // The target starts on the key pose, aimed at the next one.
                endWayInLine.transform.LookAt(vPlus1);
                transform.LookAt(endWayInLine.transform);

                for (int i = 0; i < qtdWays; i++) {
                    // On the last qtdTurns steps of every leg but the final one, the target slides
                    // further along the next leg and sideways, so the cursor curves before
                    // arriving. The shift accumulates: with 10 steps and 5 turning, i = 6 gives d
                    // = 3 (450 forward, 90 sideways), and i = 7 adds d = 4 on top.
                    if(i > (qtdWays-qtdTurns) && (index + 1) < lstGPSPoints.Length){
                        float d = (i + 2) - (qtdWays - qtdTurns);
                        endWayInLine.transform.position += endWayInLine.transform.forward * ((waypointSpacing * 0.5f) * d);                        
                       
                        // Both z branches are the same, so only whether vIni.x is below vPlus2.x
                        // picks the side.
                        if(vIni.z < vPlus2.z){
                            if(vIni.x < vPlus2.x){
                                endWayInLine.transform.position += endWayInLine.transform.right * ((waypointSpacing * 0.1f) * d);
                            }else{
                                endWayInLine.transform.position -= endWayInLine.transform.right * ((waypointSpacing * 0.1f) * d);
                            }
                        }else{
                            if(vIni.x < vPlus2.x){
                                endWayInLine.transform.position += endWayInLine.transform.right * ((waypointSpacing * 0.1f) * d);
                            }else{
                                endWayInLine.transform.position -= endWayInLine.transform.right * ((waypointSpacing * 0.1f) * d);
                            }
                        }

                        Positioning pos = new Positioning();
                        pos.pos = endWayInLine.transform.position;
                        pos.rot = endWayInLine.transform.rotation;
                        pos.indice = i;

                        InstantiateHelper(pos, " "+i+" tolook");
                    }   

                    if(debug){
                        var segmentObject = new GameObject("000 line"); var segmentLine = segmentObject.AddComponent<LineRenderer>();
                        segmentLine.material = new Material(Shader.Find("Self-Illumin/Diffuse"));
                        segmentLine.material.color = (index % 2 != 0) ? Color.blue : Color.yellow;
                        segmentLine.SetWidth(20f, 20f);
                        segmentLine.SetVertexCount(2);
                        segmentLine.useWorldSpace = false;
                        segmentLine.SetPosition(0, transform.position);
                        // Each step aims at the shifted target and advances exactly waypointSpacing. The
                        // waypoint recorded is the cursor's position, not the target's.
                        transform.LookAt(endWayInLine.transform);
                        transform.position += transform.forward * waypointSpacing;
                        createWayPoint();
                        segmentLine.SetPosition(1, endWayInLine.transform.position);
                    }else{
                        transform.LookAt(endWayInLine.transform);
                        transform.position += transform.forward * waypointSpacing;
                        createWayPoint();
                    }
                }
                index++;
            }            
        }
    }

    void FixedUpdate() {
    }

    /// <summary>
    /// Saves the cursor pose. Once indCreation reaches slot 499 it stays there, so further poses
    /// overwrite that slot while wayPointCount keeps counting.
    /// </summary>
    private void createWayPoint(){
        Positioning pos = new Positioning();
        pos.pos = transform.position;
        pos.rot = transform.rotation;
        pos.indice = indCreation;
        pos.state = 0;

        lstPositions[indCreation] = pos;

        indCreation = (indCreation + 1) < lstPositions.Length ? indCreation + 1 : (lstPositions.Length - 1);

        wayPointCount++;
    }

    void Start() {
        // Static fields outlive this object, so the route state is cleared here. Each pooled
        // marker is parked at y = -1000, out of view.
        GPSPointsReady = false;
        for(int i = 0; i < NewApproachingVector.lstPositions.Length; i++){
            NewApproachingVector.lstPositions[i] = null;
        }
        for (int i = 0; i < lstWaypoints.Length; i++) {
            lstWaypoints[i] = (GameObject)Instantiate(wayPointPrefab, new Vector3(0f, -1000f, 0), Quaternion.identity);
        }

        InvokeRepeating("searchPoints", 0.1f, 0.1f);
        InvokeRepeating("updateWaypointVisible", 0.1f, 0.1f);
    }

    void updateWaypointVisible(){
        // Nothing is shown until searchPoints has found the aircraft.
        if (aircraft == null) {
            return;
        }
        ctdUtil++;
        // The nearest search runs on every second call, about every 0.2 s. Each pose that becomes
        // the new nearest during the scan is marked state 1, so poses before the final nearest can
        // be marked too.
        if(ctdUtil % 2 == 0){
	        float nearestDistance = 99999f;
			for(int i = 0; i < indCreation; i++){
				Positioning positioning = lstPositions[i];
				
				float distance = Vector3.Distance(aircraft.transform.position, positioning.pos);
				
				if(distance < nearestDistance){
					nearestDistance = distance;
					visibleIndice = i;
					positioning.state = 1;
				}
			}
		}
		// Keeps all fifteen markers inside the filled range. With indCreation 40 and nearest 30,
		// 30 + 15 is not below 40, so the window starts at 40 - 15 - 1 = 24 and covers 24 to 38.
		// Short routes clamp the start to 0.
		visibleIndice = (visibleIndice + lstWaypoints.Length) < indCreation ? visibleIndice : ((indCreation - lstWaypoints.Length) - 1);
		visibleIndice = visibleIndice > 0 ? visibleIndice : 0;
		
		for(int i = 0; i < lstWaypoints.Length; i++){
			Positioning positioning = lstPositions[visibleIndice + i];
			// Null slots lie past the filled range, and their markers are parked out of view.
			if(positioning != null){
				lstWaypoints[i].transform.position = positioning.pos;
				lstWaypoints[i].transform.rotation = positioning.rot;
				lstWaypoints[i].renderer.material.color = (positioning.state != 0) ? Color.green : Color.blue;
			}else{
				lstWaypoints[i].transform.position = new Vector3(0f, -1000f, 0);
			}
			
			
			// Poses at odd indices are hidden, so every other saved pose is drawn.
			if((visibleIndice + i) % 2 == 1){
				lstWaypoints[i].renderer.enabled = false;
			}else{
				lstWaypoints[i].renderer.enabled = true;
			}
		}
    }

    /// <summary>
    /// Debug-only markers, named "000" plus the pose index and the label.
    /// </summary>
    private void InstantiateHelper(Positioning p, string label) {
        	if(!debug){
        		return;
        	}
            GameObject marker = (GameObject)Instantiate(helper, p.pos, p.rot);
            marker.name = "000" + p.indice + " " + label;
    }

}
