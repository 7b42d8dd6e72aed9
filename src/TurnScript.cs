/*
 * Shows the bank of the scene's Aircraft on an instrument. Each physics step reads its roll,
 * clamps it to ±45 degrees, turns the aircraft GameObject about y by half the roll from its start
 * angle, and slides the pointer sideways in proportion.
 */
using UnityEngine;

public class TurnScript : MonoBehaviour 
{
	private Aircraft aviao;
	public GameObject aircraft;
	public GameObject pointer;
	private Vector3 startRotation;
	private Vector3 newRotation;
	private Vector3 startPosition;
	private Vector3 newPosition;
	public float maxMovementPointer;
	void Start () 
	{
		startRotation = aircraft.transform.localEulerAngles;
		newRotation = startRotation;

		startPosition = pointer.transform.localPosition;
		newPosition = startPosition;
	}
	
	void FixedUpdate () 
	{

		if (aviao) 
		{

			float roll = aviao.transform.localEulerAngles.z;

			// Euler angles come in 0 to 360, so 350 becomes -10; a roll of -10 turns the model 5
			// degrees toward higher y and moves the pointer by -10/45 of maxMovementPointer.
			roll = (roll>180)?roll-360:roll;
			roll = (roll>45)? 45: (roll<-45)? -45: roll; //limitando

			newRotation.x = startRotation.x;
			newRotation.y = (startRotation.y-roll/2);
			newRotation.z = startRotation.z;

			aircraft.transform.localEulerAngles = newRotation;  

			float moveOffset = (roll/45f) * maxMovementPointer;

			newPosition.x = startPosition.x + moveOffset;
			newPosition.y = startPosition.y;
			newPosition.z = startPosition.z;

			pointer.transform.localPosition = newPosition;
		} 
		else 
		{
			aviao = FindObjectOfType<Aircraft>();
		}
	}
} 
