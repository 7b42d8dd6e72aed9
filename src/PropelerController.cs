/*
 * Cross-fades a slow and a fast propeller material by speed: the fast one's alpha follows the
 * speed ratio up to 0.7, and the slow one's is 0.9 minus the ratio. Until updateSpeed is called,
 * Update takes the ratio from the scene Engine's RPM above idle. After that call, only updateSpeed
 * drives the fade.
 */
using UnityEngine;

public class PropelerController : MonoBehaviour {
	
	public Material propeler;
	public Material propelerFast;

	float currentRPM = 10.0f;
	float maxRPM;
	
	float currentSpeed;
	
	Engine engine;
	
	bool locked;
	
	void Start () {
		
		if(engine == null) {
			engine = FindObjectOfType(typeof(Engine)) as Engine;
			if(engine != null){
				maxRPM = engine.MaxRPM-engine.IdleRPM;
			}
		}
	}
	
	public void updateSpeed (float currentSpeed, float maxSpeed) {
		locked = true;
		this.currentSpeed = currentSpeed;
		
		maxRPM = maxSpeed;
		if (currentSpeed < maxRPM) {

			Color c = propelerFast.color;
			
			float ratio = currentSpeed/maxRPM;
			
			// E.g. ratio 0.5 gives fast 0.5 and slow 0.4; ratio 0.8 gives fast 0.7 and slow 0.1.
			c.a = ratio>0.7f ? 0.7f : ratio;
			
			propelerFast.color = c;
			
			c = propeler.color;
			c.a = .9f-ratio;
			propeler.color = c;

		}
	}
	
	void Update () {
		
		if(!locked) {
			if(engine != null){
				currentRPM = engine.GetRPM()-engine.IdleRPM;
				
				if (currentRPM < maxRPM) {
					Color c = propelerFast.color;
					
					float ratio = currentRPM/maxRPM;
					
					c.a = ratio>0.7f ? 0.7f : ratio;
					
					propelerFast.color = c;
					
					c = propeler.color;
					c.a = .9f-ratio;
					propeler.color = c;
					
				}
			} else {
				engine = FindObjectOfType(typeof(Engine)) as Engine;
				if(engine != null){
					maxRPM = engine.MaxRPM-engine.IdleRPM;
				}
			}
		}
	}
}
