/*
 * Holds the terrain tiles under this object as a grid indexed by each child RealWorldTerrainItem's
 * x and y.
 */
using UnityEngine;

[System.Serializable]
public class RealWorldTerrainContainer : RealWorldTerrainMonoBase
{
    public string folder;

    public RealWorldTerrainVector2i terrainCount;

    RealWorldTerrainItem[,] _terrains;
    public RealWorldTerrainItem[,] terrains
    {
        get
        {
            // Built on first access only; cells with no child stay null, and an index beyond
            // terrainCount throws.
            if (_terrains == null)
            {
                _terrains = new RealWorldTerrainItem[terrainCount.x, terrainCount.y];
                var childs = GetComponentsInChildren<RealWorldTerrainItem>();
                foreach (var item in childs)
                    _terrains[item.x, item.y] = item;
            }
            return _terrains;
        }
        set { _terrains = value; }
    }
}
