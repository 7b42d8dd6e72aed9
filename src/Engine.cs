using UnityEngine;

[AddComponentMenu("UnityFS/Engines/Engine")]
public class Engine : AircraftAttachment {
	
	public enum EngineState {Off, Running};
	
	/// <summary>
	/// Engines run from the start; ExplosionManager switches them off on a crash.
	/// </summary>
	public EngineState CurrentEngineState = EngineState.Running;
	
	public AudioClip EngineRunClip;
	
	/// <summary>
	/// The sound's pitch at idle and at full RPM. The cockpit cameras lower both while inside.
	/// </summary>
	public float PitchAtIdleRPM = 0.5f;
	public float PitchAtMaxRPM = 1.5f;
	
	public float ForceAtMaxRPM = 1000f;
	public float MaxRPM = 2700f;
	public float IdleRPM = 700f;
	
	private AudioSource engineSound;
	
	void Start () {
		engineSound = gameObject.AddComponent<AudioSource>();
		engineSound.clip = EngineRunClip;
		engineSound.loop = true;
		engineSound.Play();
	}
	
	void Update () {
		// The pitch follows the power; an engine that is off falls silent.
		engineSound.pitch = PitchAtIdleRPM + (PitchAtMaxRPM-PitchAtIdleRPM)*GetEnginePowerZeroToOne();
		if(CurrentEngineState == EngineState.Off && engineSound.isPlaying)
			engineSound.Stop();
	}
	
	/// <summary>
	/// A running engine turns between IdleRPM and MaxRPM with the throttle; one that is off gives 0.
	/// For example, idle 700, max 2700 and half throttle give 1700.
	/// </summary>
	public float GetRPM(){
		if(CurrentEngineState == EngineState.Off)
			return 0;
		return IdleRPM + (MaxRPM-IdleRPM)*ThrottleController.actualThrottle;
	}
	
	/// <summary>
	/// Where the RPM stands between idle (0) and max (1); 0 when off.
	/// </summary>
	public float GetEnginePowerZeroToOne(){
		if(CurrentEngineState == EngineState.Off)
			return 0;
		return (GetRPM()-IdleRPM)/(MaxRPM-IdleRPM);
	}
}
