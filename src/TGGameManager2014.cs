/*
 * Sets up runway lights and tracks an aircraft's flight from a departure airport to a destination.
 * AddLights places a lights prefab along the line through two runway points, stretched past each
 * end by half the runway collider's shortened width. updateAltimeterCorrection measures the
 * aircraft's distance to both airports and stores the destination distance. checkMissionComplete
 * reads that stored distance, so it depends on updateAltimeterCorrection having run first.
 * GetQuadMiddle is a static helper that finds a world-space midpoint on a quad's mesh.
 */
using UnityEngine;
using TMPro;

public class TGGameManager2014 : MonoBehaviour
{
    [HideInInspector]
    public Transform fromAirport, toAirport;
    Camera gameCamera;
    Vector2 canvasScalerResolution;
    public Transform airports;

    public Camera earthCamera;

    private RectTransform[] lstAirportsOnHud;
    private RectTransform[] lstAirplaneOnHud;

    private int indiceMissionObjective = 0;

    private HUDAirport hudAirportMission;

    public bool gpsState;
    public Transform[] thresholds;
    public Transform[] runwaysParents;
    public GameObject lightsPrefab;

    void AddLights(Transform parent, Transform point1, Transform point2)
    {
        BoxCollider col = parent.transform.GetComponent<BoxCollider>();
        float sizeX = col.size.x;
        GameObject lightsInstance = Instantiate(lightsPrefab);
        lightsInstance.transform.SetParent(parent, false);
        // Negative MoveTowards distances push each end outward: a collider width of 115 gives
        // sizeX 100, so a lands 50 units past point1 and b 50 units past point2.
        sizeX -= 15;
        Vector3 a = Vector3.MoveTowards(point1.position, point2.position, -sizeX / 2);
        a.y += 0.5f;
        Vector3 b = Vector3.MoveTowards(point2.position, point1.position, -sizeX / 2);
        b.y += 0.5f;
        // Atan2(dx, dz) gives the heading from +Z toward b, and 90 degrees is subtracted from it.
        float angle = Mathf.Atan2(b.x - a.x, b.z - a.z) * Mathf.Rad2Deg - 90;
        GameObject retrorunwayLigths = lightsInstance.GetComponent<RunwayLights>().init(Quaternion.Euler(0, angle, 0), a, b, sizeX);
        retrorunwayLigths.transform.SetParent(parent, true);
        retrorunwayLigths.transform.position = b;
    }

    private bool terminouMissao = false;
    private float distanceMissionComplete = float.MaxValue;

    private void updateAltimeterCorrection()
    {
        float distanceFrom = Vector3.Distance(fromAirport.position, TGAircraft.aircraftTransform.position);
        float distanceTo = Vector3.Distance(toAirport.position, TGAircraft.aircraftTransform.position);
        distanceMissionComplete = distanceTo;
        TGAircraftFacade.setDistanceToAirport(distanceTo);
        // The altimeter uses the height of whichever airport is nearer, and the destination wins a
        // tie.
        TGAircraft.aircraft.updateAltimeterCorrection(distanceFrom < distanceTo ? fromAirport.position.y : toAirport.position.y);
    }

    private void checkMissionComplete()
    {
        // The flag makes the 5-second delayed completion fire once, even though the condition
        // stays true while the aircraft is parked.
        if (TGAircraft.aircraft.wheelsManager.isGrounded() && distanceMissionComplete < 10000 && !terminouMissao)
        {
            terminouMissao = true;
            Invoke("EndMissionComplete", 5f);
        }
    }

    private void EndMissionComplete()
    {
        TGAircraftFacade.setMissionComplete();
    }

    public static Vector3 GetQuadMiddle(GameObject quad)
    {
        Mesh mesh = quad.GetComponent<MeshFilter>().sharedMesh;
        if(mesh == null)
        {
            // With no mesh, the midpoint falls back to half a unit above the quad's pivot.
            return quad.transform.position + Vector3.up * 0.5f;
        }
        Vector3 vertex0 = quad.transform.TransformPoint(mesh.vertices[mesh.triangles[1]]);
        Vector3 vertex1 = quad.transform.TransformPoint(mesh.vertices[mesh.triangles[2]]);
        // Moving half the distance from vertex0 toward vertex1 gives their midpoint.
        return Vector3.MoveTowards(vertex0, vertex1, Vector3.Distance(vertex0, vertex1) / 2.0f);
	}

}
