/*
 * Keeps a target marker readable from afar. About every half second, it puts the distance to the
 * named camera object under the label and turns to face that camera. Beyond 100 m, it also scales
 * the marker with distance, clamped to 10–200.
 */
using UnityEngine;

public class TargetSizeControll : MonoBehaviour {

	GameObject referencePoint;
	float ctrl;
	string lblString;
	TextMesh lbl;
	
	float minDistance = 100.0f;
	
	void Start () {
		lbl = transform.parent.GetComponentInChildren<TextMesh>();
		Vector3 labelPosition = lbl.transform.localPosition;
		labelPosition.y-=5;
		lbl.transform.localPosition = labelPosition;
		lblString = lbl.text;
	}
	
	void LateUpdate () {
		
		if (ctrl >= .5f) {
			ctrl = 0;
			if(referencePoint != null) {
				float distance = Vector3.Distance(transform.position, referencePoint.transform.position);

				lbl.text = lblString+"\n"+distance.ToString("N0")+"m";
				if (distance>minDistance) {
					// E.g. 1000 m gives 2.5, raised to 10; 50000 m gives 125; 100000 m gives 250,
					// capped at 200.
					transform.localScale = new Vector3(0.25f,0.25f, 0.25f) * (distance/minDistance);
					
					Vector3 size = transform.localScale;
					if (size.x < 10) {
						transform.localScale = new Vector3(10, 10, 10);
					}
					else if (transform.localScale.x > 200) {
						transform.localScale = new Vector3(200,200,200);
					}
				} 
				
				
				transform.LookAt(referencePoint.transform);
			} else {
				referencePoint = GameObject.Find("0 - Camera TransparentFX");	
			}
		} else {
			ctrl+=Time.deltaTime;
		}
		
		
	}
}
