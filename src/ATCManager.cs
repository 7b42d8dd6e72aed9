/*
 * Repeatedly plays a random clip from lstClip, first after two seconds, then again at jittered
 * intervals.
 */
using UnityEngine;

public class ATCManager : MonoBehaviour {

	public AudioClip[] lstClip;
	public float invokeTime = 10f;
	public float random = 5f;
	// Use this for initialization
	void Start () {
		Invoke("playAudio", 2);
	}
	
	void playAudio () {
		if(lstClip == null || lstClip.Length<= 0)
			return;
		int ind = Random.Range(0 ,lstClip.Length);
		audio.clip = lstClip[ind];
		audio.Play();
		// With the defaults 10 and 5, the delay lands between 5 and 15 seconds, and it is never
		// below 1.
		float timeToplay = invokeTime + (Random.Range(0f, random*2f)-random);
		timeToplay = timeToplay >1f?timeToplay:1f;
		Invoke("playAudio", timeToplay);
	}
}
