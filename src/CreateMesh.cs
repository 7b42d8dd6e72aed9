using UnityEngine;

/// <summary>
/// Builds the building meshes. MeshCreator hands over the materials, in the order that keeps the
/// batching of a static mesh.
/// </summary>
public class CreateMesh
{
	public static Material[] listOfMaterials;
}
