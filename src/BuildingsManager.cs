/*
 * Copies the airport marker positions into a static array and publishes the cut distance
 * statically, then polls every 0.2 seconds for an Aircraft. Once one is found, it builds a
 * gravity-free Rigidbody with a sphere collider on this object's layer and keeps moving it onto
 * the aircraft.
 */
using UnityEngine;

public class BuildingsManager : MonoBehaviour {
    private Aircraft aircraft;
    private GameObject buildingColisor;

    public static Vector3[] airportsPositions;
    public GameObject[] airportsPositionsPublic;

    public float radiusColisor = 5000;
    public float cutDistanceFromAirportPublic = 500;
    static public float cutDistanceFromAirport = 500;

    void Start() {
        airportsPositions = new Vector3[airportsPositionsPublic.Length];
        for (int i = 0; i < airportsPositionsPublic.Length; i++)
        {
            airportsPositions[i] = airportsPositionsPublic[i].transform.position;
        }

        cutDistanceFromAirport = cutDistanceFromAirportPublic;
        InvokeRepeating("findAircraft",0.2f, 0.2f);
    }

    void findAircraft()
    {
        // The polling keeps running after an aircraft is found, so this check makes the later
        // calls do nothing.
        if (aircraft == null)
        {
            aircraft = FindObjectOfType<Aircraft>();
            if (aircraft != null)
            {
                buildingColisor = new GameObject("Building Colisor");
                SphereCollider sphere = buildingColisor.AddComponent<SphereCollider>();
                sphere.radius = radiusColisor;
                buildingColisor.layer = gameObject.layer;
                // The collider is moved only once per second, so it can trail the aircraft's
                // position by up to a second.
                InvokeRepeating("updateColisorPosition", 1, 1);
                Rigidbody tmpRigid = buildingColisor.AddComponent<Rigidbody>();
                tmpRigid.useGravity = false;
            }
        }
    }

    void updateColisorPosition()
    {
        buildingColisor.transform.position = aircraft.gameObject.transform.position;
    }
}
