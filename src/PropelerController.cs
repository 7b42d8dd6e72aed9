using UnityEngine;

/// <summary>
/// Fades between a slow and a fast propeller material as engine speed rises.
/// </summary>
public class PropelerController : MonoBehaviour {
	
	public Material propeler;
	public Material propelerFast;

	float currentRMP = 10.0f;
	float maxRMP;
	
	float currentSpeed;
	
	Engine lstEngines;
	
	bool locked;
	
	void Start () {
		
		// Takes the first Engine found in the scene. The range used is MaxRPM minus IdleRPM.
		if(lstEngines == null) {
			lstEngines = FindObjectOfType(typeof(Engine)) as Engine;
			if(lstEngines != null){
				maxRMP = lstEngines.MaxRPM-lstEngines.IdleRPM;
			}
		}
	}
	
	/// <summary>
	/// Used by replay. Sets locked, so Update stops following the live engine from then on.
	/// </summary>
	public void updateSpeed (float currentSpeed, float maxSpeed) {
		locked = true;
		this.currentSpeed = currentSpeed;
		
		// maxSpeed replaces the RPM range. Replay passes 5 here.
		maxRMP = maxSpeed;
		// At or above the maximum the materials keep their last alpha.
		if (currentSpeed < maxRMP) {

			Color c = propelerFast.color;
			
			float a = currentSpeed/maxRMP;
			
			// Fast blade alpha is capped at 0.7 and slow blade alpha is 0.9 minus the ratio. For
			// example, a ratio of 0.5 gives 0.5 and 0.4.
			c.a = a>0.7f ? 0.7f : a;
			
			// These are shared materials, so every renderer using them fades together.
			propelerFast.color = c;
			
			c = propeler.color;
			c.a = .9f-a;
			propeler.color = c;

		}
	}
	
	void Update () {
		
		if(!locked) {
			if(lstEngines != null){
				currentRMP = lstEngines.GetRPM()-lstEngines.IdleRPM;
				
				if (currentRMP < maxRMP) {
					Color c = propelerFast.color;
					
					float a = currentRMP/maxRMP;
					
					c.a = a>0.7f ? 0.7f : a;
					
					propelerFast.color = c;
					
					c = propeler.color;
					c.a = .9f-a;
					propeler.color = c;
					
				}
			} else {
				// Keeps looking for an Engine every frame until one exists.
				lstEngines = FindObjectOfType(typeof(Engine)) as Engine;
				if(lstEngines != null){
					maxRMP = lstEngines.MaxRPM-lstEngines.IdleRPM;
				}
			}
		}
	}
}
