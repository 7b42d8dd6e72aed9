/*
 * Grows this object's scale with the first engine's RPM, as a gauge. FixedUpdate finds the
 * Aircraft, then its child Engines, then MaxRPM, one step per tick. Each axis then equals start
 * scale plus axisScale × (RPM / MaxRPM) × maxScale.
 */
using UnityEngine;

public class RPMEngine : MonoBehaviour
{
	private Vector3 startScale;
	
	private Aircraft aviao;
	private Engine[] engines;
	private float maxRPM;
	public float maxScale;
	public Vector3 axisScale;
	
    void Start()
    {
        startScale = transform.localScale;
    }

    void FixedUpdate()
    {
		if(!aviao)
			aviao = FindObjectOfType<Aircraft>();
		else if(engines == null)
			engines = aviao.GetComponentsInChildren<Engine>();
		else {
			maxRPM = engines[0].MaxRPM;
		}
		
		if(aviao != null && engines != null && engines.Length > 0)
		{
			float actualRPM = engines[0].GetRPM();
			// A zero MaxRPM would divide by zero, so it is re-read instead.
			if(maxRPM != 0) {
				transform.localScale = new Vector3(startScale.x + (axisScale.x*((actualRPM/maxRPM)*maxScale)), startScale.y + (axisScale.y*((actualRPM/maxRPM)*maxScale)), startScale.z + (axisScale.z*((actualRPM/maxRPM)*maxScale)));
			}
			else {
				maxRPM = engines[0].MaxRPM;	
			}
		}
    }
}
