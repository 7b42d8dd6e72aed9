// Stand-in for Real World Terrain's RealWorldTerrainMonoBase (headless): the base of the terrain
// container and its items, holding the geographic bounds of the area they cover (in degrees).
using UnityEngine;

public class RealWorldTerrainMonoBase : MonoBehaviour
{
	public double leftLongitude;
	public double rightLongitude;
	public double topLatitude;
	public double bottomLatitude;
}
