/*
 * One terrain tile at grid cell x, y of its container. Its Terrain component is looked up once and
 * then cached.
 */
using UnityEngine;

[System.Serializable]
public class RealWorldTerrainItem : RealWorldTerrainMonoBase
{
    public RealWorldTerrainContainer container;

    public Vector3 size;
    public int x;
    public int y;

    Terrain _terrain = null;
    public Terrain terrain
    {
        get { return _terrain ?? (_terrain = GetComponent<Terrain>()); }
    }

    public TerrainData terrainData
    {
        get { return terrain.terrainData; }
    }
}
