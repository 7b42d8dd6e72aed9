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
		// This keeps a base energy of one maxEffect-th of the inspector value. For example, 6 with
		// maxEffect 3 gives 2.
		minFire = emitterFire.minEnergy/maxEffect;
		minCircle = emitterCircle.minEnergy/maxEffect;
		minFlash = emitterFlash.minEnergy/maxEffect;
		minSparcle = emitterSparcle.minEnergy/maxEffect;
	}
	
	// Update is called once per frame
	void Update () {
		if(engines != null && engines.Length > 0)
		{
			// Energy runs from base at zero power to base*(1+maxEffect) at full power, so 2 to 8
			// above. Only the first engine is read.
			float val = engines[0].GetEnginePowerZeroToOne()*(minFire*maxEffect);
			float val2 = engines[0].GetEnginePowerZeroToOne()*(minCircle*maxEffect);
			float val3 = engines[0].GetEnginePowerZeroToOne()*(minFlash*maxEffect);
			float val4 = engines[0].GetEnginePowerZeroToOne()*(minSparcle*maxEffect);

			emitterFire.minEnergy = minFire+val;
			emitterFire.maxEnergy = minFire+val;

			emitterCircle.minEnergy = minCircle+val2;
			emitterCircle.maxEnergy = minCircle+val2;

			emitterFlash.minEnergy = minFlash+val3;
			emitterFlash.maxEnergy = minFlash+val3;

			if(emitterSparcle != null){
				emitterSparcle.minEnergy = minSparcle+val4;
				emitterSparcle.maxEnergy = minSparcle+val4;
			}

			foreach(Engine engine in engines)
			{
				// Any engine switched off disables this whole effect object.
				if(engine.CurrentEngineState == Engine.EngineState.Off)
					gameObject.SetActive(false);
			}
		}else{
			try
			{
				// The search repeats each frame until at least one Engine is found.
				engines = FindObjectsOfType(typeof(Engine)) as Engine[];
			}catch{
				
			}
		}
	}
}
