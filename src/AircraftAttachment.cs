using UnityEngine;

[AddComponentMenu("UnityFS/Base/AircraftAttachment")]
public class AircraftAttachment : MonoBehaviour {
	
	// Indicates whether the player is controlling this aircraft.
	protected bool Controllable;
	
	/// <summary>
	/// Only stores the flag; this class never reads it.
	/// </summary>
	public void SetControllable(bool enable){
		Controllable=enable;
	}
}
