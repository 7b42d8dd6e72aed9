/*
 * Flashes this object's renderer for 0.1 s after wait seconds, then every time seconds, as blink
 * and desligar schedule each other.
 */
using UnityEngine;

public class BlinkQuad : MonoBehaviour {

	bool semaforo;
	
	public float wait = 2;
	public float time = 2;
	
	// Use this for initialization
	void Start () {
		
		Invoke("blink", wait);
	}
	
	void blink(){
		gameObject.renderer.enabled = true;
		
		Invoke("desligar", 0.1f);
	}
	
	void desligar(){
		gameObject.renderer.enabled = false;
		
		Invoke("blink", time);
	}
}
