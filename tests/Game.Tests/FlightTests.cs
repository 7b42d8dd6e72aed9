using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : GameTest
{
	// GameScene with a mission chosen as the menu chooses it (current mission, CURRENT_MISSION,
	// SELECTED_AIRCRAFT, REPLAY_MODE, WEATHER), set before MissionCreator starts; Fly: then the
	// aircraft it spawned.
	static void Choose(string prefab, int index, int replayMode = 0, int weather = 0)
	{
		// Statics that other tests may leave set: a tutorial left midway, another mission list.
		MissionTutorial.isOnTutorial = false;
		MissionGenerator.lstMissionPlanes = null;
		UnityHost.LoadFirstScene("GameScene");
		var planes = MissionGenerator.loadMissionFile();
		MissionPlane plane = planes.Cast<MissionPlane>().First(p => p.prefabName == prefab);
		MissionGenerator.setCurrentMission((Mission)plane.missions[index]);
		PlayerPrefs.SetInt(MainMenuController.SELECTED_AIRCRAFT, planes.IndexOf(plane));
		PlayerPrefs.SetInt(MainMenuController.CURRENT_MISSION, index);
		PlayerPrefs.SetInt(ReplayManager.REPLAY_MODE, replayMode);
		PlayerPrefs.SetInt(MissionCreator.WEATHER, weather);
	}

	static GameObject Fly(string prefab, int index)
	{
		Choose(prefab, index);
		UnityHost.RunFrames(3);
		return Find<Aircraft>().gameObject;
	}

	// The aircraft climbs above 3 m (which arms the crash check), then touches down on the ground of
	// an airport with the given wheels, speed and roll: the collision as the physics reports it.
	static void TouchDown(GameObject plane, string airport, bool wheelsDown = true, float speed = 0, float roll = 0)
	{
		plane.transform.position = new Vector3(0, 100, 0);
		UnityHost.RunSeconds(0.3f);
		Vector3 ground = GameObject.Find(airport).transform.position;
		plane.transform.position = ground + new Vector3(0, 2, 0);
		plane.transform.eulerAngles = new Vector3(0, 0, roll);
		plane.rigidbody.velocity = new Vector3(0, 0, speed);
		plane.GetComponentInChildren<WheelCollider>().isGrounded = wheelsDown;
		plane.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { point = ground + Vector3.up } } });
		UnityHost.RunSeconds(0.2f);
	}

	static bool Completed(string prefab, int index)
	{
		return PlayerPrefs.GetInt(MissionCreator.MISSION_COMPLETED + prefab + index) == 1;
	}

	static Engine.EngineState EngineState(GameObject plane)
	{
		return plane.GetComponentInChildren<Engine>().CurrentEngineState;
	}

	[Fact]
	public void MissionFlightSpawnsAtTheStartWaypointWithItsSceneryAndWeather()
	{
		TimeOfTheDay.wheater = 0;
		Choose("Cessna172", 1, weather: 2);
		// A start waypoint that leans (roll 20): the aircraft keeps only its heading.
		Transform waypoint = GameObject.Find("MissionCreator/Bayport/27").transform;
		waypoint.eulerAngles = new Vector3(0, 270, 20);
		UnityHost.RunFrames(3);
		GameObject plane = Find<Aircraft>().gameObject;

		Assert.Equal("Player", plane.tag);
		Assert.Equal(waypoint.position.x, plane.transform.position.x, 3);
		Assert.Equal(waypoint.position.z, plane.transform.position.z, 3);
		Assert.Equal(Resources.Load<GameObject>("Aircraft/Cessna172").transform.position.y, plane.transform.position.y, 3);
		Assert.Equal(Vector3.up, plane.transform.up);
		Assert.Equal(270, plane.transform.eulerAngles.y, 2);
		// The start airport's scenery: its texture, runway and buildings.
		Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("zzz: ")));
		Assert.Equal(TimeOfTheDay.WHEATER_RAINING, TimeOfTheDay.wheater);
		Assert.Empty(Errors);
	}

	[Fact]
	public void LandingAtTheDestinationCompletesTheMissionAndCreditsTheCappedReward()
	{
		// Boeing757, mission 1: Bayport to Northfield, reward 600.
		GameObject plane = Fly("Boeing757", 1);
		GameObject completedText = GameObject.Find("MissionCreator").GetComponent<MissionCreator>().missionCompletedText;
		TouchDown(plane, "Northfield");

		Assert.Equal(Engine.EngineState.Running, EngineState(plane));
		Assert.True(Completed("Boeing757", 1));
		Assert.Equal(1, PlayerPrefs.GetInt(MissionCreator.MISSION_UNLOCKED + "Boeing7572"));
		Assert.Equal(2, PlayerPrefs.GetInt(MissionCreator.MISSION_TO_PLAY + "Boeing757"));
		UnityHost.RunSeconds(7f);
		Assert.Equal(0m, Unibiller.GetCurrencyBalance("F.S. Points"));
		UnityHost.RunSeconds(0.5f);
		Assert.Equal(500m, Unibiller.GetCurrencyBalance("F.S. Points"));
		Assert.True(completedText.activeSelf);
		UnityHost.RunSeconds(8.1f);
		Assert.True(GameObject.Find("ReplayManager").GetComponent<ReplayManager>().currentCamera.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(InAppManager.SHOW_PROMO_CTRL));
		Assert.Empty(Errors);
	}

	[Fact]
	public void TouchdownTooFastBankedOrWithoutWheelsIsACrashAndTheWrongAirportCompletesNothing()
	{
		GameObject plane = Fly("Boeing757", 1);
		TouchDown(plane, "Northfield", speed: 20);
		Assert.Equal(Engine.EngineState.Off, EngineState(plane));

		plane = Fly("Boeing757", 1);
		TouchDown(plane, "Northfield", roll: 15);
		Assert.Equal(Engine.EngineState.Off, EngineState(plane));

		plane = Fly("Boeing757", 1);
		TouchDown(plane, "Northfield", wheelsDown: false);
		Assert.Equal(Engine.EngineState.Off, EngineState(plane));

		plane = Fly("Boeing757", 1);
		TouchDown(plane, "Lakeside");
		Assert.Equal(Engine.EngineState.Running, EngineState(plane));
		UnityHost.RunSeconds(8f);
		Assert.False(Completed("Boeing757", 1));
		Assert.Equal(0, PlayerPrefs.GetInt(MissionCreator.MISSION_UNLOCKED + "Boeing7572"));
		Assert.Equal(0m, Unibiller.GetCurrencyBalance("F.S. Points"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void CrashStopsTheEnginesSetsFlamesAndExplosionsDentsTheAircraftThenShowsTheReplay()
	{
		GameObject plane = Fly("Cessna172", 0);
		// The model's mesh: one point where the ground is hit (1 m below), one far from it.
		MeshFilter body = plane.GetComponentInChildren<MeshFilter>();
		body.mesh.vertices = new[] { new Vector3(0, -1, 0), new Vector3(0, 5, 0) };
		AudioSource engineSound = plane.GetComponentInChildren<Engine>().GetComponent<AudioSource>();
		TouchDown(plane, "Lakeside", wheelsDown: false);

		Assert.Equal(Engine.EngineState.Off, EngineState(plane));
		Assert.False(engineSound.isPlaying);
		Assert.Equal(0.5f, plane.rigidbody.drag);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Flames"));
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("Explosion"));
		Assert.Equal(new[] { new Vector3(0, -0.5f, 0), new Vector3(0, 5, 0) }, body.mesh.vertices);
		Camera replayCamera = GameObject.Find("ReplayManager").GetComponent<ReplayManager>().currentCamera;
		UnityHost.RunSeconds(9.5f);
		Assert.False(replayCamera.gameObject.activeSelf);
		UnityHost.RunSeconds(0.5f);
		Assert.True(replayCamera.gameObject.activeSelf);
		Assert.Null(GameObject.Find("Instruments"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Flames"));
		Assert.Empty(Errors);
	}

	// A touch on a 3D button of the replay screen, where its camera shows it.
	static void Touch(string button)
	{
		Camera camera = GameObject.Find("ReplayCamera").GetComponent<Camera>();
		Vector3 p = Quaternion.Inverse(camera.transform.rotation) * (GameObject.Find(button).transform.position - camera.transform.position);
		float half = p.z * (float)System.Math.Tan(camera.fieldOfView * Mathf.Deg2Rad / 2);
		UnityHost.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(
			(p.x / (half * Screen.width / Screen.height) + 1) / 2 * Screen.width, (p.y / half + 1) / 2 * Screen.height) });
		UnityHost.Step();
	}

	[Fact]
	public void FlightRecordsAReplayThatTheMenuOffersAndPlaysBackWithItsGearAndButtons()
	{
		// No replay saved: replay mode goes back to the main menu.
		Choose("Cessna172", 0, replayMode: 1);
		UnityHost.RunFrames(10);
		Assert.Equal("MainMenu", UnityHost.LoadedLevel);
		// The menu's own order of the aircraft (it moved one to the front).
		MainMenuController.currentAircraftIndex = MissionGenerator.loadMissionFile().Cast<MissionPlane>().ToList().FindIndex(p => p.prefabName == "Cessna172");
		PlayerPrefs.SetInt(MainMenuController.SELECTED_AIRCRAFT, MainMenuController.currentAircraftIndex);
		PlayerPrefs.SetInt(MainMenuController.CURRENT_MISSION, 0);
		Load("MainMenu");
		Assert.Null(GameObject.Find("ButtonViewReplay"));

		// A flight from the menu, with a gear change on the way, that ends in a crash.
		Unibiller.CreditBalance("Gas", 1);
		Click("ButtonFlyNow");
		UnityHost.RunFrames(10);
		GameObject plane = Find<Aircraft>().gameObject;
		for (int i = 0; i < 30; i++)
		{
			if (i == 10) UnityHost.PressKey("g");
			plane.transform.position = new Vector3(i, 50, 0);
			UnityHost.Step();
		}
		Assert.False(GearControl.gearDown);
		TouchDown(plane, "Bayport", wheelsDown: false);
		UnityHost.RunSeconds(10f);
		Assert.True(File.Exists(Path.Combine(Folder, "Cessna1720.dat")));
		string[] samples = File.ReadAllLines(Path.Combine(Folder, "Cessna1720_0.dat"));
		Assert.Equal(1, samples.Count(line => line.Split('#')[7] == "1"));
		// A second chunk, as a longer flight writes one each 1500 samples: the same flight 1000 m east.
		File.WriteAllText(Path.Combine(Folder, "Cessna1720_1.dat"), string.Concat(samples.Where(line => line.Split('#')[7] == "0")
			.Select(line => (float.Parse(line.Split('#')[0]) + 1000).ToString("0.00") + line.Substring(line.IndexOf('#')) + "\r")));

		Load("MainMenu");
		Assert.NotNull(GameObject.Find("ButtonViewReplay"));
		Click("ButtonViewReplay");
		UnityHost.RunFrames(10);
		Assert.Equal("GameScene", UnityHost.LoadedLevel);
		plane = Find<Aircraft>().gameObject;
		Assert.True(GearControl.gearDown);
		UnityHost.RunFrames(20);
		Assert.Equal(50, plane.transform.position.y, 2);
		Assert.False(GearControl.gearDown);

		Touch("ButtonPause");
		Vector3 paused = plane.transform.position;
		UnityHost.RunFrames(6);
		Assert.Equal(paused, plane.transform.position);
		Touch("ButtonSpeed");
		Assert.Equal("Replay 2x", GameObject.Find("LabelReplay").GetComponent<TextMesh>().text);
		Touch("ButtonPlay");
		UnityHost.RunFrames(6);
		Assert.True(plane.transform.position.x > paused.x);   // goes on, not back to the start
		UnityHost.RunFrames(800);   // to the end; Play then starts it again
		Touch("ButtonPlay");
		UnityHost.RunFrames(3);
		Assert.Equal(float.Parse(samples[0].Split('#')[0]), plane.transform.position.x, 2);   // its first chunk's first sample
		Touch("ButtonMainMenu");
		UnityHost.RunFrames(10);
		Assert.Equal("MainMenu", UnityHost.LoadedLevel);
		Assert.Empty(Errors);
	}
}
