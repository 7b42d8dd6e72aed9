// Stand-in for the CombineChildren mesh-merging script (headless): merging meshes is the renderer's
// work, so the component only holds its setting.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
	public bool destroyAfterOptimized;
}
