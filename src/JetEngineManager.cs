/*
 * Scales the particle energy of the exhaust emitters with the power of the first Engine found, and
 * turns this object off when any engine is off. Start keeps each emitter's initial minEnergy
 * divided by maxEffect as a base. Update sets both min and max energy to base + power × base ×
 * maxEffect.
 */
using UnityEngine;

public class JetEngineManager : MonoBehaviour {

	public ParticleEmitter emitterFire;
	public ParticleEmitter emitterCircle;
	public ParticleEmitter emitterFlash;
	public ParticleEmitter emitterSparcle;

	Engine[] engines;

	float minFire;
	float minCircle;
	float minFlash;
	float minSparcle;

	public float maxEffect = 3;

	// Use this for initialization
	void Start () {
		// Example: minEnergy 3 with maxEffect 3 gives a base of 1. Energy is then 1 at zero power
		// and 4 at full power.
		minFire = emitterFire.minEnergy/maxEffect;
		minCircle = emitterCircle.minEnergy/maxEffect;
		minFlash = emitterFlash.minEnergy/maxEffect;
		minSparcle = emitterSparcle.minEnergy/maxEffect;
	}
	
	// Update is called once per frame
	void Update () {
		if(engines != null && engines.Length > 0)
		{
			// Only engines[0] drives every emitter.
			float fireBoost = engines[0].GetEnginePowerZeroToOne()*(minFire*maxEffect);
			float circleBoost = engines[0].GetEnginePowerZeroToOne()*(minCircle*maxEffect);
			float flashBoost = engines[0].GetEnginePowerZeroToOne()*(minFlash*maxEffect);
			float sparcleBoost = engines[0].GetEnginePowerZeroToOne()*(minSparcle*maxEffect);

			emitterFire.minEnergy = minFire+fireBoost;
			emitterFire.maxEnergy = minFire+fireBoost;

			emitterCircle.minEnergy = minCircle+circleBoost;
			emitterCircle.maxEnergy = minCircle+circleBoost;

			emitterFlash.minEnergy = minFlash+flashBoost;
			emitterFlash.maxEnergy = minFlash+flashBoost;

			if(emitterSparcle != null){
				emitterSparcle.minEnergy = minSparcle+sparcleBoost;
				emitterSparcle.maxEnergy = minSparcle+sparcleBoost;
			}

			foreach(Engine engine in engines)
			{
				// Deactivating the object stops Update, so the effects do not come back on their
				// own.
				if(engine.CurrentEngineState == Engine.EngineState.Off)
					gameObject.SetActive(false);
			}
		}else{
			try
			{
				// The search repeats each frame until it returns Engines.
				engines = FindObjectsOfType(typeof(Engine)) as Engine[];
			}catch{
				
			}
		}
	}
}
