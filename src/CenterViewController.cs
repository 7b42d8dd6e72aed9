/*
 * Recenters the view for each camera type whose static active flag is set, looking up that
 * camera's instance in the scene and calling its centerView.
 */
using UnityEngine;

public class CenterViewController : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	}
	
	public void clicked()
	{
		if (CockpitCam.cockpitCamIsActive) {
			CockpitCam _cockpitCam = FindObjectOfType<CockpitCam>();
			_cockpitCam.centerView();
		}
		
		if (EvneroCam.clearCamIsActive) {
			EvneroCam _clearCam = FindObjectOfType<EvneroCam>();
			_clearCam.centerView();
		}
		
		if (OrbitCam.orbitCamIsActive) {
			OrbitCam _orbitCam = FindObjectOfType<OrbitCam>();
			_orbitCam.centerView();
		}
	}
}
