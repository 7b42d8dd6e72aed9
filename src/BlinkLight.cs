/*
 * Flashes the attached Light on for 0.1 s after wait seconds, then again every time seconds, as
 * blink and desligar keep scheduling each other.
 */
using UnityEngine;

public class BlinkLight : MonoBehaviour {
	private Light light;

	bool semaforo;

	public float wait = 2;
	public float time = 2;

	// Use this for initialization
	void Start () {
		light = (Light)gameObject.GetComponent("Light");
		
		if(light == null)
			return;

		Invoke("blink", wait);
	}

	void blink(){
		light.enabled = true;

		Invoke("desligar", 0.1f);
	}

	void desligar(){
		light.enabled = false;

		Invoke("blink", time);
	}
}
