using UnityEngine;

/// <summary>
/// Marks the aircraft's centre of gravity. ExplosionManager reads its position.
/// </summary>
[AddComponentMenu("UnityFS/Base/CenterOfGravity")]
public class CenterOfGravity : MonoBehaviour {
}
