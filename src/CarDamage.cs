using UnityEngine;

/// <summary>
/// Dents the aircraft's meshes where a crash touched them. ExplosionManager calls colidir.
/// </summary>
public class CarDamage : MonoBehaviour {

	// Vertices closer than this to a contact point are pushed in, at most by maxDeform.
	public float deformRadius = 1.0f;
	public float maxDeform = 0.5f;

	MeshFilter[] meshes;

	/// <summary>
	/// Each vertex near a contact moves toward its mesh's centre, the more the nearer it is. For
	/// example, a vertex at half the radius moves by half of maxDeform.
	/// </summary>
	public void colidir(Collision collision){
		if(meshes == null)
			meshes = GetComponentsInChildren<MeshFilter>();

		foreach(MeshFilter filter in meshes)
		{
			Vector3[] vertices = filter.mesh.vertices;
			foreach(ContactPoint contact in collision.contacts)
			{
				for(int i = 0; i < vertices.Length; i++)
				{
					float distance = Vector3.Distance(filter.transform.TransformPoint(vertices[i]), contact.point);
					if(distance < deformRadius)
					{
						vertices[i] -= vertices[i].normalized*(maxDeform*(1 - distance/deformRadius));
					}
				}
			}
			filter.mesh.vertices = vertices;
		}
	}
}
