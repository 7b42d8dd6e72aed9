/*
 * Draws a ground shadow for the scene's Aircraft that shifts, grows and fades as altitude rises.
 * Start turns the object off when no Aircraft exists. Otherwise it records the starting scale,
 * color and offset, which LateUpdate uses every frame after movement.
 */
using UnityEngine;

public class ShadowManager : MonoBehaviour {
	
	private Aircraft aircraft;
	private Vector3 firstPosition;
	private Vector3 firstScale;
	private Vector3 scaleRecent;
	private Color color;
	
	// Use this for initialization
	void Start () {
		aircraft = GameObject.FindObjectOfType<Aircraft>();
		if(aircraft == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		firstScale = transform.localScale;
		scaleRecent = new Vector3(0f,0f,0f);
		
		// get other property from "model" parent
		transform.parent = aircraft.gameObject.transform.parent;
		
		color = renderer.material.color;
		firstPosition = transform.localPosition - aircraft.transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		float maxHeight = 100;
		float altitude = aircraft.transform.position.y;
		
		// coordenadas de origem
		float x = altitude;
		float y = 50;
		
		// coordenada temporaria
		float offset = ((x / maxHeight) * y);
		
		transform.eulerAngles = new Vector3(90, aircraft.transform.eulerAngles.y, aircraft.transform.eulerAngles.z);
		
		// At altitude 50, offset is (50/100)*50 = 25, so the shadow sits 25 units off in both x
		// and z at y = 0.
		transform.position = new Vector3( aircraft.transform.position.x + offset + firstPosition.x , 0  , aircraft.transform.position.z  + offset + firstPosition.z);
		
		float sizeMulti = 2f;
		
		float originalSize = firstScale.x * (sizeMulti-1f);
		
		float finalsize = firstScale.x + ((originalSize * altitude) / maxHeight);
		
		scaleRecent.x = finalsize;
		scaleRecent.y = finalsize;
		scaleRecent.z = finalsize;
		
		transform.localScale = scaleRecent;
		
		// Alpha drops from 0.6 at altitude 0 to 0.35 at altitude 100.
		color.a = 0.6f - (altitude / maxHeight)/4f;
		renderer.material.color = color;
	}
}
