/*
 * Runs a speed-brake cycle on the aircraft as a frame-counted state machine. State 0 is idle. A
 * request from the t key or from the static breakAircraft flag plays ReverseOn, adds drag and
 * enters state 1. State 1 tilts the panel groups for steps frames. State 2 holds for 300 frames.
 * State 3 plays ReverseOff, turns the panels back the same number of frames, then removes the drag
 * and returns to state 0.
 */
using UnityEngine;

public class BreakAircraft : MonoBehaviour {
	/// <summary>
	/// Other scripts can set this to request one brake cycle. It is cleared on the frame it is read
	/// and only starts a cycle when state is 0.
	/// </summary>
	public static bool breakAircraft;
	/// <summary>
	/// Cleared here whenever the aircraft is above height 3. Collision handling elsewhere sets it
	/// together with breakAircraft, so it allows only one request per time on the ground.
	/// </summary>
	public static bool breakAircraftLocked;

	int ctd;

	public GameObject[] breakesSmall;
	public GameObject[] breakesFull;
	public GameObject[] breakesFullReverse;

	float speed;
	Vector3 newrot;
	int ctdFoi;

	int state;

	int steps;

	Aircraft aircraft;

	// Use this for initialization
	void Start () {
		speed = 0.4f;
		newrot = Vector3.zero;
		steps = 100;
	}
	
	// Update is called once per frame
	void Update () {
		if(aircraft == null){
			aircraft = FindObjectOfType<Aircraft>();
		}else{

			if(aircraft.transform.position.y > 3)
			{
				breakAircraftLocked = false;
			}
			
			if(Input.GetKey("t")){
				breakAircraft = true;
			}

			//DO BREAK
			if(breakAircraft){
				if(state == 0){
					state = 1;
					animation["ReverseOn"].speed = 1;
					animation.Play("ReverseOn");
					
					// The matching subtraction of 0.2 happens when state 3 finishes.
					aircraft.rigidbody.drag = aircraft.rigidbody.drag + 0.2f;
				}

				breakAircraft = false;
			}

			//BREAK PROGRESSING
			if(state == 1){
				foreach(GameObject panel in breakesSmall){
					newrot = panel.transform.eulerAngles;
					// Small panels turn at a third of the full rate. With speed 0.4 and 100 steps,
					// the full panels move 40 degrees and the small ones about 13.3 degrees.
					newrot.x -= speed/3;
					panel.transform.eulerAngles = newrot;
				}

				foreach(GameObject panel in breakesFull){
					newrot = panel.transform.eulerAngles;
					newrot.x -= speed;
					panel.transform.eulerAngles = newrot;
				}

				foreach(GameObject panel in breakesFullReverse){
					newrot = panel.transform.eulerAngles;
					newrot.x += speed;
					panel.transform.eulerAngles = newrot;
				}

				ctdFoi++;

				//END STEP 1
				if(ctdFoi == steps){
					state = 2;
				}
			}else if(state == 2){
				ctd++;
				//STEP 2
				if( ctd == 300){
					ctd = 0;
					state = 3;
					
					animation["ReverseOff"].speed = 1;
					animation.Play("ReverseOff");
				}
			}else if(state == 3){
				
				foreach(GameObject panel in breakesSmall){
					newrot = panel.transform.eulerAngles;
					newrot.x += speed/3;
					panel.transform.eulerAngles = newrot;
				}

				foreach(GameObject panel in breakesFull){
					newrot = panel.transform.eulerAngles;
					newrot.x += speed;
					panel.transform.eulerAngles = newrot;
				}
				
				foreach(GameObject panel in breakesFullReverse){
					newrot = panel.transform.eulerAngles;
					newrot.x -= speed;
					panel.transform.eulerAngles = newrot;
				}
				
				// Counting ctdFoi back down turns each panel back by the same total angle it
				// opened.
				ctdFoi--;
				
				//STEP 3 END OF PROGRESSING
				if(ctdFoi <= 0){
					state = 0;
					aircraft.rigidbody.drag = aircraft.rigidbody.drag - 0.2f;
				}
			}	
		}


	}
}
