using UnityEngine;

/// <summary>
/// This is the same toggle as GearControl, for the DoorOn clip on the h key, with no wheel
/// colliders.
/// </summary>
public class SpaceOpenDoor : MonoBehaviour {
	public static bool changeState;
	
	public static bool doorDown = true;
	bool animating;
	public static float animationTime = 1;
	
	Aircraft aircraft;
	
	public bool invert;
	public float animationSpeed = 1;
	
	// Use this for initialization
	void Start () {
		animationTime = animation["DoorOn"].length/animationSpeed;	
		
		if(invert){
			animation["DoorOn"].normalizedTime = 0f;
			animation["DoorOn"].speed = 100;
			animation.Play("DoorOn");
		}
		
		doorDown = true;
	}
		
	// Update is called once per frame
	void LateUpdate () {
		
		// Requests made during an animation are lost, because changeState is cleared on every
		// frame that doesn't toggle.
		if(Input.GetKeyDown("h") && !animating || changeState && !animating)
		{
			doorDown = !doorDown;
			changeState = false;
			
			if(doorDown){
				animation["DoorOn"].normalizedTime = !invert ? 1f : 0;
				animation["DoorOn"].speed = !invert ? -animationSpeed : animationSpeed;
			}else{
				animation["DoorOn"].normalizedTime = !invert ? 0f : 1;
				animation["DoorOn"].speed = !invert ? animationSpeed : -animationSpeed;
			}
			
			
			audio.volume = 2.0f;
			audio.Play();
			animating = true;
			animation.Play("DoorOn");
			// The lock lasts as long as the clip plays at animationSpeed. For example, a 2 s clip at
			// speed 1 gives a 2 s lock.
			Invoke("Unblock",animation["DoorOn"].length/animationSpeed);
		}else{
			changeState = false;
		}	
	}
	
	public void Unblock(){
		animating = false;
	}
}
