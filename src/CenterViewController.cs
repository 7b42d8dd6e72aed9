using UnityEngine;

public class CenterViewController : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Each active camera flag is checked on its own, so several cameras may be re-centred by one
	/// click.
	/// </summary>
	public void clicked()
	{
		if (CockpitCam.cockpitCamIsActive) {
			CockpitCam _cockpitCam = FindObjectOfType<CockpitCam>();
			_cockpitCam.centerView();
		}
		
		if (EvneroCam.clearCamIsActive) {
			EvneroCam _clearCamIsActive = FindObjectOfType<EvneroCam>();
			_clearCamIsActive.centerView();
		}
		
		if (OrbitCam.orbitCamIsActive) {
			OrbitCam _orbitCamIsActive = FindObjectOfType<OrbitCam>();
			_orbitCamIsActive.centerView();
		}
	}
}
