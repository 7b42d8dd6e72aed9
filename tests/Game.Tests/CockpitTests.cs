/*
 * Drives the cockpit, instrument and camera scripts through a simulated Unity host and checks the
 * transforms, statics and components they change. There is one xUnit fact for each behaviour. The
 * constructor first clears the statics that the scripts share. Helpers then build scene objects,
 * wire NGUI buttons, load a GameScene flight and feed in keys, mouse drags and touches one frame
 * at a time. Each fact advances frames or seconds and compares the result with numbers worked out
 * by hand, usually within 0.01 through Near or Angle.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static UnityEngine.UnityHost;

public class CockpitTests : GameTest
{
	public CockpitTests()
	{
		// xUnit builds a new instance for every fact, so this runs before each one. The statics
		// outlive a fact, and one left at, say, a hit count of 1 or an active cockpit cam would
		// block the look and camera checks of the next fact.
		ThrottleController.actualThrottle = 0;
		JoystickManche.axis = Vector2.zero;
		JoystickController.hitCount = 0;
		CockpitCam.cockpitCamIsActive = EvneroCam.clearCamIsActive = OrbitCam.orbitCamIsActive = false;
		BreakAircraft.breakAircraft = BreakAircraft.breakAircraftLocked = false;
	}

	// A scene object with that component (its parent: none, or the one given).
	static T New<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the scene root.
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	// An NGUI button on the object that runs the handler when clicked, as a scene wires it.
	static void Wire(Component target, EventDelegate.Callback handler)
	{
		EventDelegate.Add(target.gameObject.AddComponent<UIButton>().onClick, handler);
	}

	// A GameScene flight: the Cessna of the default mission (the file's order: the menu reorders
	// the list), or the first mission of that aircraft.
	static Aircraft Fly(string plane = null)
	{
		// Clearing both the plane list and the current mission makes the first load read the
		// mission file again and start the default mission, whatever an earlier fact chose.
		MissionGenerator.lstMissionPlanes = null;
		MissionGenerator.setCurrentMission(null);
		Load("GameScene");
		// When a plane in the list just loaded matches, its first mission is set and the scene is
		// loaded again, so the aircraft found afterwards is that plane's.
		foreach (MissionPlane p in MissionGenerator.lstMissionPlanes)
			if (p.prefabName == plane)
			{
				MissionGenerator.setCurrentMission((Mission)p.missions[0]);
				Load("GameScene");
			}
		// Find returns the aircraft of the scene loaded last.
		return Find<Aircraft>();
	}

	// What the flight toolkit's camera switch does.
	static void Activate(AircraftCamera camera, bool on)
	{
		// The field is private, so it is set by reflection. If the name does not match exactly,
		// GetField returns null and the SetValue call throws.
		typeof(AircraftCamera).GetField("CameraActive", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(camera, on);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Passes when the two vectors lie within 0.01 of each other, which absorbs float rounding
		// in Euler angles and scales.
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
	}

	static float Angle(Quaternion a, Quaternion b)
	{
		// The angle between two rotations in degrees is 2·acos of the absolute dot product. Abs
		// treats q and -q, which are the same rotation, alike, and Min(1) stops rounding above 1
		// from making Acos return NaN. Example: identity against a 90 degree yaw gives a dot of
		// about 0.7071, acos 45, times 2 is 90.
		return 2 * Mathf.Rad2Deg * Mathf.Acos(Mathf.Min(1, Mathf.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w)));
	}

	// The mouse held and moved right, a frame a step.
	static void Drag(int frames)
	{
		// Frame i puts the held mouse at x = 50·i, so ten frames sweep from 0 to 450 pixels, 50 a
		// step.
		for (int i = 0; i < frames; i++)
		{
			SetMouse(new Vector3(50 * i, 0, 0), true);
			Step();
		}
	}

	static void Press(string key)
	{
		// The step lets the scripts' Update see the key that was just pressed.
		PressKey(key);
		Step();
	}

	class Receiver : MonoBehaviour
	{
		/// <summary>
		/// calls counts Back, which a DeviceBackButton invokes by name through its functionTarget.
		/// fogWhileRendering keeps the fog flag as it stood just before the camera this sits on
		/// rendered.
		/// </summary>
		public int calls;
		public bool fogWhileRendering;
		void Back() { calls++; }
		void OnPreRender() { fogWhileRendering = RenderSettings.fog; }
	}

	// ---- 14. Cockpit controls ----

	[Fact]
	public void ThrottleLeverYokeAndStickFollowTheControls()
	{
		ThrottleMovement lever = New<ThrottleMovement>("ThrottleLever");
		lever.transform.localPosition = new Vector3(1, 0, 0);
		lever.axisThrottle = Vector3.forward;
		lever.fullThrottle = 0.3f;
		MancheRotation yoke = New<MancheRotation>("Yoke");
		yoke.axisRotation = yoke.axisPitch = Vector3.forward;
		yoke.maxPitch = 0.1f;
		JoystickRotation stick = New<JoystickRotation>("Stick");
		stick.maxPitch = 20;
		ThrottleController.actualThrottle = 0.5f;
		JoystickManche.axis = new Vector2(0.5f, -1);
		Step();
		// Lever: throttle 0.5 × full travel 0.3 = 0.15 along forward, added to its start (1,0,0).
		// Yoke: x 0.5 turns it 22.5 degrees about its axis, and y −1 moves it maxPitch 0.1 back
		// along the pitch axis. Stick: the same 22.5 about y, and y −1 × maxPitch 20 gives x −20,
		// read back as 340.
		Near(new Vector3(1, 0, 0.15f), lever.transform.localPosition);
		Near(new Vector3(0, 0, 22.5f), yoke.transform.localEulerAngles);
		Near(new Vector3(0, 0, -0.1f), yoke.transform.localPosition);
		Near(new Vector3(0, 22.5f, 340), stick.transform.localEulerAngles);
	}

	[Fact]
	public void GearKeyTogglesTheGearAndItsWheelsIgnoringRequestsWhileItMoves()
	{
		Aircraft aircraft = Fly();
		WheelCollider wheel = aircraft.GetComponentInChildren<WheelCollider>();
		GearControl gear = aircraft.GetComponentInChildren<GearControl>();
		// The gear starts down; the first g raises it, disabling the wheel and playing the clip
		// forward at speed 1 with its sound.
		Press("g");
		AnimationState clip = gear.animation["Gear"];
		Assert.False(GearControl.gearDown || wheel.enabled);
		Assert.True(clip.enabled && gear.audio.isPlaying);
		Assert.Equal(1, clip.speed);
		// The second g and the changeState set by hand both arrive while the clip runs, so both
		// are dropped and the gear stays up.
		Press("g");
		GearControl.changeState = true;
		Step();
		Assert.False(GearControl.gearDown || GearControl.changeState);   // dropped while the clip runs
		RunSeconds(1);
		GearControl.changeState = true;   // as the replay asks
		Step();
		// Once the clip is over, the request lowers the gear by playing the same clip backward
		// from its end (speed −1, normalized time 1) and enables the wheel again.
		Assert.True(GearControl.gearDown && wheel.enabled);
		Assert.Equal(-1, clip.speed);
		Assert.Equal(1, clip.normalizedTime);
		Assert.Empty(Errors);
	}

	[Fact]
	public void DoorLeverShowsOnlyOnAnF86AndTogglesTheDoorOnceAPress()
	{
		Fly();
		OpenDoorController lever = New<OpenDoorController>("DoorLever");
		Step();
		// On the default Cessna flight the lever hides itself.
		Assert.False(lever.gameObject.activeSelf);

		// The length is set on the prefab before the flight so that the aircraft spawned from it
		// has a 3 s door clip.
		Resources.Load<GameObject>("Aircraft/F-86 Saber").GetComponentInChildren<SpaceOpenDoor>().animation["DoorOn"].length = 3;
		SpaceOpenDoor door = Fly("F-86 Saber").GetComponentInChildren<SpaceOpenDoor>();   // the F-86's own
		lever = Find<OpenDoorController>();
		Wire(lever, lever.clicked);
		Step();
		Assert.True(lever.gameObject.activeSelf);
		// The first click starts DoorOn with doorDown still false. The second click and the h
		// right after it fall inside the 3 s clip and are ignored.
		Click("DoorLever");
		Assert.False(SpaceOpenDoor.doorDown);
		Assert.True(door.animation["DoorOn"].enabled);
		Assert.Equal(0, JoystickController.hitCount);   // the touch on the lever is over: the cameras look again
		Click("DoorLever");
		Press("h");
		Assert.False(SpaceOpenDoor.doorDown);   // ignored while the door moves
		RunSeconds(2);
		Press("h");
		Assert.False(SpaceOpenDoor.doorDown);   // its 3 s clip still plays
		RunSeconds(1);
		Press("h");   // the key and the lever both ask: one toggle
		Assert.True(SpaceOpenDoor.doorDown);
		Assert.Empty(Errors);
	}

	[Fact]
	public void BrakesOpenOnKeyTAndOnceALanding()
	{
		Aircraft aircraft = Fly();
		BreakAircraft brakes = aircraft.GetComponentInChildren<BreakAircraft>();   // every aircraft's
		GameObject panel = new GameObject("Panel");
		// An empty object is the only panel, so its rotation shows how far the brakes open.
		brakes.breakesFull = new[] { panel };
		float drag = aircraft.rigidbody.drag;
		Step();
		Press("t");
		// t adds 0.2 to the drag and starts ReverseOn; a second t during the cycle adds nothing
		// more.
		Assert.Equal(drag + 0.2f, aircraft.rigidbody.drag, 4);
		Assert.True(brakes.animation["ReverseOn"].enabled);
		Press("t");   // no second drag during the cycle
		RunFrames(98);
		Assert.Equal(drag + 0.2f, aircraft.rigidbody.drag, 4);
		// After 98 frames the panel stands at 320 degrees on x, that is −40. After 300 more frames
		// ReverseOff plays, and 100 frames after that the drag is back to its start.
		Assert.Equal(320, panel.transform.eulerAngles.x, 1);
		RunFrames(300);
		Assert.True(brakes.animation["ReverseOff"].enabled);
		RunFrames(100);
		Assert.Equal(drag, aircraft.rigidbody.drag, 4);

		WheelCollider wheel = aircraft.GetComponentInChildren<WheelCollider>();
		// Half a second at 10 m up arms the landing brake; back down with a grounded wheel, the
		// collision counts as a landing.
		aircraft.transform.position += Vector3.up * 10;
		RunSeconds(0.5f);
		aircraft.transform.position -= Vector3.up * 10;
		wheel.isGrounded = true;
		for (int landing = 0; landing < 2; landing++)   // the second, without climbing again, is ignored
		{
			aircraft.gameObject.SendMessage("OnCollisionEnter", new Collision());
			RunSeconds(0.2f);
			// Landing 0 expects drag + 0.2 and landing 1 expects drag + 0, because the second
			// landing comes straight after the first with no climb between them.
			Assert.Equal(drag + (landing == 0 ? 0.2f : 0), aircraft.rigidbody.drag, 4);
			RunFrames(500);
		}
		Assert.Empty(Errors);
	}

	[Fact]
	public void HelpKeyTogglesTheHelpMenuOnceInFiveFrames()
	{
		Load("GameScene");
		HelpMenuController help = Find<HelpMenuController>();   // the flight scene's, shown
		Wire(help, help.helpExit);
		RunFrames(6);
		// The menu starts shown. After six frames the first h hides it, an h on the very next
		// frame is ignored, and h works again only once five frames have passed.
		Press("h");
		Assert.False(help.helpMenu.activeSelf);
		Press("h");
		Assert.False(help.helpMenu.activeSelf);
		RunFrames(5);
		Press("h");
		Assert.True(help.helpMenu.activeSelf);
		// Clicking Help runs helpExit, wired above, which closes the menu.
		Click("Help");
		Assert.False(help.helpMenu.activeSelf);
	}

	[Fact]
	public void AircraftInfoSetsTheRollDampingOnce()
	{
		// With no aircraft in the scene yet, the info component must not raise an error.
		New<AircraftInfo>("Info");   // before any aircraft is in the scene
		Step();
		Assert.Empty(Errors);
		// Set on the prefab before Fly, so the spawned aircraft starts with 2. The 3 set on the
		// live copy afterward is not picked up.
		Resources.Load<GameObject>("Aircraft/Cessna172").GetComponent<AircraftInfo>().rollwiseDamping = 2;
		Aircraft aircraft = Fly();
		Assert.Equal(2, aircraft.RollwiseDamping);
		aircraft.GetComponent<AircraftInfo>().rollwiseDamping = 3;
		Step();
		Assert.Equal(2, aircraft.RollwiseDamping);
	}

	// ---- 15. Touch buttons, zoom and the back button ----

	[Fact]
	public void TouchOrClickOnAZoomButtonZoomsTheMapKeepingTheWaypointSize()
	{
		Camera camera = New<Camera>("MapCamera");
		camera.orthographic = true;
		// An orthographic camera 10 units back from the origin sees the button there, so the
		// screen centre (640, 360) falls on the button's collider.
		camera.transform.position = new Vector3(0, 0, -10);
		New<TGTouchManager>("TouchManager");
		GameObject map = new GameObject("Map");
		map.transform.localScale = new Vector3(2, 4, 1);
		TGZoomButtons zoom = New<TGZoomButtons>("ZoomIn");
		zoom.gameObject.AddComponent<BoxCollider>();
		zoom.terrain = map;
		zoom.waypoint = New<TGKeepScale>("Waypoint", map.transform);
		zoom.increment = 1;
		Step();   // one step on load
		// The load step already adds increment 1 to the map's x and y, so (2, 4) becomes (3, 6).
		Near(new Vector3(3, 6, 1), map.transform.localScale);
		SetTouches(new Touch { position = new Vector2(640, 360), phase = TouchPhase.Began });
		// A touch that begins and then moves over the button zooms only once across both steps, to
		// (4, 8).
		Step();
		SetTouches(new Touch { position = new Vector2(640, 360), phase = TouchPhase.Moved });
		Step();
		Near(new Vector3(4, 8, 1), map.transform.localScale);
		// Map scales of 4 and 8 give the child waypoint 1/40 and 1/80, so each product stays 1/10
		// and the waypoint keeps its size on screen.
		Near(new Vector3(1 / 40f, 1 / 80f, 1), zoom.waypoint.transform.localScale);
		SetMouse(new Vector3(640, 360, 0), true);   // no touch: the mouse
		Step();
		// With no touches, the mouse held over the button zooms once more, to (5, 10).
		Near(new Vector3(5, 10, 1), map.transform.localScale);
		SetTouches(new Touch { position = new Vector2(10, 10), phase = TouchPhase.Began });
		Step();   // a touch beside the button
		Near(new Vector3(5, 10, 1), map.transform.localScale);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ZoomStepsPastTheLimitsAreSkipped()
	{
		foreach (float scale in new[] { 2f, 7f })
		{
			TGZoomButtons zoom = New<TGZoomButtons>("Zoom");
			zoom.terrain = new GameObject("Map");
			zoom.terrain.transform.localScale = new Vector3(scale, scale, 1);
			zoom.waypoint = New<TGKeepScale>("Waypoint", zoom.terrain.transform);
			// Scale 2 with −1 would reach 1, and scale 7 with +1 would reach 8; both steps are
			// skipped and the scale stays where it was.
			zoom.increment = scale == 2 ? -1 : 1;
			Step();
			Assert.Equal(scale, zoom.terrain.transform.localScale.x);
		}
	}

	[Fact]
	public void BackButtonQuitsOrCallsItsTargetOncePerPress()
	{
		New<DeviceBackButton>("Back");
		Receiver target = New<Receiver>("Target");
		DeviceBackButton custom = New<DeviceBackButton>("CustomBack");
		custom.action = DeviceBackButton.Action.custom;
		custom.targetObject = target.gameObject;
		custom.functionTarget = "Back";
		HoldKey(KeyCode.Escape, true);
		RunFrames(3);
		HoldKey(KeyCode.Escape, false);
		Step();
		// Escape held for three frames is one press: the default button asks to quit, and the
		// custom button calls Back on the target once.
		Assert.True(QuitRequested);
		Press("escape");
		// The later press gives the second call, so the three held frames gave exactly one.
		Assert.Equal(2, target.calls);
	}

	// ---- 16. Instruments ----

	[Fact]
	public void InstrumentsShowSpeedAltitudeHeadingTurnAndRpm()
	{
		Aircraft aircraft = Fly();
		UILabel infos = Find<InfosOnCockpit>().lblInfos;
		TurnScript turn = New<TurnScript>("TurnIndicator");
		turn.aircraft = new GameObject("TurnAircraft");
		turn.pointer = new GameObject("TurnPointer");
		turn.maxMovementPointer = 1;
		RPMScript needle = New<RPMScript>("RpmNeedle");
		RPMEngine gauge = New<RPMEngine>("RpmGauge");
		gauge.maxScale = 1;
		gauge.axisScale = Vector3.up;
		aircraft.rigidbody.velocity = new Vector3(0, 0, 50);
		aircraft.transform.position = new Vector3(0, 100, 0);
		aircraft.transform.rotation = Quaternion.Euler(0, 90, 30);
		ThrottleController.actualThrottle = 0.5f;
		RunSeconds(0.3f);
		// Altitude 100 m shows as 328 ft, and the 90 degree yaw shows as Direction: 90'.
		Assert.Equal("Speed: 111mph | 179kmh | Altitude: 328 ft Direction: 90'", infos.text);
		// The turn aircraft shows half the roll, mirrored: roll 30 gives y −15, read as 345. The
		// pointer moves roll/45 of maxMovementPointer, here 30/45.
		Near(new Vector3(0, 345, 0), turn.aircraft.transform.localEulerAngles);
		Near(new Vector3(30 / 45f, 0, 0), turn.pointer.transform.localPosition);
		// At throttle 0.5 the engine reads 1700 rpm. The needle then sits at 1700·360/2700/1.8 ≈
		// 125.93 degrees, and the gauge's y scale grows from 1 by 1700/2700 of maxScale 1.
		Assert.Equal(1700 * 360 / 2700f / 1.8f, needle.transform.localEulerAngles.y, 2);
		Near(new Vector3(1, 1 + 1700 / 2700f, 1), gauge.transform.localScale);

		aircraft.transform.rotation = Quaternion.Euler(0, 90, -60);   // past the turn indicator's 45
		RunSeconds(0.1f);
		// A roll of −60 is held to 45: the turn aircraft shows 22.5, and the pointer stops at −1,
		// the full maxMovementPointer the other way.
		Near(new Vector3(0, 22.5f, 0), turn.aircraft.transform.localEulerAngles);
		Near(new Vector3(-1, 0, 0), turn.pointer.transform.localPosition);
		Assert.Empty(Errors);
	}

	[Fact]
	public void PropellerJetExhaustWheelsAndShadowFollowTheAircraft()
	{
		Aircraft aircraft = Fly();
		PropelerController propeller = aircraft.GetComponentInChildren<PropelerController>();
		ShadowManager shadow = Find<ShadowManager>();
		JetEngineManager jet = New<JetEngineManager>("Exhaust");
		jet.emitterFire = New<ParticleEmitter>("Fire", jet.transform);
		jet.emitterCircle = New<ParticleEmitter>("Circle", jet.transform);
		jet.emitterFlash = New<ParticleEmitter>("Flash", jet.transform);
		jet.emitterSparcle = New<ParticleEmitter>("Sparcle", jet.transform);
		RotatingWheels wheels = New<RotatingWheels>("WheelModel");
		aircraft.transform.position = new Vector3(10, 0.5f, 20);
		aircraft.rigidbody.velocity = new Vector3(0, 0, 10);   // 19.4 knots
		ThrottleController.actualThrottle = 0.5f;
		RunFrames(3);
		// At throttle 0.5 the fast blades show alpha 0.5 and the slow ones alpha 0.4.
		Assert.Equal(0.5f, propeller.propelerFast.color.a, 3);
		Assert.Equal(0.4f, propeller.propeler.color.a, 3);
		Assert.Equal(1 + 0.5f * 3, jet.emitterFire.maxEnergy, 3);   // 1 to 4 by power
		Quaternion before = wheels.transform.rotation;
		Step();
		// At 0.5 m, on the ground, the wheel model turns 9.7 degrees in one step.
		Assert.Equal(9.7f, Angle(before, wheels.transform.rotation), 2);   // on the ground

		ThrottleController.actualThrottle = 1;   // at full power the blades keep their last look
		aircraft.transform.position = new Vector3(10, 100, 20);
		before = wheels.transform.rotation;
		Step();
		Assert.Equal(0.5f, propeller.propelerFast.color.a, 3);
		// At 100 m the wheels turn 25 times slower, about 0.39 degrees a step.
		Assert.Equal(9.7f / 25, Angle(before, wheels.transform.rotation), 2);   // airborne
		// With the aircraft at (10, 100, 20), the shadow lies at ground height 50 off in both x
		// and z, at scale 2 and alpha 0.35.
		Near(new Vector3(60, 0, 70), shadow.transform.position);
		Near(new Vector3(2, 2, 2), shadow.transform.localScale);
		Assert.Equal(0.35f, shadow.renderer.material.color.a, 3);
		Assert.Empty(Errors);
	}

	[Fact]
	public void AnEngineOffStopsTheRpmNeedleGaugeAndJetExhaust()
	{
		Aircraft aircraft = Fly();
		RPMScript needle = New<RPMScript>("RpmNeedle");
		RPMEngine gauge = New<RPMEngine>("RpmGauge");
		gauge.maxScale = 1;
		gauge.axisScale = Vector3.up;
		JetEngineManager jet = New<JetEngineManager>("Exhaust");
		jet.emitterFire = jet.emitterCircle = jet.emitterFlash = jet.emitterSparcle = New<ParticleEmitter>("Fire", jet.transform);
		ThrottleController.actualThrottle = 1;
		RunFrames(5);
		Assert.True(jet.gameObject.activeSelf);
		aircraft.GetComponentInChildren<Engine>().CurrentEngineState = Engine.EngineState.Off;   // as a crash does
		RunFrames(2);
		// Two frames after the engine goes off, with throttle still at 1, the needle is back at 0,
		// the gauge at scale one and the exhaust object inactive.
		Assert.Equal(0, needle.transform.localEulerAngles.y, 3);
		Near(Vector3.one, gauge.transform.localScale);
		Assert.False(jet.gameObject.activeSelf);
		Assert.Empty(Errors);
	}

	[Fact]
	public void CameraButtonGoesRoundTheCamerasAndTheCockpitViewShowsTheCockpit()
	{
		Aircraft aircraft = Fly();
		Transform model = aircraft.transform.FindChild("Model");
		Camera inside = model.FindChild("CameraCockpit").camera;
		Light light = New<Light>("Light", model);
		CockpitManager rig = Find<CockpitManager>();
		rig.transform.position = new Vector3(5, 5, 5);
		GameObject outsideOnly = new GameObject("Outside"), insideOnly = new GameObject("Inside");
		// inactives should show only in outside views, and actives only in the cockpit view.
		rig.inactives = new[] { outsideOnly };
		rig.actives = new[] { insideOnly };
		AircraftCamera[] cameras = aircraft.GetComponentsInChildren<AircraftCamera>();   // chase, cockpit, clear, orbit
		UILabel infos = Find<InfosOnCockpit>().lblInfos;
		RunSeconds(0.2f);
		Assert.True(cameras[0].camera.enabled);
		// The flight starts on the chase cam with the info label hidden.
		Assert.False(infos.enabled || cameras[1].camera.enabled || cameras[3].camera.enabled);

		Click("ButtonCamera");
		RunSeconds(0.2f);
		Assert.True(CockpitCam.cockpitCamIsActive && cameras[1].camera.enabled && infos.enabled);
		Assert.False(cameras[0].camera.enabled);
		// The cockpit view reparents the model under the rig at (5, 5, 5), turns on the cockpit
		// camera and the inside objects, and hides the outside objects and the light under the
		// model.
		Assert.Same(rig.transform, model.parent);
		Near(rig.transform.position, model.position);
		Assert.True(inside.enabled && insideOnly.activeSelf);
		Assert.False(outsideOnly.activeSelf || light.gameObject.activeSelf);
		Quaternion home = cameras[1].transform.localRotation;
		Drag(10);
		SetMouse(Vector3.zero, false);
		Step();
		// Ten frames of drag turn the cockpit cam more than 1 degree; center view eases it back
		// home within 40 frames.
		Assert.True(Angle(home, cameras[1].transform.localRotation) > 1);
		Click("ButtonCenterView");
		RunFrames(40);
		Assert.True(Angle(home, cameras[1].transform.localRotation) < 0.01f);

		Click("ButtonCamera");
		// Each further click moves one camera on: clear, then orbit, then back to chase. Going
		// back to chase returns the model to the aircraft and restores the outside objects and the
		// light.
		Assert.True(EvneroCam.clearCamIsActive && !CockpitCam.cockpitCamIsActive);
		Click("ButtonCamera");
		Assert.True(OrbitCam.orbitCamIsActive && cameras[3].camera.enabled && !EvneroCam.clearCamIsActive);
		Click("ButtonCamera");
		Assert.True(cameras[0].camera.enabled);
		Assert.False(OrbitCam.orbitCamIsActive || cameras[3].camera.enabled);
		Assert.Same(aircraft.transform, model.parent);
		Assert.False(inside.enabled || insideOnly.activeSelf);
		Assert.True(outsideOnly.activeSelf && light.gameObject.activeSelf);
		Assert.Empty(Errors);
	}

	// ---- 17. Cameras ----

	[Fact]
	public void CockpitAndClearCamsLookAroundWithinLimitsAndSoftenTheEnginesInside()
	{
		Engine engine = Fly().GetComponentInChildren<Engine>();
		// The checks read this camera's near clip and the engine's pitches: 0.1 and idle pitch
		// 0.375 while an inside cam is active, then 1, 0.5 and 1.5 once none is.
		Camera view = New<Camera>("9 - Camera Aircraft");
		CockpitCam cockpit = New<CockpitCam>("CockpitCam");
		EvneroCam clear = New<EvneroCam>("ClearCam");
		cockpit.transform.localEulerAngles = new Vector3(0, 10, 0);
		// The first step, with the cam still inactive, records the 10 degree yaw as home. The 50
		// set afterward is overwritten when activation puts the cam back there.
		Step();
		Assert.False(cockpit.camera.enabled);
		cockpit.transform.localEulerAngles = new Vector3(0, 50, 0);
		Activate(cockpit, true);
		Step();
		Assert.Equal(10, cockpit.transform.localEulerAngles.y, 2);   // each activation starts at home
		Assert.True(CockpitCam.cockpitCamIsActive);
		Assert.Equal(0.1f, view.nearClipPlane);
		Assert.Equal(0.375f, engine.PitchAtIdleRPM);
		JoystickController.hitCount = 1;   // a control holds the touch: no look
		Drag(5);
		Assert.Equal(10, cockpit.transform.localEulerAngles.y, 2);
		JoystickController.hitCount = 0;
		Drag(100);
		// 100 frames of drag turn it from 10 to 115 degrees.
		Assert.Equal(115, cockpit.transform.localEulerAngles.y, 2);

		Activate(cockpit, false);
		Activate(clear, true);
		Step();
		Assert.True(EvneroCam.clearCamIsActive && !CockpitCam.cockpitCamIsActive);
		// The clear cam softens the engine as well, with the same 0.375 idle pitch.
		Assert.Equal(0.375f, engine.PitchAtIdleRPM);
		Activate(clear, false);
		Step();
		Assert.Equal(1, view.nearClipPlane);
		Assert.Equal(0.5f, engine.PitchAtIdleRPM);
		Assert.Equal(1.5f, engine.PitchAtMaxRPM);
		Assert.Empty(Errors);
	}

	[Fact]
	public void CenterViewTurnsTheActiveCamerasBackHome()
	{
		AircraftCamera[] cameras = { New<CockpitCam>("CockpitCam"), New<EvneroCam>("ClearCam"), New<OrbitCam>("OrbitCam") };
		CenterViewController center = New<CenterViewController>("CenterView");
		Wire(center, center.clicked);
		foreach (AircraftCamera camera in cameras)
			camera.transform.localRotation = Quaternion.Euler(0, 10, 0);
		Step();
		foreach (AircraftCamera camera in cameras)
			Activate(camera, true);
		Step();   // each activation starts at home
		foreach (AircraftCamera camera in cameras)
			camera.transform.localRotation = Quaternion.Euler(0, 70, 0);
		// All three cameras sit at 70 when the button is clicked, and are compared with home, 10,
		// after 40 frames.
		Click("CenterView");
		RunFrames(40);
		// The cockpit and orbit cams end at home; the clear cam stops easing after 31 frames.
		Assert.True(Angle(Quaternion.Euler(0, 10, 0), cameras[0].transform.localRotation) < 0.01f);
		Assert.InRange(Angle(Quaternion.Euler(0, 10, 0), cameras[1].transform.localRotation), 1, 5);
		Assert.True(Angle(Quaternion.Euler(0, 10, 0), cameras[2].transform.localRotation) < 0.01f);
	}

	[Fact]
	public void UnshakeRigFollowsTheAircraftEachPhysicsStep()
	{
		Aircraft aircraft = Fly();
		CameraUnshake rig = New<CameraUnshake>("CameraRig");
		aircraft.transform.position = new Vector3(10, 20, 30);
		aircraft.transform.rotation = Quaternion.Euler(0, 45, 10);
		RunFrames(2);
		// Two frames are enough for the rig to take the aircraft's position and rotation.
		Near(aircraft.transform.position, rig.transform.position);
		Assert.True(Angle(aircraft.transform.rotation, rig.transform.rotation) < 0.01f);
	}

	[Fact]
	public void CameraQualityShortensTheViewOnFewProcessors()
	{
		Camera camera = New<Camera>("Main Camera");
		CameraQuality quality = camera.gameObject.AddComponent<CameraQuality>();
		quality.debbuguer = New<UILabel>("Debug");
		Step();
		int cores = SystemInfo.processorCount;
		Assert.Equal("P: " + cores, quality.debbuguer.text);
		// More than 2 cores give quality 0, exactly 2 give 1, and fewer give 2. The far plane is
		// 1000 divided by 1, 6 or 8, so 2 cores give about 166.7.
		Assert.Equal(cores > 2 ? 0 : cores == 2 ? 1 : 2, CameraQuality.quality);
		Assert.Equal(1000 / new[] { 1, 6f, 8f }[CameraQuality.quality], camera.farClipPlane, 3);
	}

	[Fact]
	public void ViewportSizeAndPositionFollowTheScreenShape()
	{
		// A 4:3 screen replaces the 1280x720 default, which finally puts back so that later facts
		// see the usual size.
		SetScreen(1024, 768);
		try
		{
			Camera viewport = New<Camera>("Viewport"), ortho = New<Camera>("Ortho");
			viewport.gameObject.AddComponent<FixCameraViewport>().myCamera = viewport;
			ortho.gameObject.AddComponent<TGCameraResize>().cam = ortho;
			AutoScreenPosition placed = New<AutoScreenPosition>("Placed");
			placed.transform.localPosition = new Vector3(3, 1, 0);
			Step();
			// At 4:3 the viewport starts at y 0.12, and the orthographic size 5 grows by 4/3 to
			// 6.667. The placed x of 3 becomes 3·(4/3)/1.5 ≈ 2.667 while y stays 1.
			Assert.Equal(0.12f, viewport.rect.y, 3);
			Assert.Equal(5 * 4 / 3f, ortho.orthographicSize, 3);
			Near(new Vector3(3 * (4 / 3f) / 1.5f, 1, 0), placed.transform.localPosition);
		}
		finally { SetScreen(1280, 720); }
	}

	[Fact]
	public void FogLayerTurnsFogOnForItsCameraOnly()
	{
		Camera camera = New<Camera>("FogCamera");
		camera.gameObject.AddComponent<FogCamera>();
		Receiver probe = camera.gameObject.AddComponent<Receiver>();
		RenderSettings.fog = false;
		Step();
		// Fog is on while this camera renders and off again afterward, so other cameras render
		// without it.
		Assert.True(probe.fogWhileRendering);
		Assert.False(RenderSettings.fog);
	}

	[Fact]
	public void HangarCameraOrbitsAndDragSpinsItFasterWithinLimits()
	{
		Camera screen = New<Camera>("UI Camera");
		screen.orthographic = true;
		screen.transform.position = new Vector3(0, 0, -10);
		HangarAircraft hangar = New<HangarAircraft>("Hangar");
		hangar.transform.position = new Vector3(0, 0, 50);
		RotationCamera orbit = New<RotationCamera>("HangarCamera", hangar.transform);
		orbit.transform.localPosition = new Vector3(0, 2, -10);
		orbit.pivot = hangar.transform;
		orbit.maxY = 2.5f;
		ActiveRotationArea area = New<ActiveRotationArea>("RotationArea");
		area.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
		area.referenceCamera = screen;
		area.activeAxis = new Vector2(1, 0);
		area.rotationSpeed = 10;
		area.maxRotationSpeed = 50;
		area.decelerationSpeed = 1;
		// reset takes the hangar's rotation camera before the first step.
		area.reset(hangar.getRotationCamera());
		Step();
		Assert.Equal(0.2f, hangar.transform.eulerAngles.y, 3);   // 10 degrees a second
		// The orbiting camera faces its pivot within 0.1 degree.
		Assert.True(Vector3.Angle(orbit.transform.forward, hangar.transform.position - orbit.transform.position) < 0.1f);
		SetTouches(new Touch { position = new Vector2(700, 360), phase = TouchPhase.Moved });
		Step();
		SetTouches(new Touch { position = new Vector2(500, 300), phase = TouchPhase.Moved });
		Step();   // 200 px left, 60 down: both held to 50
		// Two steps at 10 degrees a second give 0.4. The drag then spins the hangar at the capped
		// 50 less 1 of deceleration, plus the base 10: (49 + 10)·0.02 = 1.18, so 1.58 in all.
		Assert.Equal(0.4f + (49 + 10) * 0.02f, hangar.transform.eulerAngles.y, 3);
		RunFrames(60);
		// Sixty frames after the 60 px vertical drag, the camera's height is held at maxY 2.5.
		Assert.Equal(new Vector3(0, 2.5f, -10), orbit.transform.localPosition);
		Assert.Empty(Errors);
	}
}
