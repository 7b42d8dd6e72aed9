using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs a runway's sequenced strobes. RunwayLights hands over the world positions of the strobes
/// before the threshold and beyond the far end, nearest to the runway first, and the two lead
/// strobes. Each lead strobe then runs from the outermost position in toward the runway, one
/// position every stepTime, and starts again.
/// </summary>
public class RunwayManager : MonoBehaviour {

	public GameObject blinkLight;
	public GameObject blinkTakeOffLight;
	public float stepTime = 0.05f;

	List<Vector3> listBlinkLight;
	List<Vector3> listBlinkLightTakeoff;
	int step;

	public void Init(){
		listBlinkLight = new List<Vector3>();
		listBlinkLightTakeoff = new List<Vector3>();
		step = 0;
	}

	public void addBlinkLight(Vector3 position){
		listBlinkLight.Add(position);
	}

	public void addBlinkLightTakeoff(Vector3 position){
		listBlinkLightTakeoff.Add(position);
	}

	/// <summary>
	/// Called once the runway's lights were merged into one mesh; the lead strobes were kept out of
	/// it, so they alone move from here on.
	/// </summary>
	public void startSearchForMeshes(){
		InvokeRepeating("runStrobes", stepTime, stepTime);
	}

	void runStrobes(){
		moveStrobe(blinkLight, listBlinkLight);
		moveStrobe(blinkTakeOffLight, listBlinkLightTakeoff);
		step++;
	}

	void moveStrobe(GameObject strobe, List<Vector3> positions){
		if(strobe == null || positions.Count == 0)
			return;
		// For example, with 20 positions step 0 puts it on the outermost (19) and step 19 on the
		// nearest (0).
		strobe.transform.position = positions[positions.Count - 1 - step % positions.Count];
	}
}
