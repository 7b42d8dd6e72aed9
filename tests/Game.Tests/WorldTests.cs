/*
 * Checks the world around a flight on the simulated host: the radio chatter, the approach route
 * and its markers, the target marker, runway lights and blinkers, the minimap, the weather and
 * turbulence, scenery streaming, and the building and terrain grids. Each test either loads the
 * flight scene through Fly, or builds a few bare objects by hand with Place and Obj. Prefabs are
 * plain factories registered with the host under "WorldTests/" and then read back through
 * Resources. Components read static state, such as the current mission, the weather preference or
 * a random seed. So that state is set before the scene loads or before the first frame runs, and
 * frames or seconds are then run before anything is checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The world around a flight, on the flight scene or on a few objects built as a scene holds them.
public class WorldTests : GameTest
{
	// The flight scene with the menu's mission (runways 0), before its first frame.
	static void Fly(string from, string to, string direction, string plane = "Cessna172")
	{
		// The mission is set before the load so that the scene starts from it. Both runways are
		// "0", and only the airports, the direction and the plane vary.
		MissionGenerator.setCurrentMission(new Mission { aeroportoInicial = from, aeroportoFinal = to, takeoffRunway = "0", landingRunway = "0", direction = direction, reward = "100", missionPlane = new MissionPlane { prefabName = plane } });
		Load("GameScene", 0);
	}

	static T Obj<T>(string name, Transform parent = null) where T : Component
	{
		// The new object sits at the world origin under the given parent, and the added component
		// is returned.
		return Place(name, Vector3.zero, parent).AddComponent<T>();
	}

	static GameObject Place(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// The position is set in world coordinates, whatever the parent is.
		go.transform.position = position;
		return go;
	}

	// A prefab (out of the scene) with one component.
	static GameObject Prefab<T>(string name) where T : Component
	{
		// The factory is registered under the "WorldTests/" path, so Resources.Load on that path
		// returns it. Its clones are named name + "(Clone)", which is what Clones looks for.
		UnityHost.RegisterPrefab("WorldTests/" + name, () => new GameObject(name).AddComponent<T>().gameObject);
		return Resources.Load<GameObject>("WorldTests/" + name);
	}

	static GameObject[] Clones(string name)
	{
		// Scans every transform in the scene. The order of the result is the order
		// FindObjectsOfType returns, and the marker test indexes by it.
		return Object.FindObjectsOfType<Transform>().Where(t => t.name == name + "(Clone)").Select(t => t.gameObject).ToArray();
	}

	static Vector3 End(string airport, string runwayEnd)
	{
		// Runway ends are children of the airport object, named by direction, for example "09" or
		// "27".
		return GameObject.Find(airport).transform.Find(runwayEnd).position;
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.5f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void AtcPlaysARandomClipEveryTenSecondsOrSo()
	{
		// A fixed seed makes the random waits the same on every run.
		Random.seed = 7;
		AudioSource radio = Obj<AudioSource>("ATC");
		ATCManager atc = radio.gameObject.AddComponent<ATCManager>();
		atc.lstClip = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		// The first clip starts between 1.9 s and 2.1 s.
		UnityHost.RunSeconds(1.9f);
		Assert.False(radio.isPlaying);
		UnityHost.RunSeconds(0.2f);
		Assert.True(radio.isPlaying);
		Assert.Contains(radio.clip, atc.lstClip);
		for (int play = 0; play < 5; play++)
		{
			radio.Stop();
			float waited = 0;
			// Steps one frame at a time until the radio plays again or 20 s pass. Each wait must
			// fall between 5 s and just over 15 s.
			for (; !radio.isPlaying && waited < 20; waited += UnityHost.FrameTime) UnityHost.Step();
			Assert.InRange(waited, 5f, 15.05f);
		}
	}

	[Fact]
	public void AtcStaysSilentWithoutClipsAndNeverWaitsUnderASecond()
	{
		// "Silent" gets no clip list at all.
		AudioSource silent = Obj<AudioSource>("Silent"), fast = Obj<AudioSource>("Fast");
		silent.gameObject.AddComponent<ATCManager>();
		ATCManager atc = fast.gameObject.AddComponent<ATCManager>();
		atc.lstClip = new[] { new AudioClip() };
		// With both delays at zero, the wait after a stop still lasts a second: the radio is
		// silent at 0.96 s and playing by 1.02 s.
		atc.invokeTime = atc.random = 0;
		UnityHost.RunSeconds(2.02f);
		fast.Stop();
		UnityHost.RunSeconds(0.96f);
		Assert.False(fast.isPlaying);
		UnityHost.RunSeconds(0.06f);
		Assert.True(fast.isPlaying);
		UnityHost.RunSeconds(30);
		// Without clips the radio never plays and logs no error.
		Assert.False(silent.isPlaying);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ApproachRouteRunsFromTheTakeOffEndToTheLandingEndWithMarkersNearTheAircraft()
	{
		Fly("Bayport", "Northfield", "27");
		Obj<NewApproachingVector>("Approach").wayPointPrefab = Prefab<MeshRenderer>("Marker");
		// The icon is found by the destination's name, and it must end up with the GPS texture.
		MeshRenderer icon = Obj<MeshRenderer>("Icon Northfield");
		Texture2D texture = new Texture2D();
		Obj<IconGPSController>("GPS").airportGPSIconTexture = texture;
		UnityHost.RunFrames(15);

		Assert.Same(texture, icon.material.mainTexture);
		Positioning[] route = NewApproachingVector.lstGPSPoints;
		// Off westwards from 27, so the route leaves from the far end ("09") and climbs, 3000 m
		// on, to half of a small aircraft's 2000 ft; it ends at Northfield's "18".
		Near(End("Bayport", "09"), route[0].pos);
		Near(new Vector3(-4000, 304.8f, 0), route[1].pos);
		// The lateral leg on the side that the route comes from: west of Northfield, 9000 m beyond it.
		Near(new Vector3(-3000, 304.8f, 30000), route[3].pos);
		Near(End("Northfield", "18"), route[6].pos);
		// The sample list is read up to its first null entry.
		Positioning[] points = NewApproachingVector.lstPositions.TakeWhile(p => p != null).ToArray();
		Assert.True(points.Length > 100);
		for (int i = 1; i < points.Length; i++)
			Assert.Equal(300f, Vector3.Distance(points[i - 1].pos, points[i].pos), 1);
		Assert.True(Vector3.Distance(points.Last().pos, route[6].pos) < 300);

		// 15 markers from the waypoint nearest the aircraft, every other one shown, green once reached.
		GameObject[] markers = Clones("Marker");
		Assert.Equal(15, markers.Length);
		// Put 1 m above sample 60, the aircraft makes the markers start at that sample.
		Find<Aircraft>().transform.position = points[60].pos + Vector3.up;
		UnityHost.RunSeconds(0.2f);
		for (int i = 0; i < 15; i++)
		{
			Near(points[60 + i].pos, markers[i].transform.position, 0.01f);
			// Only the even markers are visible. Marker 0 counts as reached, so it is green, and
			// marker 1 is still blue.
			Assert.Equal(i % 2 == 0, markers[i].renderer.enabled);
		}
		Assert.Equal(Color.green, markers[0].renderer.material.color);
		Assert.Equal(Color.blue, markers[1].renderer.material.color);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ApproachLeavesFromTheDownEndWhenTheDirectionIsTheTopEndAndClimbsByAircraftType()
	{
		// The loaded prefab's type is changed, so the next flight with this plane takes the heavy
		// figures.
		Resources.Load<GameObject>("Aircraft/Cessna172").GetComponent<AircraftInfo>().aircraftType = AircraftInfo.AircraftType.heavy;
		Fly("Bayport", "Northfield", "09");
		Obj<NewApproachingVector>("Approach").wayPointPrefab = Prefab<MeshRenderer>("Marker");
		UnityHost.RunFrames(10);
		Near(End("Bayport", "27"), NewApproachingVector.lstGPSPoints[0].pos);
		// Eastwards, 5000 m on and half of 3500 ft up.
		Near(new Vector3(6000, 533.4f, 0), NewApproachingVector.lstGPSPoints[1].pos);

		// The 747's own type, an airliner's (medium): 4000 m on and half of 2500 ft up.
		Fly("Bayport", "Northfield", "09", InAppManager.PREFAB_NAME_BOEING_747);
		Obj<NewApproachingVector>("Approach").wayPointPrefab = Prefab<MeshRenderer>("Marker");
		UnityHost.RunFrames(10);
		// 2500 ft / 2 = 1250 ft, which is 381 m.
		Near(new Vector3(5000, 381, 0), NewApproachingVector.lstGPSPoints[1].pos);
	}

	[Fact]
	public void OlderApproachVectorFliesAMarkerThroughTheSevenPointsAndSamplesIt()
	{
		Fly("Bayport", "Northfield", "27");
		Obj<ApproachingVector>("Approach").wayPointPrefab = Prefab<MeshRenderer>("Marker");
		// The older vector builds its points over time, so the test polls for them for up to 200
		// s.
		for (int i = 0; i < 200 && !ApproachingVector.GPSPointsReady; i++) UnityHost.RunSeconds(1);
		Assert.True(ApproachingVector.GPSPointsReady);
		Near(End("Bayport", "09"), ApproachingVector.lstGPSPoints[0].pos);
		Near(End("Northfield", "18"), ApproachingVector.lstGPSPoints[6].pos);
		GameObject[] markers = Clones("Marker");
		// This vector keeps 10 markers, and the first one sits on the first sample.
		Assert.Equal(10, markers.Length);
		Near(ApproachingVector.lstPositions[0].pos, markers[0].transform.position, 0.01f);
		Assert.Empty(Errors);
	}

	[Fact]
	public void TargetMarkerShowsItsDistanceAndGrowsWithItWithinLimits()
	{
		Transform target = new GameObject("Target").transform;
		TextMesh label = Obj<TextMesh>("Label", target);
		label.text = "Lakeside";
		TargetSizeControll marker = Obj<TargetSizeControll>("Marker", target);
		// The label's distance is measured from this object, found by its name.
		Transform camera = new GameObject("0 - Camera TransparentFX").transform;
		UnityHost.RunSeconds(0.6f);
		// A quarter of distance / 100, within 10..200; kept when closer than 100.
		foreach (var (distance, scale) in new[] { (8000f, 20f), (100000f, 200f), (1000f, 10f), (50f, 10f) })
		{
			// (0, 0.6, 0.8) is a unit vector, so the camera sits exactly that distance away, and
			// the marker's forward must point along it.
			camera.position = new Vector3(0, 0.6f, 0.8f) * distance;
			UnityHost.RunSeconds(0.6f);
			// The distance is written with the current culture's thousands separator, as "N0"
			// gives.
			Assert.Equal("Lakeside\n" + distance.ToString("N0") + "m", label.text);
			Assert.Equal(scale, marker.transform.localScale.x, 3);
			Near(new Vector3(0, 0.6f, 0.8f), marker.transform.forward, 0.001f);
		}
		Assert.Equal(-5, label.transform.localPosition.y);
	}

	static RunwayLights Lights(string name, Transform parent = null)
	{
		RunwayLights lights = Obj<RunwayLights>(name, parent);
		// One lamp prefab serves for the plain, green and red lights, and the strobes have their
		// own.
		lights.light = lights.lightGreen = lights.lightRed = Prefab<Light>("Lamp");
		lights.lightBlink = Prefab<Light>("Strobe");
		return lights;
	}

	[Fact]
	public void RunwayLightsAreBuiltOnceTheAircraftExistsAndTheStrobesRunInTowardsTheRunway()
	{
		Fly("Bayport", "Northfield", "27");
		Transform airport = new GameObject("Airport lights").transform;
		RunwayLights lights = Lights("Runway lights", airport);
		// Only lights out of edit mode build themselves.
		lights.inEditMode = false;
		UnityHost.RunSeconds(0.25f);
		// 100 edge pairs, 98 centre lights, 2 x 46 threshold and end lights, 2 x 20 strobes; the
		// two lead strobes go to the parent.
		Assert.Equal(430, lights.transform.childCount);
		// The green bars outside the edge lines: landing at the threshold, takeoff at the far end.
		foreach (float z in new[] { 0f, 1485f })
			Assert.Equal(20, lights.transform.Cast<Transform>().Count(t => System.Math.Round(t.localPosition.z) == z && Mathf.Abs(t.localPosition.x) > 20));
		// The lights' own object plus the two lead strobes.
		Assert.Equal(3, airport.childCount);
		Assert.NotNull(lights.GetComponent<CombineChildren>());
		UnityHost.RunSeconds(0.1f);
		// The combiner is removed a tenth of a second later, and the lights component switches
		// itself off.
		Assert.Null(lights.GetComponent<CombineChildren>());
		Assert.False(lights.enabled);

		// The lead strobes step, each 0.05 s, from the outermost strobe in towards the runway.
		RunwayManager manager = lights.GetComponent<RunwayManager>();
		List<float> approach = new List<float> { 0 }, takeoff = new List<float> { 0 };
		// A z is added only when it differs from the last one recorded. The first 0 is only a seed
		// and is removed afterwards.
		void Record(List<float> zs, GameObject strobe) { float z = (float)System.Math.Round(strobe.transform.position.z); if (zs.Last() != z) zs.Add(z); }
		for (int i = 0; i < 60; i++, UnityHost.Step())
		{
			Record(approach, manager.blinkLight);
			Record(takeoff, manager.blinkTakeOffLight);
		}
		approach.RemoveAt(0);
		takeoff.RemoveAt(0);
		Assert.True(approach.Count > 21);
		for (int i = 1; i < approach.Count; i++)
		{
			// The approach strobe moves +3 m each step from -63 to -6, which is 20 places, then
			// wraps to -63. The takeoff strobe runs the other way, from 1548 down to 1491.
			Assert.Equal(approach[i - 1] == -6 ? -63 : approach[i - 1] + 3, approach[i]);
			Assert.Equal(takeoff[i - 1] == 1491 ? 1548 : takeoff[i - 1] - 3, takeoff[i]);
		}
		Assert.Empty(Errors);
	}

	[Fact]
	public void RunwayLightsWaitForAnAircraftAndStayOffInEditMode()
	{
		RunwayLights play = Lights("Play"), edit = Lights("Edit");
		play.inEditMode = false;
		UnityHost.RunSeconds(1);
		// With no aircraft in the scene nothing is built, even after a second.
		Assert.Equal(0, play.transform.childCount);
		Object.Instantiate(Resources.Load<GameObject>("Aircraft/Cessna172"));
		UnityHost.RunSeconds(0.3f);
		Assert.Equal(430, play.transform.childCount);
		Assert.Equal(0, edit.transform.childCount);
		// Edit-mode lights neither build nor add a runway manager.
		Assert.Null(edit.GetComponent<RunwayManager>());
	}

	[Fact]
	public void BlinkersFlashForATenthOfASecondAfterWaitThenEveryTime()
	{
		Light lamp = Obj<Light>("Lamp");
		lamp.gameObject.AddComponent<BlinkLight>();
		MeshRenderer quad = Obj<MeshRenderer>("Quad");
		BlinkQuad blinkQuad = quad.gameObject.AddComponent<BlinkQuad>();
		blinkQuad.wait = 1;
		blinkQuad.time = 3;
		// A blinker without a light must run without logging an error.
		Obj<BlinkLight>("No light");
		// The quad starts off, so the first check shows that it was switched on.
		quad.enabled = false;
		// (seconds to run, lamp on, quad on): the lamp at 2 and 4.1, the quad at 1 and 4.1.
		foreach (var (seconds, lampOn, quadOn) in new[] { (1.02f, true, true), (0.1f, true, false), (0.9f, true, false), (0.1f, false, false), (1.96f, false, false), (0.1f, true, true) })
		{
			UnityHost.RunSeconds(seconds);
			Assert.Equal(lampOn, lamp.enabled);
			Assert.Equal(quadOn, quad.enabled);
		}
		Assert.Empty(Errors);
	}

	[Fact]
	public void MinimapFollowsTheAircraftAndShowsClockEtaAndDistance()
	{
		Fly("Bayport", "Northfield", "27");
		Obj<NewApproachingVector>("Approach").wayPointPrefab = Prefab<MeshRenderer>("Marker");
		Camera camera = Obj<Camera>("Minimap Camera");
		// The top right quarter of the screen.
		camera.rect = new Rect(0.5f, 0.5f, 0.5f, 0.5f);
		MinimapEdge edge = camera.gameObject.AddComponent<MinimapEdge>();
		edge.currentCamera = camera;
		edge.guiTexture = camera.gameObject.AddComponent<GUITexture>();
		TGMinimap map = Obj<TGMinimap>("Minimap", camera.transform);
		map.mask = Place("Mask", Vector3.zero, map.transform);
		map.mask.SetActive(false);
		map.terrain = Place("MiniMapTerrain", Vector3.zero, map.transform);
		map.playerPin = Place("Player Pin", Vector3.zero, map.transform);
		map.waypointPin = Place("Airport Pin", Vector3.zero, map.terrain.transform);
		map.labelNGUIDistance = Obj<UILabel>("Distance", map.transform);
		UnityHost.RunSeconds(1.1f);

		Assert.True(map.mask.activeSelf);
		// The edge texture covers a quarter screen at 0, 0.
		Assert.Equal(new Rect(0, 0, Screen.width / 2, Screen.height / 2), edge.guiTexture.pixelInset);
		Assert.NotNull(map.terrain.GetComponent<LineRenderer>());
		// Standing still, the ETA is over an hour; at 100 m/s it is 200 s.
		Assert.Matches(@"^\d\d?:\d\d\nETA: --:--\n20024 m$", map.labelNGUIDistance.text);
		Aircraft aircraft = Find<Aircraft>();
		aircraft.rigidbody.velocity = new Vector3(0, 0, 100);
		UnityHost.RunSeconds(3);
		Assert.Matches(@"^\d\d?:\d\d\nETA: 3:20\n20024 m$", map.labelNGUIDistance.text);
		// On the New York box: start (-65878.53, 30910.68), size 84236.1 x 55597.45.
		Near(new Vector3(0.29394f, 0.05597f, -0.5f), map.terrain.transform.localPosition, 0.0001f);
		Near(new Vector3(-0.28207f, 0.30376f, 0.3f), map.waypointPin.transform.localPosition, 0.0001f);
		Assert.Equal(90, map.playerPin.transform.localEulerAngles.z, 2);
		Assert.Equal(10, map.transform.localPosition.z, 3);
		// 8423.61 m is a tenth of the box's 84236.1 m width, so the terrain's x moves by 0.1.
		aircraft.transform.position += new Vector3(8423.61f, 0, 0);
		UnityHost.RunSeconds(3);
		Near(new Vector3(0.39394f, 0.05597f, -0.5f), map.terrain.transform.localPosition, 0.0001f);
		Assert.Empty(Errors);
	}

	// The weather the menu chose (WEATHER) on a flight at 50 m/s: the cloud sets, the rain, the fog,
	// the sun's flare, and a turbulent camera at (0, 2, 0).
	static CloudManager Weather(int weather)
	{
		// A fixed seed makes the turbulence repeatable.
		Random.seed = 3;
		// The preference is set before the load so that the scene reads it.
		PlayerPrefs.SetInt(MissionCreator.WEATHER, weather);
		Fly("Bayport", "Northfield", "27");
		Obj<Light>("Sun Light").flare = new Flare();
		CloudManager clouds = Obj<CloudManager>("Clouds");
		GameObject[] sets = new[] { "Clear", "Some clouds", "Raining", "Storm", "Rain" }.Select(n => Place(n, Vector3.zero)).ToArray();
		// Every set starts inactive, so an active set shows what the weather turned on.
		foreach (GameObject set in sets) set.SetActive(false);
		clouds.wheatherClearSky = sets[0];
		clouds.wheatherSomeClouds = sets[1];
		clouds.wheatherRaining = sets[2];
		clouds.wheatherThunderStorm = sets[3];
		clouds.rain = sets[4];
		clouds.materialsToDarken = new[] { new Material((Shader)null), new Material((Shader)null) };
		// The camera rests at y = 2, so Jolts measures displacement from 2.
		Obj<Turbulence>("Camera").transform.localPosition = new Vector3(0, 2, 0);
		// One frame runs before the aircraft is given its 50 m/s.
		UnityHost.Step();
		Find<Aircraft>().rigidbody.velocity = new Vector3(0, 0, 50);
		return clouds;
	}

	// The camera's jolts in that time (counted into count) and the biggest.
	static float Jolts(float seconds, ref int count)
	{
		Transform camera = GameObject.Find("Camera").transform;
		float biggest = 0, last = 0;
		for (float t = 0; t < seconds; t += UnityHost.FrameTime)
		{
			UnityHost.Step();
			float jolt = Mathf.Abs(camera.localPosition.y - 2);
			// Only a move away from rest counts, so a run of displaced frames is one jolt.
			if (jolt > 0 && last == 0) count++;
			biggest = Mathf.Max(biggest, last = jolt);
		}
		return biggest;
	}

	[Fact]
	public void StormShowsItsCloudsRainAndFogWithoutSunFlareAndNoRainHigherThan9000()
	{
		CloudManager clouds = Weather(TimeOfTheDay.WHEATER_THUNDER_STORM);
		Assert.True(clouds.wheatherThunderStorm.activeSelf);
		Assert.False(clouds.wheatherClearSky.activeSelf || clouds.wheatherSomeClouds.activeSelf || clouds.wheatherRaining.activeSelf);
		Assert.True(clouds.rain.activeSelf);
		Assert.Null(GameObject.Find("Sun Light").GetComponent<Light>().flare);
		Assert.Equal(0.001f, RenderSettings.fogDensity, 6);   // a tenth of the scene's
		Assert.Equal(Color.white, RenderSettings.fogColor);
		Assert.All(clouds.materialsToDarken, m => Assert.Equal(new Color(50 / 255f, 50 / 255f, 50 / 255f), m.GetColor("_Emission")));
		Transform aircraft = Find<Aircraft>().transform;
		// 9001 m switches the rain off, while 9000 m keeps it on.
		aircraft.position = new Vector3(0, 9001, 0);
		UnityHost.RunSeconds(0.5f);
		Assert.False(clouds.rain.activeSelf);
		aircraft.position = new Vector3(0, 9000, 0);
		UnityHost.RunSeconds(0.5f);
		Assert.True(clouds.rain.activeSelf);
		// A second storm flight still gives 0.001, so the fog is not divided again.
		Weather(TimeOfTheDay.WHEATER_THUNDER_STORM);   // a second stormy flight: a tenth again
		Assert.Equal(0.001f, RenderSettings.fogDensity, 6);
	}

	[Fact]
	public void StormJoltsTheCameraOftenAndHard()
	{
		Weather(TimeOfTheDay.WHEATER_THUNDER_STORM);
		Transform camera = GameObject.Find("Camera").transform;
		UnityHost.RunSeconds(0.99f);
		Assert.NotEqual(new Vector3(0, 2, 0), camera.localPosition);
		UnityHost.RunSeconds(0.2f);
		// The first jolt ends by 1.19 s, with the camera back at rest.
		Assert.Equal(new Vector3(0, 2, 0), camera.localPosition);
		int count = 0;
		float biggest = Jolts(30, ref count);
		Assert.InRange(count, 15, 30);
		// A clear sky never gives more than 0.4.
		Assert.True(biggest > 0.4f);
		// Above 4000 ft a tenth.
		Find<Aircraft>().transform.position = new Vector3(0, 1300, 0);
		Assert.InRange(Jolts(20, ref count), 0.01f, 0.39f);
	}

	[Fact]
	public void ClearSkyKeepsTheSunFlareAndTheFogHasNoRainAndJoltsLittleAndNotStanding()
	{
		CloudManager clouds = Weather(TimeOfTheDay.WHEATER_CLEAR_SKY);
		int count = 0;
		Assert.InRange(Jolts(30, ref count), 0.05f, 0.4f);
		Assert.InRange(count, 2, 10);
		Assert.True(clouds.wheatherClearSky.activeSelf);
		Assert.False(clouds.wheatherThunderStorm.activeSelf || clouds.rain.activeSelf);
		Assert.NotNull(GameObject.Find("Sun Light").GetComponent<Light>().flare);
		Assert.Equal(0.01f, RenderSettings.fogDensity, 6);
		Assert.Equal(new Color(80 / 255f, 80 / 255f, 80 / 255f), clouds.materialsToDarken[0].GetColor("_Emission"));
		Find<Aircraft>().rigidbody.velocity = Vector3.zero;
		// Standing still, the camera never moves.
		Assert.Equal(0, Jolts(20, ref count));
	}

	// Scenery streaming: blank art at a place, and the names (less "zzz: ") of what was loaded.
	static void Art(string path, Vector3 position)
	{
		// The factory builds an unnamed blank object at the given place. The loader names the
		// clone.
		UnityHost.RegisterPrefab(path, () => Place("", position));
	}

	static string[] Loaded()
	{
		// Skip(1) drops the root itself, and Substring(5) removes "zzz: ". The names are sorted
		// ordinally so the comparison does not depend on the scene order.
		return GameObject.Find("LATE_LOADING").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name.Substring(5)).OrderBy(n => n, System.StringComparer.Ordinal).ToArray();
	}

	[Fact]
	public void SceneryLoadsTerrainAirportsAndBuildingsAsTheAircraftComesNear()
	{
		Fly("Bayport", "Lakeside", "27");
		// Half of 20000 is 10000 m for terrain, and a quarter is 5000 m for airports and items.
		Camera.main.farClipPlane = 20000;
		LoadingManager loading = Find<LoadingManager>();
		Transform pivots = loading.pivotTerrenoParent.transform;
		GameObject near = Place("Pivot_Terreno_1_2_3", new Vector3(9000, 0, 0), pivots), far = Place("Pivot_Terreno_1_2_4", new Vector3(30000, 0, 0), pivots);
		Art("NewTerrain/Terrain_1_2_3", new Vector3(1, 2, 3));
		loading.runways = new[] { Place("Runway_Lakeside", new Vector3(15000, 0, 0)) };
		loading.buildinsCenario = new[] { Place("Item_Tower", new Vector3(5000, 0, 0)), Place("Item_Mall", new Vector3(7000, 0, 0)) };
		Art("item_Tower", Vector3.zero);
		Art("item_Mall", Vector3.zero);
		UnityHost.RunSeconds(4.1f);

		// Terrain within half the far clip, airports and items within a quarter; lights after 3 s.
		Assert.Equal(new[] { "AIRPORTS_LIGHTS(Clone)", "Terrain_1_2_3(Clone)", "item_Tower(Clone)" }, Loaded());
		// A pivot is switched off once its terrain is loaded.
		Assert.False(near.activeSelf);
		Transform terrain = GameObject.Find("zzz: Terrain_1_2_3(Clone)").transform;
		Near(new Vector3(1, 2, 3), terrain.position, 0.001f);
		Assert.Equal(1, terrain.localScale.y);
		Find<Aircraft>().transform.position = new Vector3(11000, 1, 0);
		UnityHost.RunSeconds(2);
		Assert.Equal(new[] { "AIRPORTS_LIGHTS", "Buildings_Lakeside", "Runway_Lakeside", "Terrain_1_2_3", "Texture_Lakeside", "item_Mall", "item_Tower" }.Select(n => n + "(Clone)"), Loaded());
		Assert.False(loading.runways[0].activeSelf);
		Assert.True(far.activeSelf);
		Assert.Empty(Errors);
	}

	[Fact]
	public void EdgeTerrainTilesAreRemappedPlacedAndMirroredAndMissingAirportArtIsSkipped()
	{
		Fly("Bayport", "Lakeside", "27");
		Camera.main.farClipPlane = 20000;
		LoadingManager loading = Find<LoadingManager>();
		foreach (string tile in new[] { "5_3_1_Left", "5_3_1_Top", "5_2_1_copy" })
			Place("Pivot_Terreno_" + tile, new Vector3(2000, 0, 0), loading.pivotTerrenoParent.transform);
		foreach (string tile in new[] { "5_3_2", "5_3_1", "5_1_1" })
			Art("NewTerrain/Terrain_" + tile, new Vector3(1, 2, 3));
		loading.runways = new[] { Place("Runway_Nowhere", new Vector3(2000, 0, 0)) };
		UnityHost.RunSeconds(4.1f);

		// Left: 4th index mirrored (1 -> 2), x left of the map; Top: x and z beyond its edges;
		// copy: 3rd index mirrored (2 -> 1), z beyond the top; all upside down.
		float x = -63773.05f - 2 * 4211.805f;
		foreach (var (tile, position) in new[] { ("5_3_2", new Vector3(x, 2, 3)), ("5_3_1", new Vector3(x, 2, 29520.84f + 4 * 2779.873f)), ("5_1_1", new Vector3(1, 2, 29520.84f + 2 * 2779.873f)) })
		{
			Transform terrain = GameObject.Find("zzz: Terrain_" + tile + "(Clone)").transform;
			Near(position, terrain.position, 0.01f);
			Assert.Equal(-1, terrain.localScale.y);
		}
		Assert.False(loading.runways[0].activeSelf);
		// The three terrains and the airport lights. The runway's art is missing, so it is skipped
		// without an error.
		Assert.Equal(4, Loaded().Length);
		Assert.Empty(Errors);
	}

	[Fact]
	public void OldLoaderClonesQueuedObjectsWithinTheirDistance()
	{
		Object.Instantiate(Resources.Load<GameObject>("Aircraft/Cessna172"));
		LoadingLate late = Obj<LoadingLate>("Loading late");
		// One frame lets the loader start before anything is queued.
		UnityHost.Step();
		GameObject far = Place("Far", new Vector3(30000, 0, 0));
		late.toLoadQuadsTerrentos.AddRange(new[] { Place("Near", new Vector3(20000, 0, 0)), far });
		late.toLoadLate.Add(Place("Late", Vector3.zero));
		UnityHost.RunSeconds(1);
		Assert.NotNull(GameObject.Find("000:  Near(Clone) (UnityEngine.GameObject)"));
		// The object 30000 m away stays queued.
		Assert.Equal(new object[] { far }, late.toLoadQuadsTerrentos.ToArray());
		UnityHost.RunSeconds(2);
		Assert.NotNull(GameObject.Find("000:  Late(Clone) (UnityEngine.GameObject)"));
	}

	[Fact]
	public void BuildingsColliderFollowsTheAircraft()
	{
		Fly("Bayport", "Lakeside", "27");
		BuildingsManager buildings = Obj<BuildingsManager>("Buildings");
		// The collider sphere takes this layer.
		buildings.gameObject.layer = 14;
		buildings.airportsPositionsPublic = new[] { GameObject.Find("Lakeside") };
		buildings.cutDistanceFromAirportPublic = 750;
		UnityHost.RunSeconds(0.25f);
		// The public fields are copied into statics, with airports turned into their positions.
		Assert.Equal(new[] { new Vector3(15000, 0, 0) }, BuildingsManager.airportsPositions);
		Assert.Equal(750, BuildingsManager.cutDistanceFromAirport);
		GameObject sphere = GameObject.Find("Building Colisor");
		Assert.Equal(5000, sphere.GetComponent<SphereCollider>().radius);
		Assert.False(sphere.GetComponent<Rigidbody>().useGravity);
		Assert.Equal(14, sphere.layer);
		Find<Aircraft>().transform.position = new Vector3(100, 200, 300);
		UnityHost.RunSeconds(1);
		Assert.Equal(new Vector3(100, 200, 300), sphere.transform.position);
	}

	[Fact]
	public void TerrainManagerPlacesItsTilesFromFiveSecondsOnOneASecond()
	{
		Transform world = new GameObject("World").transform;
		Obj<TerrainManager>("Terrain", world).terreno = new[] { Prefab<MeshRenderer>("Tile A"), Prefab<MeshRenderer>("Tile B"), Prefab<MeshRenderer>("Tile C") };
		// The manager itself is child 1. The first tile comes at 5 s and one more each second
		// after that, stopping at three.
		foreach (var (seconds, count) in new[] { (4.9f, 1), (0.2f, 2), (2f, 4), (3f, 4) })
		{
			UnityHost.RunSeconds(seconds);
			Assert.Equal(count, world.childCount);
		}
		Assert.Equal(new[] { "Terrain", "Tile A(Clone)", "Tile B(Clone)", "Tile C(Clone)" }, Enumerable.Range(0, 4).Select(i => world.GetChild(i).name));
		Assert.Empty(Errors);
	}

	[Fact]
	public void WorldBuilderLoadsQueuedTilesNewestFirstAndWidensTheCamera()
	{
		Camera camera = Obj<Camera>("Game Camera");
		camera.gameObject.AddComponent<TGGameCamera>().gameCamera = camera;
		WBInstantiate builder = Obj<WBInstantiate>("World Builder");
		Prefab<MeshRenderer>("Tile A");
		Prefab<MeshRenderer>("Tile B");
		UnityHost.Step();
		Transform root = camera.transform;
		// Tiles are only queued here, and the newest queued tile, B, loads first.
		GameObject a = builder.InstantiateNewTerrain(root, "WorldTests/Tile A");
		builder.InstantiateNewTerrain(root, "WorldTests/No such tile");
		GameObject b = builder.InstantiateNewTerrain(root, "WorldTests/Tile B");
		UnityHost.Step();
		Assert.Equal("Tile B(Clone)", b.transform.GetChild(0).name);
		Assert.Equal(0, a.transform.childCount);
		// The queued path with no prefab is dropped, and A loads next.
		UnityHost.RunFrames(2);   // the tile without art is passed over
		Assert.Equal("Tile A", a.transform.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.name);
		Assert.Equal(1300, camera.farClipPlane);
		UnityHost.RunFrames(200);
		// The far clip starts at 1300 and reaches 20000 within 200 frames.
		Assert.Equal(20000, camera.farClipPlane);
	}

	[Fact]
	public void BuildingTriggerGridIsTwentyByTwentyZones()
	{
		MeshCreator creator = Obj<MeshCreator>("Buildings");
		creator.gameObject.layer = 12;
		creator.listOfMaterials = new[] { new Material((Shader)null) };
		UnityHost.Step();
		// The material list is shared through a static after the first frame.
		Assert.Same(creator.listOfMaterials, CreateMesh.listOfMaterials);
		UnityHost.RunSeconds(1);
		Assert.Equal(400, creator.transform.childCount);
		for (int i = 0; i < 400; i++)
		{
			Transform zone = creator.transform.GetChild(i);
			// Zone i lies in column i / 20 and row i % 20. For example, zone 21 is at (4211.8, 0,
			// 2779.88).
			Near(new Vector3(i / 20 * 4211.8f, 0, i % 20 * 2779.88f), zone.localPosition, 0.1f);
			Assert.True(zone.GetComponent<BoxCollider>().isTrigger && zone.GetComponent<PivotColision>() != null && zone.gameObject.layer == 12);
			Assert.Equal(new Vector3(4211.8f, 0, 2779.88f), zone.GetComponent<BoxCollider>().size);
		}
	}
}
