/*
 * Flies a plane through four waypoints. Animate snaps it to ponto0 and eases position and rotation
 * to ponto1 over 20 s, final then takes it to ponto2 over 10 s, and final2 to ponto3 over 20 s.
 * Each stage is started by Invoke once the previous stage's time has elapsed. StopAllAnimations
 * cancels running tweens and pending stages, so calling Animate again restarts from the beginning.
 */
using UnityEngine;


public class PlaneTween : MonoBehaviour {
	
	public Transform ponto0;
	public Transform ponto1;
	public Transform ponto2;
	public Transform ponto3;
	
	public GameObject airplane;
	public GameObject model;
		
	public void StopAllAnimations(){
		StopAllCoroutines ();
		CancelInvoke("final");
		CancelInvoke("final2");
	}
	public void Animate(){
		StopAllAnimations ();
		RemoveUnusedScripts ();

		model = airplane;
		
		model.transform.position = ponto0.position;
		model.transform.rotation = ponto0.rotation;
		model.transform.localScale = ponto0.localScale;

		
		StartCoroutine(Auto.MoveTo(model.transform, ponto1.position, 20f, EaseType.SineOut));
		StartCoroutine(Auto.RotateTo(model.transform, ponto1.rotation, 20f, EaseType.SineOut));
		Invoke ("final", 20f);
	}
	
	void final(){
		
		StartCoroutine(Auto.MoveTo(model.transform, ponto2.position, 10f, EaseType.SineInOut));
		StartCoroutine(Auto.RotateTo(model.transform, ponto2.rotation, 10f, EaseType.SineInOut));
		Invoke ("final2", 10f);
	}
	
	void final2(){
		StartCoroutine(Auto.MoveTo(model.transform, ponto3.position, 20f, EaseType.SineInOut));
		StartCoroutine(Auto.RotateTo(model.transform, ponto3.rotation, 20f, EaseType.SineInOut));

	}

	/// <summary>
	/// The Shadow child and its ShadowManager must exist, while the gear and smoke components are
	/// optional.
	/// </summary>
	void RemoveUnusedScripts(){
		airplane.transform.FindChild ("Shadow").GetComponent<ShadowManager> ().enabled = false;

		if (airplane.GetComponentInChildren<GearControl> () != null) {
			airplane.GetComponentInChildren<GearControl> ().enabled = false;
		}

		if (airplane.GetComponentInChildren<SmokeManager> () != null) {
			airplane.GetComponentInChildren<SmokeManager> ().enabled = false;
		}
	}
}
