/*
 * Decides, when the aircraft touches something, whether the contact is a crash or a landing. Start
 * polls every 0.2 s for the Aircraft on this object and for its first climb above height 3, and
 * collisions are ignored until that climb. A collision is stored and evaluated 0.1 s later by
 * executarColisao, while lockColisao stops further scheduling until the evaluation ends. High
 * airspeed, steep bank or no grounded wheel means a crash: engines go off, flames and explosions
 * spawn and the game ends after 10 s. Otherwise a downward line test reports the ground object to
 * MissionCreator and the brake cycle in BreakAircraft is requested.
 */
using UnityEngine;

public class ExplosionManager : MonoBehaviour {

	public GameObject explosion;
	Aircraft aircraft;
	Engine[] engines;
	public GameObject flame;
	int indFlame, indExplosion;
	bool fireOnPlane;
	bool crashStarted;
	bool canExplode;
	bool lockColisao;
	public Collision collisao;
	bool endGame;
	/// <summary>
	/// Stays at 9999 until getAircraft computes it, so the speed test almost never fires before
	/// then.
	/// </summary>
	float maxLandingSpeedKNOTs = 9999;
	public float maxRotationForLanding = 12;
	float multiplierMaxLandingSpeed = 1.5f;

	/// <summary>
	/// Positions of spawned flames (at most 20) and explosions (at most 50). They are used to keep
	/// new effects apart.
	/// </summary>
	Vector3[] poolFlame = new Vector3[20];
	Vector3[] poolExplosion = new Vector3[50];

	bool canCreateExplosion = true;
	float maxDistance = 2.0f;

	/// <summary>
	/// Layer mask for the downward Linecast in the landing branch.
	/// </summary>
	int maskLayerValue = 18432;

	// Use this for initialization
	void Start () {
		canExplode = false;
		InvokeRepeating("getAircraft",0.2f,0.2f);
		InvokeRepeating("checkIfCanExplode",0.2f,0.2f);
		fireOnPlane = true;
	}

	void checkIfCanExplode(){
		if(aircraft != null)
		{
			if(aircraft.transform.position.y > 3){
				canExplode = true;
				// Once enabled, crash detection stays enabled.
				CancelInvoke("checkIfCanExplode");
			}
		}
	}

	void getAircraft(){
		if(aircraft == null){
			try{
				aircraft = gameObject.GetComponent<Aircraft>();

				try{
					engines = FindObjectsOfType(typeof(Engine)) as Engine[];

					float minForce = 0;

					foreach(Engine engine in engines)
					{
						// Example: two engines of 5000 give a sum of 10000, times 2 is 20000. With
						// mass 1000 that is divided by 100, giving 200, and times 1.5 gives a
						// 300-knot limit. With no Engine the limit becomes 0, so any non-negative
						// airspeed counts as too fast. A thrown exception leaves the limit at
						// 9999.
						minForce += engine.ForceAtMaxRPM;
					}

					minForce *= 2.0f;
					minForce /= (gameObject.rigidbody.mass/10.0f);

					maxLandingSpeedKNOTs = minForce * multiplierMaxLandingSpeed;
				}catch
				{
				}
			}catch{
			}
		}else{
			CancelInvoke("getAircraft");
		}
	}

	/// <summary>
	/// This returns false when pos lies within maxDistance of any of the first count stored positions.
	/// </summary>
	bool checkValidPosition(Vector3 pos, Vector3 [] pool, int count){
		for(int i = 0; i < count; i++)
		{
			if(Vector3.Distance(pos,pool[i]) <= maxDistance)
				return false;
		}

		return true;
	}

	void createFire(GameObject particula, Vector3 pos, bool setarOParent){
		bool stillCreate = false;

		if(particula == flame){
			// Once all 20 slots are used, no more flames are created.
			if(checkValidPosition(pos,poolFlame,indFlame) && indFlame < poolFlame.Length)
			{
				stillCreate = true;
				poolFlame[indFlame] = pos;
				indFlame++;
			}

		}else if(particula == explosion && canCreateExplosion){

			if(checkValidPosition(pos,poolExplosion,indExplosion) && indExplosion < poolExplosion.Length)
			{
				// Explosions are throttled to one per 0.25 s. Within one contact loop, only the
				// first accepted contact gets an explosion.
				canCreateExplosion = false;
				stillCreate = true;
				poolExplosion[indExplosion] = pos;
				indExplosion++;
				Invoke("unblockExplosion",0.25f);
			}
		}

		if(stillCreate){
			GameObject obj = Instantiate(particula,pos,Quaternion.identity) as GameObject;
			
			// Parented flames follow the aircraft, and the others stay in place in the world.
			if(setarOParent)
				obj.transform.parent = gameObject.transform;
		}

	}

	void unblockExplosion(){
		canCreateExplosion = true;
	}

	void OnCollisionExit(Collision collisionInfo){
		// While a crash is in progress, each frame of continued contact runs the collision
		// handling again. Leaving contact stops this.
		crashStarted = false;
	}

	void OnCollisionStay(Collision collisionInfo){
		if(crashStarted)
			OnCollisionEnter(collisionInfo);
	}

	void OnCollisionEnter(Collision collision){

		if(!canExplode)
			return;

		// A later collision overwrites this one, so only the last collision before the 0.1 s delay
		// ends is evaluated.
		collisao = collision;

		if(!lockColisao){
			Invoke("executarColisao",0.1f);
			lockColisao = true;
		}
	}

	void executarColisao(){

		Collision collision = collisao;

		if(aircraft){	

			bool wheelsInGround = false;
			WheelCollider[] wheels = FindObjectsOfType(typeof(WheelCollider)) as WheelCollider[];
			
			foreach( WheelCollider wheel in wheels)
			{
				// Any grounded WheelCollider in the scene counts, not only this aircraft's.
				wheelsInGround = wheel.isGrounded == false ? wheelsInGround : true;
			}

			float currentRotation = gameObject.transform.localEulerAngles.z;
			// Folds the roll angle to 0..180. For example, 350 becomes 10, which is under the
			// default limit of 12.
			currentRotation = currentRotation > 180 ? 360 - currentRotation : currentRotation;

			bool breakInHighVelocity = aircraft.GetAirspeedKnots() >= maxLandingSpeedKNOTs;
			bool breakInSteepBank 		= currentRotation >= maxRotationForLanding;
			bool breakWithoutWheels		= !wheelsInGround;

			bool shouldBreakTheAircraft = breakInHighVelocity || breakInSteepBank || breakWithoutWheels;
			
			if(shouldBreakTheAircraft)
			{
				//EXECUTA CRASH
				crashStarted = true;
				gameObject.rigidbody.drag = 0.5f;
				

				//DESLIGA MOTORES.
				int engineOnFire = Random.Range(1,engines.Length);
				int k = 0;
				// engineOnFire comes from Random.Range with an exclusive maximum. With 4 engines
				// it is 1 to 3, and the engines first in array order get the flames.
				foreach(Engine engine in engines)
				{
					engine.CurrentEngineState = Engine.EngineState.Off;
					
					if(k < engineOnFire && fireOnPlane){
						
						createFire(flame,engine.transform.position,true);
					}
					k++;
				}

				if(fireOnPlane){
					CenterOfGravity cg = gameObject.GetComponentInChildren<CenterOfGravity>();
					createFire(flame,cg.transform.position,true);
				}
				
				// Engine and centre-of-gravity flames are spawned only on the first crash
				// evaluation.
				fireOnPlane = false;

				//CRIA FOGO E FUMAÇA DO AVIAO.
				for (int i = 0; i < collision.contacts.Length; i++) {
					createFire(explosion,collision.contacts[i].point,false);

					// The second flame is offset by maxDistance on x and z, about 2.83 away, so it
					// passes the 2.0 spacing check against the contact flame.
					Vector3 pointRight = new Vector3(collision.contacts[i].point.x + maxDistance,collision.contacts[i].point.y,collision.contacts[i].point.z + maxDistance);

					createFire(flame, collision.contacts[i].point,true);
					createFire(flame, pointRight,false);
				}

				//PLAY BURACO COM ACIDENTE
				CarDamage damage = FindObjectOfType<CarDamage>();
				if(damage != null){
					damage.colidir(collision);
				}

				if(!endGame){
					endGame = true;
					// endGame makes the return to the menu scheduled only once.
					Invoke("EndGameToMenu", 10);
				}

			}else{

				//BREAK PARA INICIOS DE FASE.

				CenterOfGravity cg = aircraft.GetComponentInChildren<CenterOfGravity>();

				Vector3 pos = cg.transform.position;
				// The line runs from the centre of gravity straight down to world height -100.
				pos.y = -100;
				MissionCreator missionCreator = FindObjectOfType<MissionCreator>();

				if(missionCreator == null) {
					// The lock is released before returning, or every later collision would be
					// ignored.
					lockColisao = false;
					return;
				}

				RaycastHit hit;
				if( Physics.Linecast(cg.transform.position, pos, out hit, maskLayerValue)){
					// Walks from the hit object up through its parents until MissionCreator
					// accepts one of the names.
					for (Transform trans = hit.transform; trans != null; trans = trans.parent) {
						if(missionCreator.checkMissionCompleted(trans.name)){
							break;
						}
					}
				}

				if(!BreakAircraft.breakAircraftLocked){
					BreakAircraft.breakAircraft = true;
					BreakAircraft.breakAircraftLocked = true;
				}
			}
		}

		// Releasing the lock lets the next collision schedule a new evaluation.
		lockColisao = false;
	}
	
	void EndGameToMenu(){
		if(!MissionTutorial.isOnTutorial){
			// Outside the tutorial the replay screen is shown. In the tutorial the flag is
			// cleared, the target scene name is stored for the Loading scene and Loading is
			// loaded.
			ReplayManager.sharedInstance().showReplayScreen(true);
		}
		else{
			
			MissionTutorial.isOnTutorial = false;
			PlayerPrefs.SetString("TO_LOAD", "MainMenu");
			PlayerPrefs.Save();
			
			
			Application.LoadLevel("Loading");
		}
		// Counts one more ended game under the promo key.
		PlayerPrefs.SetInt(InAppManager.SHOW_PROMO_CTRL,PlayerPrefs.GetInt(InAppManager.SHOW_PROMO_CTRL)+1);
		PlayerPrefs.Save();
	}
}
