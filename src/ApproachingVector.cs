/*
 * Moves this object along a scripted route from the take-off runway to the landing runway,
 * recording its pose at intervals so a trail of waypoint markers can be shown near the aircraft.
 * Start polls searchPoints until an Aircraft exists. searchPoints then builds seven route points
 * from the runway waypoints and the aircraft type, and starts periodic recording. FixedUpdate
 * steers toward one route point at a time and advances a stage on capture, while createWayPoint
 * fills the static lstPositions. updateWaypointVisible lays a pool of ten markers over the
 * recorded poses nearest the aircraft.
 */
using UnityEngine;

public class ApproachingVector : MonoBehaviour
{


	Aircraft aircraft;

	/// <summary>
	/// Legs in the order FixedUpdate passes through them; the stage with ordinal n steers toward
	/// lstGPSPoints[n + 1].
	/// </summary>
	enum Stage
	{

		takeoff,
		travel,
		aproach01,
		aproach02,
		aproach03,
		aproach04,
		final_aproach
	}

	
	/// <summary>
	/// Slerp fraction applied on each fixed step in smoothLookAt; larger values turn the object
	/// faster toward its target.
	/// </summary>
	private float lookAtDamping = 0.05f;
	GameObject endWayInLine;

	private Stage stage;

	private float maxAltitude;

	/// <summary>
	/// Route points 0 to 6, each stored at the index equal to its indice field, filled once by
	/// searchPoints.
	/// </summary>
	public static Positioning[] lstGPSPoints = new Positioning[7];
	/// <summary>
	/// Reset in Start and set true when recording stops, either on reaching the final route point
	/// or when lstPositions is full.
	/// </summary>
	public static bool GPSPointsReady = false;

	private static float feetToMeter = 0.3048f;

	private static float m = 10.0f;
	
	/// <summary>
	/// Distance moved per FixedUpdate call, not per second: 4 × 10 = 40 units per step.
	/// </summary>
	private float speed = 4.0f * m;
	private float wayCreationInterval = 0.8f;
	private float speedUpDown = 50;
	/// <summary>
	/// Base length for every route offset below; searchPoints replaces it per aircraft type.
	/// </summary>
	float inLineDistance = 2000.0f;

	private int wayPointCount = 0;

	public GameObject wayPointPrefab;

	/// <summary>
	/// Ten marker instances that are repositioned rather than recreated.
	/// </summary>
	private GameObject[] lstWaypoints = new GameObject[10];
	/// <summary>
	/// Recorded poses; 500 slots at one per 0.8 s cover 400 s of flight.
	/// </summary>
	public static Positioning[] lstPositions = new Positioning[500];

	GameObject startPoint;
	GameObject endPoint;

	bool pointsFound = false;
	/// <summary>
	/// Next free slot in lstPositions, so also the count of filled slots; capped at 499.
	/// </summary>
	int indCreation = 0;
	/// <summary>
	/// Call counter that lets the nearest-pose search run on every second call only.
	/// </summary>
	int ctdUtil = 0;
	int visibleIndice = 0;

	float maxFeetAltitude = 0;

	private LineRenderer lineRenderer;
	private bool create = true;


	
	/// <summary>
	/// Polled every 0.1 s from Start; once an Aircraft exists it cancels its own polling, so the
	/// route is built exactly once.
	/// </summary>
	void searchPoints ()
	{
		
		aircraft = FindObjectOfType (typeof(Aircraft)) as Aircraft;
		
		if (aircraft != null) {
			
			MissionCreator mc = FindObjectOfType (typeof(MissionCreator)) as MissionCreator;
			
			
			CancelInvoke ("searchPoints");
			
			// The array is static, so it can hold poses from an earlier instance; clearing keeps
			// updateWaypointVisible from showing them.
			for (int i = 0; i < lstPositions.Length; i++) lstPositions [i] = null;
			
			AircraftInfo info = aircraft.GetComponentInChildren<AircraftInfo> ();
			
			// Example: a small aircraft uses 5000 ft, so maxAltitude becomes 1524 m and every
			// route offset scales with inLineDistance 3000.
			switch (info.aircraftType) {
			case AircraftInfo.AircraftType.small:
				maxFeetAltitude = 5000.0f;
				inLineDistance = 3000.0f;
				speedUpDown = 50.0f;
				break;
			case AircraftInfo.AircraftType.medium:
				maxFeetAltitude = 8000.0f;
				inLineDistance = 4000.0f;
				speedUpDown = 30.0f;
				break;
			case AircraftInfo.AircraftType.heavy:
				maxFeetAltitude = 10000.0f;
				inLineDistance = 5000.0f;
				speedUpDown = 25.0f;
				break;
			case AircraftInfo.AircraftType.jet:
				maxFeetAltitude = 10000.0f;
				inLineDistance = 5000.0f;
				speedUpDown = 50.0f;
				break;
			}
			
			Runway takeOffRunway = mc.getTakeOffRunway ();
			Runway landingRunway = mc.getLandingRunway ();
			
			Mission mission = MissionCreator.mission;
			
			startPoint = new GameObject ("startPoint");
			endPoint = new GameObject ("endPoint");
			
			// determine take off direction
			Waypoint[] wayPoints = mc.getAirportInitial ().GetComponentsInChildren<Waypoint> ();
			Waypoint startWaypoint = null;
			foreach (Waypoint waypoint in wayPoints) {
				
				// Departure uses the runway end named by top unless top equals the mission
				// direction, in which case the down end is used.
				string wayName = takeOffRunway.top;
				if (takeOffRunway.top == mission.direction)
					wayName = takeOffRunway.down;
				
				
				if (waypoint.gameObject.name == wayName) {
					startWaypoint = waypoint;
					break;
				}
				
			}
			wayPoints = mc.getAirportFinal ().GetComponentsInChildren<Waypoint> ();
			Waypoint endWaypoint = null;
			foreach (Waypoint w in wayPoints) {
				
				string wayName = landingRunway.top;
				if (w.gameObject.name == wayName) {
					endWaypoint = w;
					break;
				}
				
			}
			
			// Both lookups must have found a waypoint by name, since the helper points are
			// parented to them.
			startPoint.transform.parent = startWaypoint.transform;
			endPoint.transform.parent = endWaypoint.transform;
			
			startPoint.transform.localPosition = Vector3.zero;
			endPoint.transform.localPosition = Vector3.zero;
			
			startPoint.transform.localRotation = Quaternion.identity;
			endPoint.transform.localRotation = Quaternion.identity;
			
			// These fixed local angles set the departure and arrival axes; every forward, right
			// and up offset below is measured along them.
			startPoint.transform.localEulerAngles = new Vector3 (270, 270, 270);
			endPoint.transform.localEulerAngles = new Vector3 (-90, 180, 0);
			pointsFound = true;
			
			maxAltitude = maxFeetAltitude * feetToMeter;
			
			transform.position = startPoint.transform.position;
			transform.rotation = startPoint.transform.rotation;
			
			
			// Helper transform used first to measure out the route points and afterwards as the
			// steering target read by FixedUpdate.
			endWayInLine = new GameObject ("EndWayInLine");
			endWayInLine.transform.parent = endPoint.transform;
			endWayInLine.transform.localPosition = Vector3.zero;
			endWayInLine.transform.localRotation = Quaternion.identity;
			
			endWayInLine.transform.position += endWayInLine.transform.forward * inLineDistance;
			
			
			endWayInLine.transform.position = startPoint.transform.position;
			endWayInLine.transform.rotation = startPoint.transform.rotation;
			endWayInLine.transform.position += endWayInLine.transform.forward * inLineDistance;
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.2f);
			
			
			// Recording starts here and runs until FixedUpdate reaches the last route point or
			// lstPositions fills.
			InvokeRepeating ("createWayPoint", wayCreationInterval, wayCreationInterval);
			
			Positioning firstPoint = new Positioning ();
			firstPoint.pos = startPoint.transform.position;
			firstPoint.rot = startPoint.transform.rotation;
			firstPoint.indice = 0;
			
			
			
			// This is the second move from the start pose, so point 1 lies 2 × inLineDistance
			// ahead and 0.4 × maxAltitude up; for a small aircraft, 6000 ahead and about 610 up.
			endWayInLine.transform.position += endWayInLine.transform.forward * inLineDistance;
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.2f);
			Positioning secondPoint = new Positioning ();
			secondPoint.pos = endWayInLine.transform.position;
			secondPoint.rot = endWayInLine.transform.rotation;
			secondPoint.indice = 1;



			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;

			// Point 2, relative to endPoint: 3 × inLineDistance to the right and half of
			// maxAltitude up; small aircraft: 9000 right, 762 up.
			endWayInLine.transform.position += endWayInLine.transform.right * (inLineDistance * 3.0f);
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);
			Positioning thirdPoint = new Positioning ();
			thirdPoint.pos = endWayInLine.transform.position;
			thirdPoint.rot = endWayInLine.transform.rotation;
			thirdPoint.indice = 2;

			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;
			
			// Point 3, relative to endPoint: inLineDistance right, 3 × inLineDistance forward,
			// half of maxAltitude up.
			endWayInLine.transform.position += endWayInLine.transform.right * (inLineDistance);
			endWayInLine.transform.position += endWayInLine.transform.forward * (inLineDistance * 3.0f);
			endWayInLine.transform.position += endWayInLine.transform.up * (maxAltitude * 0.5f);
			Positioning fourthPoint = new Positioning ();
			fourthPoint.pos = endWayInLine.transform.position;
			fourthPoint.rot = endWayInLine.transform.rotation;
			fourthPoint.indice = 3;
			
			// Offsets accumulate from point 3, so point 4 sits 0.1 × inLineDistance right, 2.5 ×
			// forward and 0.3 × maxAltitude up from endPoint.
			endWayInLine.transform.position -= endWayInLine.transform.forward * (inLineDistance / 2.0f);
			endWayInLine.transform.position -= endWayInLine.transform.right * (inLineDistance * 0.9f);
			endWayInLine.transform.position -= endWayInLine.transform.up * (maxAltitude * 0.2f);
			Positioning fifthPoint = new Positioning ();
			fifthPoint.pos = endWayInLine.transform.position;
			fifthPoint.rot = endWayInLine.transform.rotation;
			fifthPoint.indice = 4;

			// Point 5 ends on the arrival axis itself: 1.5 × inLineDistance forward and 0.1 ×
			// maxAltitude up, with no sideways offset.
			endWayInLine.transform.position -= endWayInLine.transform.forward * inLineDistance;
			endWayInLine.transform.position -= endWayInLine.transform.right * (inLineDistance * 0.1f);
			endWayInLine.transform.position -= endWayInLine.transform.up * (maxAltitude * 0.2f);
			Positioning sixthPoint = new Positioning ();
			sixthPoint.pos = endWayInLine.transform.position;
			sixthPoint.rot = endWayInLine.transform.rotation;
			sixthPoint.indice = 5;
			
			
			
			endWayInLine.transform.position = endPoint.transform.position;
			endWayInLine.transform.rotation = endPoint.transform.rotation;
			
			Positioning seventhPoint = new Positioning ();
			seventhPoint.pos = endWayInLine.transform.position;
			seventhPoint.rot = endWayInLine.transform.rotation;
			seventhPoint.indice = 6;
			
			// create list points
			lstGPSPoints [0] = firstPoint;
			lstGPSPoints [1] = secondPoint;
			lstGPSPoints [2] = thirdPoint;
			lstGPSPoints [3] = fourthPoint;
			lstGPSPoints [4] = fifthPoint;
			lstGPSPoints [5] = sixthPoint;
			lstGPSPoints [6] = seventhPoint;
			
			
			// The object already sits on point 0, so the first target is point 1.
			endWayInLine.transform.position = lstGPSPoints [1].pos;
			endWayInLine.transform.rotation = lstGPSPoints [1].rot;
			
			lookAtDamping = 0.02f;
		}
	
	}




	/// <summary>
	/// LookRotation uses the full 3D offset, so climbing and descending come from pointing at
	/// higher or lower targets rather than from separate altitude control.
	/// </summary>
	void smoothLookAt(Transform target)
	{
		
		Quaternion rotation = Quaternion.LookRotation (target.position - transform.position);
		
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, lookAtDamping);
		
	}

	void FixedUpdate ()
	{
		
		if (!pointsFound)
			return;
		
		// 40 × 0.6 = 24 units. Each stage compares only x and z, so a height difference at a route
		// point never blocks capture.
		float captureRadius = speed * 0.6f;
		
		// Every stage follows one pattern: on capture, copy the next route point into the target,
		// optionally change the turn rate, then advance the stage.
		if (stage == Stage.takeoff) {
			Vector2 from = new Vector2 (transform.position.x, transform.position.z);
			Vector2 to = new Vector2 (endWayInLine.transform.position.x, endWayInLine.transform.position.z);
			
			if (Vector2.Distance (from, to) < captureRadius) {
				
				// next end way in line 
				endWayInLine.transform.position = lstGPSPoints [2].pos;
				endWayInLine.transform.rotation = lstGPSPoints [2].rot;
				
				// set new speed damping
				lookAtDamping = 0.02f;
				stage = Stage.travel;
			}
			
		} else if (stage == Stage.travel) {
			
			
			Vector2 from = new Vector2 (transform.position.x, transform.position.z);
			Vector2 to = new Vector2 (endWayInLine.transform.position.x, endWayInLine.transform.position.z);
			
			if (Vector2.Distance (from, to) < captureRadius) {
				
				// next end way in line 
				endWayInLine.transform.position = lstGPSPoints [3].pos;
				endWayInLine.transform.rotation = lstGPSPoints [3].rot;
				
				// set new speed damping
				lookAtDamping = 0.05f;
				// From here the damping rises from 0.02 to 0.05 and later 0.08, so the object
				// turns faster on the later legs.
				stage = Stage.aproach01;
			}
			
		} else if (stage == Stage.aproach01) {
			
			Vector2 from = new Vector2 (transform.position.x, transform.position.z);
			Vector2 to = new Vector2 (endWayInLine.transform.position.x, endWayInLine.transform.position.z);
			
			if (Vector2.Distance (from, to) < captureRadius) {
				
				// next end way in line 
				endWayInLine.transform.position = lstGPSPoints [4].pos;
				endWayInLine.transform.rotation = lstGPSPoints [4].rot;
				
				// set new speed damping
				lookAtDamping = 0.08f;
				stage = Stage.aproach02;
			}
			
		} else if (stage == Stage.aproach02) {
			
			Vector2 from = new Vector2 (transform.position.x, transform.position.z);
			Vector2 to = new Vector2 (endWayInLine.transform.position.x, endWayInLine.transform.position.z);
			
			if (Vector2.Distance (from, to) < captureRadius) {
				
				// next end way in line 
				endWayInLine.transform.position = lstGPSPoints [5].pos;
				endWayInLine.transform.rotation = lstGPSPoints [5].rot;
				
				stage = Stage.aproach03;
			}
			
		} else if (stage == Stage.aproach03) {
			
			Vector2 from = new Vector2 (transform.position.x, transform.position.z);
			Vector2 to = new Vector2 (endWayInLine.transform.position.x, endWayInLine.transform.position.z);
			
			if (Vector2.Distance (from, to) < captureRadius) {
				
				// next end way in line 
				endWayInLine.transform.position = lstGPSPoints [6].pos;
				endWayInLine.transform.rotation = lstGPSPoints [6].rot;
				
				stage = Stage.final_aproach;
			}
			
		} else if (stage == Stage.final_aproach) {
			
			Vector2 from = new Vector2 (transform.position.x, transform.position.z);
			Vector2 to = new Vector2 (endWayInLine.transform.position.x, endWayInLine.transform.position.z);
			
			// The stage stays final_aproach, so this check repeats on every step and the object
			// keeps moving forward after the ready flag is set.
			if (Vector2.Distance (from, to) < captureRadius) {
				CancelInvoke ("createWayPoint");
				GPSPointsReady = true;
			}
		}
		smoothLookAt (endWayInLine.transform);
		
		// Not scaled by deltaTime, so speed per second depends on the fixed timestep.
		transform.position += transform.forward * speed;
		
	}

	/// <summary>
	/// Invoked every 0.8 s; stores the current pose in the next slot.
	/// </summary>
	void createWayPoint ()
	{
		
		Positioning p = new Positioning ();
		p.pos = transform.position;
		p.rot = transform.rotation;
		p.indice = indCreation;
		
		
		lstPositions [indCreation] = p;
		
		// Writing slot 499 ends recording and marks the data ready.
		if (indCreation + 1 >= lstPositions.Length) {
			CancelInvoke ("createWayPoint");
			GPSPointsReady = true;
		}
		
		
		// Keeps the index inside the array; after the last slot it stays at 499.
		indCreation = indCreation + 1 < lstPositions.Length ? indCreation + 1 : (lstPositions.Length - 1);
		
		wayPointCount++;
	}

	void Start ()
	{
		
		GPSPointsReady = false;
		
		for (int i = 0; i < lstWaypoints.Length; i++) {
			// Markers start far below the scene at y = -1000 and return there whenever they have
			// no pose to show.
			lstWaypoints [i] = Instantiate (wayPointPrefab, new Vector3 (0, -1000, 0), Quaternion.identity) as GameObject;
		}
		
		InvokeRepeating ("searchPoints", 0.1f, 0.1f);
		
		InvokeRepeating ("updateWaypointVisible", 0.5f, 0.5f);

	}

	private void updateWaypointVisible ()
	{
		if (aircraft == null)
			return;
		
		ctdUtil++;
		if (ctdUtil % 2 == 0) {
			float nearestDistance = 99999.0f;
			for (int i = 0; i < indCreation; i++) {
				Positioning p = lstPositions [i];
				
				float dist = Vector3.Distance (aircraft.transform.position, p.pos);
				
				if (dist < nearestDistance) {
					nearestDistance = dist;
					visibleIndice = i;
				}
			}
		}
		
		// Slides the window of ten back so it ends inside the recorded range; e.g. with 25 poses
		// and nearest 20, 30 is not below 25, giving 25 − 10 − 1 = 14, so indices 14 to 23 are
		// shown.
		visibleIndice = (visibleIndice + lstWaypoints.Length) < indCreation ? visibleIndice : indCreation - lstWaypoints.Length - 1;
		
		// With fewer than eleven poses the subtraction goes negative; clamping to 0 makes the
		// window start at the first pose.
		visibleIndice = (visibleIndice > 0) ? visibleIndice : 0;
		
		for (int i = 0; i < lstWaypoints.Length; i++) {
			
			Positioning p = lstPositions [visibleIndice + i];
			
			// Null slots appear when fewer than ten poses follow the window start; those markers
			// are parked out of sight.
			if (p != null) {
				lstWaypoints [i].transform.position = p.pos;
				lstWaypoints [i].transform.rotation = p.rot;
			} else {
				lstWaypoints [i].transform.position = new Vector3 (0, -1000, 0);
			}
			
		}
		
	}

}
