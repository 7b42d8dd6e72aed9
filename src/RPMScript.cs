/*
 * Rotates this object about its local y axis in proportion to the first engine's RPM. FixedUpdate
 * finds the aircraft, then its engines, then reads the max RPM, one step per call.
 */
using UnityEngine;

public class RPMScript : MonoBehaviour
{
	private Vector3 startRotation;
	private Vector3 newRotation;
	
	private Aircraft aviao;
	private Engine[] engines;
	private float maxRPM;
	
    void Start()
    {
        startRotation = transform.localEulerAngles;
		newRotation = startRotation;
    }

    void FixedUpdate()
    {
		if(!aviao)
			aviao = FindObjectOfType<Aircraft>();
		else if(engines == null)
			engines = aviao.GetComponentsInChildren<Engine>();
		else {
			if(engines[0]!=null)
				maxRPM = engines[0].MaxRPM;
		}
		
		if(aviao != null && engines != null && engines.Length > 0)
		{
			// 360 degrees spans full RPM; the divide by 1.8 leaves 200 degrees of needle travel.
			float anguloParaAdicionar = (360/maxRPM)*engines[0].GetRPM();
			newRotation.x = startRotation.x;
			// At half of max RPM the angle is 180, so the rotation sits 100 degrees past its
			// start.
			newRotation.y = startRotation.y + (anguloParaAdicionar/1.8f);
			newRotation.z = startRotation.z;
			transform.localEulerAngles = newRotation;
		}
    }
}
