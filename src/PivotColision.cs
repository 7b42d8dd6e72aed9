using UnityEngine;

/// <summary>
/// Marks one trigger tile of the building grid that MeshCreator lays out.
/// </summary>
public class PivotColision : MonoBehaviour {
}
