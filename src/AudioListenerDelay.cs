/*
 * Unpauses all audio three seconds after this component starts.
 */
using UnityEngine;

public class AudioListenerDelay : MonoBehaviour {
	
	void Start () {
		Invoke("EnableAudio", 3f);
	}
	
	void EnableAudio () {
		AudioListener.pause = false;
	}
}
