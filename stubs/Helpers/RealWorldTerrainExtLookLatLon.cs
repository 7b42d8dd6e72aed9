// Stand-in for Real World Terrain's half of RealWorldTerrainExtLookLatLon (headless): GetRealWorldPoint
// maps a longitude and latitude onto the terrain container of the scene. A partial class cannot span
// assemblies, so this file is compiled with the game's half (see README.md).
using UnityEngine;

public partial class RealWorldTerrainExtLookLatLon
{
	/// <summary>
	/// The world point at lon/lat, mapped linearly from the container's geographic bounds onto the ground
	/// its terrain items cover (x east, z north, at the container's height). False and Vector3.zero when
	/// there is no container or the point is outside it.
	/// </summary>
	public static bool GetRealWorldPoint(out Vector3 point, float lon, float lat)
	{
		point = Vector3.zero;
		RealWorldTerrainContainer container = FindObjectOfType<RealWorldTerrainContainer>();
		if (container == null || container.rightLongitude == container.leftLongitude || container.topLatitude == container.bottomLatitude)
			return false;
		RealWorldTerrainItem[] items = container.GetComponentsInChildren<RealWorldTerrainItem>();
		if (items.Length == 0)
			return false;

		float minX = float.MaxValue, minZ = float.MaxValue, maxX = float.MinValue, maxZ = float.MinValue;
		foreach (RealWorldTerrainItem item in items)
		{
			Vector3 p = item.transform.position;
			if (p.x < minX) minX = p.x;
			if (p.z < minZ) minZ = p.z;
			if (p.x + item.size.x > maxX) maxX = p.x + item.size.x;
			if (p.z + item.size.z > maxZ) maxZ = p.z + item.size.z;
		}

		double fx = (lon - container.leftLongitude) / (container.rightLongitude - container.leftLongitude);
		double fz = (lat - container.bottomLatitude) / (container.topLatitude - container.bottomLatitude);
		if (fx < 0 || fx > 1 || fz < 0 || fz > 1)
			return false;
		point = new Vector3(minX + (float)fx * (maxX - minX), container.transform.position.y, minZ + (float)fz * (maxZ - minZ));
		return true;
	}
}
