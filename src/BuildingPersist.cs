using UnityEngine;

/// <summary>
/// One building of a tile: its extents. MeshCreator sorts and filters the buildings by them.
/// </summary>
[System.Serializable]
public class BuildingPersist
{
	public float scaleX, scaleY, scaleZ;
}
