using UnityEngine;

/// <summary>
/// Holds the camera of the game view. WBInstantiate widens its far clip plane as the terrain loads.
/// </summary>
public class TGGameCamera : MonoBehaviour {

	public Camera gameCamera;
}
