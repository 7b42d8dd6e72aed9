/*
 * Turns the main camera toward, or moves it to, the world point for a longitude and latitude. Both
 * do nothing when that point can't be resolved.
 */
using UnityEngine;

public partial class RealWorldTerrainExtLookLatLon : MonoBehaviour
{
    public float lat, lon;
    public float distance = 10;
    public float height = 5;

    public static void LookTo(float lon, float lat)
    {
        var point = Vector3.zero;
        if (!GetRealWorldPoint(out point, lon, lat))
            return;
        Camera.main.transform.LookAt(point);
    }

    public static void MoveTo(float lon, float lat, float distance, float height)
    {
        var point = Vector3.zero;
        if (!GetRealWorldPoint(out point, lon, lat))
            return;

        // Zeroing y keeps the camera on its current horizontal bearing from the point, placed
        // distance away along the ground and height above it.
        var targetDirection = Camera.main.transform.position - point;
        targetDirection.y = 0;
        var newPosition = point + targetDirection.normalized * distance;
        newPosition.y += height;

        Camera.main.transform.position = newPosition;
        Camera.main.transform.LookAt(point);
    }
}
