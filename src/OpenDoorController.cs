/*
 * Drives the door lever for aircraft whose name contains "86", deactivating this object for any
 * other aircraft it finds. A click or the H key sets SpaceOpenDoor.changeState and records the
 * direction from doorDown. It then schedules move at a hundredth of the door animation time, so
 * after maxRepeating calls the lever may be clicked again.
 */
using UnityEngine;

public class OpenDoorController : MonoBehaviour {

	private int maxRepeating = 100;

	private bool movingLever;
	private bool valueIncrease;

	private int ctdRepeating;

	private Aircraft aircraft;

	void Start () 
	{

	}
	
	void Update () {
		if (Input.GetKeyDown("h")) 
		{
			clicked();
		}

		if (aircraft == null) {
			
			aircraft = FindObjectOfType<Aircraft>();
			
			if(aircraft != null)
			{
				if(aircraft.name.IndexOf("86") >= 0)
					gameObject.SetActive(true);
				else
					gameObject.SetActive(false);
			}
		}

	}

	void move()
	{
		ctdRepeating++;
		if(ctdRepeating >= maxRepeating)
		{
			ctdRepeating = 0;
			movingLever = false;
			CancelInvoke("move");
		}
	}

	public void clicked() {

	
		if (!movingLever) 
		{
			
			SpaceOpenDoor.changeState = true;

			valueIncrease = !SpaceOpenDoor.doorDown;


			movingLever = true;
			
			float timeLever = Mathf.Abs(SpaceOpenDoor.animationTime);
			// With an animation time of 2 seconds, move runs every 0.02 s and releases the lever
			// after 100 calls, about 2 seconds later.
			InvokeRepeating("move", timeLever / maxRepeating, timeLever / maxRepeating);

		}
		JoystickController.hitCount = 2;
	}

	void moverLever(){
		movingLever = false;
	}
}
