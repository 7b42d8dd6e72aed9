/*
 * Drives a minimap: every 3 seconds MapUpdate rotates the player pin to the aircraft's heading and
 * slides the terrain image to match its position. The first calls find the Aircraft, attach an
 * orange LineRenderer to "MiniMapTerrain" and start updateETA every 0.25 seconds. A later call
 * places the destination airport pin and draws the approach path from NewApproachingVector once.
 * updateETA writes clock, ETA and distance to an NGUI label.
 */
using UnityEngine;

public class TGMinimap : MonoBehaviour {

	public GameObject mask;
	public GameObject terrain;
	public GameObject playerPin;
	public GameObject waypointPin;
	public Vector2 offset;
	public GameObject airplane;
    float px;
    float py;

	
	private LineRenderer lineRenderer;	
	
	private Vector2 terrainSize;
	private Vector2 terrainStartPosition;
	private Vector2 terrainEndPosition;
	private Vector2 terrainZeroPosition;
	private bool linesCreated;
	private MissionCreator missionCreator;

    public UILabel labelNGUIDistance;
    private Aircraft aircraft;
    private Airport airportFinal;
	
	private void Start () {
		// terrainSize is roughly the span from the start corner to the end corner on each axis.
		terrainEndPosition = new Vector2(18357.07f, -24686.31f);
		terrainStartPosition = new Vector2(-65878.53f, 30910.68f);
		terrainSize = new Vector2(84236.1f, 55597.45f);
		mask.SetActive(true);
		missionCreator = FindObjectOfType<MissionCreator>();	
		InvokeRepeating("MapUpdate", 1f, 3f);
	}

    /// <summary>
    /// Maps world x and z into -0.5..0.5: x at the start corner gives -0.5 and x at start plus size
    /// gives 0.5; z falls from start.y, giving -0.5, to start.y minus size.y, giving 0.5.
    /// </summary>
    Vector3 World2Minimap(Vector3 worldPosition, float zPosition)
    {
        return new Vector3((worldPosition.x - terrainStartPosition.x) / terrainSize.x - 0.5f, -(worldPosition.z - terrainStartPosition.y) / terrainSize.y - 0.5f, zPosition);
    }

    Vector3 World2Pin(Vector3 worldPosition, float zPosition)
    {
        // Simplifies to the exact negation of World2Minimap in x and y; a point mapping to (-0.5,
        // 0.2) there maps to (0.5, -0.2) here.
        return new Vector3(1f - (worldPosition.x - terrainStartPosition.x) / terrainSize.x - 0.5f, 1f - -(worldPosition.z - terrainStartPosition.y) / terrainSize.y - 0.5f, zPosition);
    }

    void MapUpdate()
    {
        if (airplane != null)
        {
            // The yaw plus 180 degrees becomes the pin's rotation about its own z axis.
            playerPin.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, airplane.transform.eulerAngles.y + 180));
            terrain.transform.localPosition = World2Minimap(airplane.transform.localPosition, -0.5f);

            // Waits for missionCreator and runs until at least one approach position exists, then
            // sets linesCreated so the minimap is placed and the path drawn only once.
            if (!linesCreated && missionCreator != null)
            {
                Airport airport = missionCreator.getAirportFinal();
                Vector3 airportPos = airport.transform.position;
                transform.ScreenPlacement(ScreenPosition.UpperRight, transform.parent.camera);
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 10f);
                waypointPin.transform.localPosition = World2Pin(airportPos, 0.3f);

                #region Linha
                Vector3 lastPos = Vector3.zero;
                // One vertex per slot; an empty slot repeats the last filled position, or the
                // world origin before any, so the line keeps its vertex count without jumping
                // elsewhere.
                for (int k = 0; k < NewApproachingVector.lstPositions.Length; k++)
                {
                    Positioning p = NewApproachingVector.lstPositions[k];
                    if (p != null)
                    {
                        linesCreated = true;
                        lastPos = p.pos;
                        lineRenderer.SetPosition(k, World2Pin(new Vector3(p.pos.x, 10f, p.pos.z), 0.25f));
                    }
                    else
                    {
                        lineRenderer.SetPosition(k, World2Pin(lastPos, 0.25f));
                    }
                }
                #endregion
            }
        }
        else
        {
            // Until an Aircraft appears, this branch retries on every MapUpdate tick.
            aircraft = FindObjectOfType<Aircraft>();
            if (aircraft != null) {

                airplane = aircraft.gameObject;
                lineRenderer = GameObject.Find("MiniMapTerrain").AddComponent<LineRenderer>();
                if (lineRenderer != null)
                {
                    lineRenderer.material = new Material(Shader.Find("Self-Illumin/Diffuse"));
                    Color rendererColor = new Color(1f, 0.5f, 0f, 1f);
                    lineRenderer.SetColors(rendererColor, rendererColor);
                    lineRenderer.material.color = new Color(0.785f, 0.3921f, 0f, 1f);
                    lineRenderer.SetWidth(0.05f, 0.05f);
                    // Vertex count is fixed here from the position list, matching the loop that
                    // fills every slot.
                    lineRenderer.SetVertexCount(NewApproachingVector.lstPositions.Length);
                    lineRenderer.useWorldSpace = false;
                    lineRenderer.castShadows = false;
                }
                if (missionCreator != null) {
                    airportFinal = missionCreator.getAirportFinal();
                }
                InvokeRepeating("updateETA", 0f, 0.25f);
            }
        }
    }

    private void updateETA() {
        if (aircraft != null && airportFinal != null) {
            float distance = Vector3.Distance(aircraft.transform.position, airportFinal.transform.position);
            // Turns the knots reading back through the conversion constant; a zero speed is
            // replaced by 1 so the division below cannot fail.
            float speed = aircraft.GetAirspeedKnots() / Conversions.MetersPerSecondToKnots;
            speed = (speed == 0) ? 1 : speed;
            float time = distance / speed;
            int minutes = ((int)time / 60);
            int seconds = ((int)time % 60);
            System.DateTime now = System.DateTime.Now;
            // Example: 5000 m at 50 per second gives 100 s, shown "ETA: 1:40"; an hour or more
            // shows "--:--". Seconds and clock minutes get a leading zero below 10.
            string sETA = "ETA: " + ((time < 3600) ? minutes + ":" + ((seconds >= 10) ? ("" + seconds) : ("0" + seconds)) : "--:--");
            string sDistance = ((int)distance).ToString() + " m";
            int now_min = now.Minute;
            string currentTime = "" + System.DateTime.Now.Hour + ":" + ((now_min >= 10) ? ("" + now_min) : ("0" + now_min));
            labelNGUIDistance.text = currentTime + "\n" + sETA + "\n" + sDistance;
        }
    }
}
