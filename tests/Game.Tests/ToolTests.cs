using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Simulated traffic and the editor and offline tools.
public class ToolTests : GameTest
{
	/// <summary>
	/// The parent is set before the position, so the position given is in world space. With the
	/// default, objects sit at the origin.
	/// </summary>
	internal static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// Compares by distance with a default of 0.01. The message shows both vectors when the
		// check fails.
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", was " + actual);
	}

	static BuildingPersist B(float x, float y, float z)
	{
		// Only the three scales are set. They are all the merge test needs.
		return new BuildingPersist { scaleX = x, scaleY = y, scaleZ = z };
	}

	[Fact]
	public void OnlineTrafficSpawnsLabelledPlanesAfterASecondThatFlyBetweenAirports()
	{
		// Each model is registered under "AircraftOnline/" + model with a TextMesh label child,
		// which the controller must find when it spawns planes.
		foreach (string model in new[] { "Cessna", "Jumbo" })
			UnityHost.RegisterPrefab("AircraftOnline/" + model, () =>
			{
				OnlineAircraft plane = Obj(model).AddComponent<OnlineAircraft>();
				plane.aircraftSpeed = 200;
				plane.aircraftRotationSpeed = 10;
				plane.defaultAltitude = 1000;
				plane.label = Obj("Label", plane.transform).AddComponent<TextMesh>();
				return plane.gameObject;
			});
		// Three airports: A at the origin, B 5000 along x and C 5000 along z.
		Transform[] airports = { Obj("A").transform, Obj("B", null, new Vector3(5000, 0, 0)).transform, Obj("C", null, new Vector3(0, 0, 5000)).transform };
		OnlineAircraftController traffic = Obj("Traffic").AddComponent<OnlineAircraftController>();
		traffic.listOfAirports = airports;
		traffic.listOfAircrafts = new[] { "Cessna", "Jumbo" };
		// Four labels separated by CRLF. The regex below allows only the first three, each with an
		// optional suffix of an underscore and one to three digits.
		traffic.labelList = TextAssetOf("TG101\r\nTG202\r\nTG303\r\nTG404");

		// Nothing exists at 0.9 s. The stepping loop then stops at the first frame with planes, or
		// at 2 s.
		UnityHost.RunSeconds(0.9f);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<OnlineAircraft>());
		OnlineAircraft[] planes;
		while ((planes = UnityEngine.Object.FindObjectsOfType<OnlineAircraft>()).Length == 0 && Time.time < 2) UnityHost.Step();
		// The first planes appear between 1 s and 1.05 s, and three or four of them.
		Assert.InRange(Time.time, 1f, 1.05f);
		Assert.InRange(planes.Length, 3, 4);
		foreach (OnlineAircraft plane in planes)
		{
			// Above the first or second airport (never the last), labelled in red from the list's first lines.
			Assert.Contains(airports.Take(2), a => Vector3.Distance(a.position + Vector3.up * 1000, plane.transform.position) < 1);
			Assert.Matches(new Regex("^TG(101|202|303)(_\\d{1,3})?$"), plane.label.text);
			Assert.Equal(Color.red, plane.label.color);
			Assert.NotNull(plane.target);
		}

		OnlineAircraft first = planes[0];
		Transform target = first.target;
		// Steps at most 5000 times, until the first plane picks a new target.
		for (int i = 0; i < 5000 && first.target == target; i++) UnityHost.Step();
		Assert.NotSame(target, first.target);
		// It changes target within 60 units of the point 1000 above the old one.
		Assert.True(Vector3.Distance(first.transform.position, target.position + Vector3.up * 1000) < 60);
		Assert.Empty(Errors);
	}

	[Fact]
	public void InspectorFlagToolsRunOnceWhenTheirFlagIsSet()
	{
		GameObject tower = Obj("Tower"), mast = Obj("Mast", null, new Vector3(10, 0, 10));
		AdjustForward adjust = tower.AddComponent<AdjustForward>();
		adjust.other = mast.transform;
		// Setting Execute makes the tool act on one of the next frames. The component then removes
		// itself.
		adjust.Execute = true;

		CalculateDistance distance = Obj("Ruler").AddComponent<CalculateDistance>();
		distance.t1 = Obj("P1", null, new Vector3(3, 0, 0)).transform;
		distance.t2 = Obj("P2", null, new Vector3(0, 0, -4)).transform;
		// The test supplies the lists, and the tool appends one entry per run to each.
		distance.resultCache = new System.Collections.Generic.List<float>();
		distance.deltaX = new System.Collections.Generic.List<float>();
		distance.deltaY = new System.Collections.Generic.List<float>();
		distance.deltaZ = new System.Collections.Generic.List<float>();
		distance.Execute = true;

		GameObject block = Obj("Block");
		Obj("Building_01", block.transform);
		Obj("Building_02", block.transform);
		RenameAllChildren rename = block.AddComponent<RenameAllChildren>();
		rename.toSearch = "Building";
		rename.toWrite = "House";
		rename.Execute = true;
		UnityHost.RunFrames(2);

		// The tower at the origin and the mast at (10, 0, 10) are turned to face each other along
		// the diagonal.
		Near(new Vector3(1, 0, 1).normalized, tower.transform.forward);
		Near(new Vector3(-1, 0, -1).normalized, mast.transform.forward);
		Assert.Null(tower.GetComponent<AdjustForward>());
		// From (3, 0, 0) to (0, 0, -4) the distance is 5, the 3-4-5 triangle.
		Assert.Equal(new[] { 5f }, distance.resultCache);
		Assert.Equal(new[] { 3f }, distance.deltaX);
		Assert.Equal(new[] { -4f }, distance.deltaZ);
		// The cache is only emptied on a later frame. It still holds 5 until the Step below.
		distance.ClearCache = true;
		Assert.Equal(new[] { "House_01", "House_02" }, block.transform.Cast<Transform>().Select(t => t.name));

		// With an empty search text, toWrite is put in front of each child's name.
		rename.toSearch = "";
		rename.toWrite = "Old";
		rename.Execute = true;
		UnityHost.Step();
		Assert.Empty(distance.resultCache);
		Assert.Equal(new[] { "OldHouse_01", "OldHouse_02" }, block.transform.Cast<Transform>().Select(t => t.name));
		Assert.Empty(Errors);
	}

	[Fact]
	public void GuiToolsFilterBuildingsAndSetTheGrandchildrensMaterial()
	{
		GameObject city = Obj("City");
		// Children A, A, B and C. Index 2 is B, which gets one child, and index 3 is C, which gets
		// two. Neither A gets any.
		foreach (string name in new[] { "A", "A", "B", "C" }) Obj(name, city.transform);
		Obj("Roof", city.transform.GetChild(2));
		Obj("Roof", city.transform.GetChild(3));
		Obj("Door", city.transform.GetChild(3));
		Obj("Filter").AddComponent<BuildingsFilter>().parent = city.transform;

		GameObject street = Obj("Street");
		MeshRenderer wall = Obj("Wall", Obj("House", street.transform).transform).AddComponent<MeshRenderer>();
		MeshRenderer window = Obj("Window", wall.transform).AddComponent<MeshRenderer>();
		SetMaterial setter = street.AddComponent<SetMaterial>();
		setter.emptyMaterial = new Material(Shader.Find("Diffuse"));
		// Both GUI buttons are pressed, and one Step then runs the GUI pass that handles them.
		UnityHost.ClickGui("Filter Buildings");
		UnityHost.ClickGui("Filter Incompleted\nand Duplicated\nBuildings");
		UnityHost.Step();

		// The duplicate name and the one-child building go; the first of a run stays.
		Assert.Equal(new[] { "A", "C" }, city.transform.Cast<Transform>().Select(t => t.name));
		// Only the street's grandchild, the Wall, gets the empty material. The Window below it
		// keeps its own.
		Assert.Same(setter.emptyMaterial, wall.sharedMaterial);
		Assert.NotSame(setter.emptyMaterial, window.sharedMaterial);
		Assert.Empty(Errors);
	}

	[Fact]
	public void SceneToolsPrepareModelsMaterialsBonesAndLayersAtStart()
	{
		GameObject hangar = Obj("Hangar");
		GameObject craft = Obj("Plane", hangar.transform);
		Aircraft aircraft = craft.AddComponent<Aircraft>();
		craft.AddComponent<AircraftInfo>();
		GameObject model = Obj("Model", craft.transform);
		GameObject jet = Obj("Jet", model.transform);
		jet.AddComponent<JetEngineManager>();
		model.SetActive(false);
		// The tool handles each listed aircraft at start.
		Obj("Tool").AddComponent<DisableUnityFSFromPrefab>().lstAircraft = new[] { aircraft };

		ListMaterialType lister = Obj("Lister").AddComponent<ListMaterialType>();
		// The materials are named M0, M1 and M2 after their index, so the log shows which shaders
		// count as cutout.
		lister.materialList = new[] { "Transparent/Cutout/Diffuse", "Nature/Tree Leaves", "Diffuse" }
			.Select((shader, i) => new Material(Shader.Find(shader)) { name = "M" + i }).ToArray();

		GameObject rig = Obj("Rig");
		// The renderer of the child named Left_BONE is turned off, while the Wing's renderer stays
		// on.
		MeshRenderer bone = Obj("Left_BONE", rig.transform).AddComponent<MeshRenderer>();
		MeshRenderer wing = Obj("Wing", rig.transform).AddComponent<MeshRenderer>();
		rig.AddComponent<RemoveMeshFromBones>();

		GameObject ui = Obj("UI");
		// The UI root's layer 5 is copied at start to every object below it.
		ui.layer = 5;
		GameObject panel = Obj("Panel", ui.transform), label = Obj("Label", panel.transform);
		ui.AddComponent<ChangeChildrenLayers>();

		// One Step runs the Start of every tool. The console is captured for the material list.
		string log = Logged(() => UnityHost.Step());
		// The model is moved out from under the aircraft to the hangar and switched on. Its jet
		// child is switched off, and the Aircraft component is disabled.
		Assert.Same(hangar.transform, model.transform.parent);
		Assert.True(model.activeSelf);
		Assert.False(jet.activeSelf);
		Assert.False(aircraft.enabled);
		Assert.Contains("material CUTOUT M0", log);
		Assert.Contains("material CUTOUT M1", log);
		Assert.DoesNotContain("material CUTOUT M2", log);
		Assert.False(bone.enabled);
		Assert.True(wing.enabled);
		Assert.Equal(5, panel.layer);
		Assert.Equal(5, label.layer);
		// The layers are copied once only.
		label.layer = 0;
		// A later change to a child's layer is not undone, because the copy runs once only.
		UnityHost.Step();
		Assert.Equal(0, label.layer);
		Assert.Empty(Errors);
	}

	[Fact]
	public void MeshCreatorMergesBandFilesIntoTileFilesOfTheLargest300()
	{
		ArrayList small = new ArrayList();
		for (int i = 0; i < 300; i++) small.Add(B(1, 1, 1));
		// Two band files of zone 7, named by their range. Together they hold 303 buildings against
		// the 300 that a tile keeps.
		new FileSerializableManager("OSM-7.xml_00_10.dat").saveFile(small);
		new FileSerializableManager("OSM-7.xml_50_70.dat").saveFile(new ArrayList { B(2, 2, 2), B(600, 1, 1), B(10, 10, 10) });

		// With createByArea set, the tool merges the band files within the 1.1 s run below.
		Obj("Buildings").AddComponent<MeshCreator>().createByArea = true;
		UnityHost.RunSeconds(1.1f);

		ArrayList tile = new FileSerializableManager("7.bytes").loadFile();
		Assert.Equal(300, tile.Count);
		// The tile begins with the 10 cube and then the 2 cube, and its last entry is a unit cube.
		Assert.Equal(10f, ((BuildingPersist)tile[0]).scaleX);
		Assert.Equal(2f, ((BuildingPersist)tile[1]).scaleX);
		Assert.Equal(1f, ((BuildingPersist)tile[299]).scaleX);
		// Only zone 7 had band files, so no tile 6 is written.
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "6.bytes")));
		Assert.Empty(Errors);
	}

	[Fact]
	public void MissionGeneratorWritesAMissionFileThatLoadsBack()
	{
		// Runway names are split at the dash: "09-27" gives top "09" and down "27".
		GameObject host = Obj("Generator");
		foreach (var (name, position, runway) in new[] { ("Bayport", Vector3.zero, "09-27"), ("Lakeside", new Vector3(15000, 0, 0), "13-31"), ("Northfield", new Vector3(0, 0, 20000), "18-36") })
			Obj(name, host.transform, position).AddComponent<Airport>().runways = new[] { new Runway { top = runway.Substring(0, 2), down = runway.Substring(3) } };
		// Airliners and freighters take off from a large airport only.
		host.transform.Find("Bayport").GetComponent<Airport>().porte = Airport.airportSize.aeroportoInternacional;
		// Setting generateMissionFile writes missions.json.txt to persistentDataPath on the next
		// Step.
		MissionGenerator generator = host.AddComponent<MissionGenerator>();
		generator.generateMissionFile = true;
		try
		{
			UnityHost.Step();
			// The list is cached, so it is cleared before each load. The first load reads the
			// shipped file, to compare names, prices and groups.
			MissionGenerator.lstMissionPlanes = null;
			generator.missionJSON = Resources.Load<TextAsset>("missions.json");
			MissionPlane[] shipped = MissionGenerator.loadMissionFile().Cast<MissionPlane>().ToArray();
			generator.missionJSON = TextAssetOf(File.ReadAllText(Path.Combine(Application.persistentDataPath, "missions.json.txt")));
			MissionGenerator.lstMissionPlanes = null;
			ArrayList planes = MissionGenerator.loadMissionFile();

			// Every aircraft prefab, in the order of its index, with its name, price and group as the
			// shipped file has them and 20 missions between two airports.
			string[] prefabs = typeof(InAppManager).GetFields().Where(f => f.Name.StartsWith("PREFAB_NAME_")).Select(f => (string)f.GetValue(null)).ToArray();
			// The generated planes follow the order of the PREFAB_NAME_ fields that reflection
			// returns here.
			Assert.Equal(prefabs, planes.Cast<MissionPlane>().Select(p => p.prefabName));
			foreach (MissionPlane plane in planes)
			{
				MissionPlane file = shipped.Single(p => p.prefabName == plane.prefabName);
				Assert.Equal((file.name, file.price, file.group), (plane.name, plane.price, plane.group));
				Assert.Equal(20, plane.missions.Count);
				foreach (Mission mission in plane.missions)
				{
					Transform start = host.transform.Find(mission.aeroportoInicial), finish = host.transform.Find(mission.aeroportoFinal);
					Assert.NotSame(start, finish);
					// The distance is stored as text, truncated to an integer. For example,
					// Bayport to Lakeside gives "15000".
					Assert.Equal(((int)Vector3.Distance(start.position, finish.position)).ToString(), mission.missionDistance);
					// takeoffRunway is an index into the start airport's runways. The direction
					// must name one of that runway's ends.
					Runway runway = start.GetComponent<Airport>().runways[int.Parse(mission.takeoffRunway)];
					Assert.Contains(mission.direction, new[] { runway.top, runway.down });
					Assert.True(int.Parse(mission.reward) >= 150);
				}
			}
			Assert.Empty(Errors);
		}
		finally { MissionGenerator.lstMissionPlanes = null; }
	}

	[Fact]
	public void LookLatLonTurnsAndMovesTheMainCameraToAPoint()
	{
		// The terrain covers longitudes 10 to 11 and latitudes 50 to 51 on a 1000 × 1000 item. The
		// camera starts at (500, 100, -500).
		RealWorldTerrainContainer container = Obj("Terrain").AddComponent<RealWorldTerrainContainer>();
		container.leftLongitude = 10;
		container.rightLongitude = 11;
		container.bottomLatitude = 50;
		container.topLatitude = 51;
		Obj("Item", container.transform).AddComponent<RealWorldTerrainItem>().size = new Vector3(1000, 0, 1000);
		GameObject camera = Obj("Main Camera", null, new Vector3(500, 100, -500));
		camera.AddComponent<Camera>();
		camera.tag = "MainCamera";

		RealWorldTerrainExtLookLatLon.LookTo(10.5f, 50.5f);
		// The point at 10.5 and 50.5 is the centre, (500, 0, 500), so the view direction is (0,
		// -100, 1000).
		Near(new Vector3(0, -100, 1000).normalized, camera.transform.forward);
		RealWorldTerrainExtLookLatLon.LookTo(12f, 50.5f);
		// Longitude 12 lies outside the terrain, and the camera keeps its previous direction.
		Near(new Vector3(0, -100, 1000).normalized, camera.transform.forward);
		RealWorldTerrainExtLookLatLon.MoveTo(10.5f, 50.5f, 200, 50);
		// MoveTo with 200 and 50 puts the camera 200 south of the centre and 50 up, which is (500,
		// 50, 300), looking down along (0, -50, 200).
		Near(new Vector3(500, 50, 300), camera.transform.position);
		Near(new Vector3(0, -50, 200).normalized, camera.transform.forward);
	}
}

// The small visual and UI behaviours.
public class BehaviourTests : GameTest
{
	/// <summary>
	/// Reuses the ToolTests helper, without a parent or a position.
	/// </summary>
	static GameObject Obj(string name) { return ToolTests.Obj(name); }

	[Fact]
	public void SpinnersAndMoverMoveTheirObjectsEveryFrame()
	{
		RotateSimple spinner = Obj("Propeller").AddComponent<RotateSimple>();
		GameObject car = Obj("Car");
		// With the car turned 90° about y, its local z points along world x.
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		car.AddComponent<Mover>().pos = new Vector3(0, 0, 2);
		RotateObject sway = Obj("Balloon").AddComponent<RotateObject>();
		sway.y = true;
		sway.speed = 20;
		// A fixed seed makes the balloon's random sway the same on each run.
		UnityEngine.Random.seed = 3;

		string log = Logged(() => UnityHost.RunFrames(10));
		// 100 degrees a second about x, for 0.2 s; 2 units a frame along the local z, logged each frame.
		Assert.True(Vector3.Angle(Quaternion.Euler(20, 0, 0) * Vector3.up, spinner.transform.up) < 0.01f);
		// Ten frames at 2 units each along local z leave the car at x = 20.
		Assert.True(Vector3.Distance(new Vector3(20, 0, 0), car.transform.position) < 0.001f);
		// The mover logs its position each frame, so the final (20, 0, 0) appears in the captured
		// output.
		Assert.Contains("(20.0, 0.0, 0.0)", log);

		// The balloon sways about y both ways, never faster than speed degrees a second.
		bool left = false, right = false;
		// 800 steps at 0.02 s is 16 s of sway.
		for (int i = 0; i < 800; i++)
		{
			float before = sway.transform.eulerAngles.y;
			UnityHost.Step();
			// Wraps the change in angle into -180 to 180. For example, from 359.9 to 0.1 gives
			// (0.2 + 540) % 360 - 180 = 0.2.
			float step = (sway.transform.eulerAngles.y - before + 540) % 360 - 180;
			// A speed of 20° a second at a 0.02 s step allows at most 0.4° per step, plus a small
			// tolerance.
			Assert.True(Mathf.Abs(step) <= 20 * 0.02f + 0.001f);
			left |= step < -0.01f;
			right |= step > 0.01f;
		}
		Assert.True(left && right);
		// The sway is only about y, so the balloon's up axis stays vertical.
		Assert.True(Vector3.Angle(Vector3.up, sway.transform.up) < 0.01f);
		Assert.Empty(Errors);
	}

	[Fact]
	public void BlinkerGifAndDebugLabelShowTheirText()
	{
		MeshRenderer text = Obj("Blink").AddComponent<MeshRenderer>();
		// With a 0.5 s interval the text is hidden after 0.51 s and shown again after 1.01 s.
		text.gameObject.AddComponent<TextMeshBlinker>().interval = 0.5f;
		GifScript gif = Obj("Gif").AddComponent<GifScript>();
		gif.toChange = Obj("Frame").AddComponent<UISprite>();
		gif.qtde = 3;
		GameObject debug = Obj("Debug");
		// The object is inactive while it is wired up, so the label already has its text field
		// when it is activated.
		debug.SetActive(false);
		debug.AddComponent<DebugLabel>().textMesh = debug.AddComponent<GUIText>();
		debug.SetActive(true);

		UnityHost.RunSeconds(0.51f);
		Assert.False(text.enabled);
		UnityHost.RunSeconds(0.5f);
		Assert.True(text.enabled);
		string[] frames = new string[3];
		for (int i = 0; i < 3; i++)
		{
			// Sampled at 2, 5 and 8 seconds, the sprite names run 1, 2 and then back to 0, the
			// three frames of qtde.
			UnityHost.RunSeconds(i == 0 ? 2 : 3);
			frames[i] = gif.toChange.spriteName;
		}
		Assert.Equal(new[] { "1", "2", "0" }, frames);
		Assert.Contains("OpenURL: http://www.game-site.example/mobile.html", Logged(gif.openURL));

		// printLabel appends: the two calls make "alt 1000".
		DebugLabel.printLabel("alt ");
		DebugLabel.printLabel("1000");
		// The debug object must survive a scene load, and its text with it.
		UnityHost.LoadFirstScene("LoginScene");
		Assert.NotNull(GameObject.Find("Debug"));
		Assert.Equal("alt 1000", debug.GetComponent<GUIText>().text);
		Assert.Empty(Errors);
	}

	[Fact]
	public void BannerClicksItsButtonsInTurnAndButtonsSetLocksAndSelections()
	{
		GameObject[] targets = { Obj("Pack0"), Obj("Pack1"), Obj("Pack2") };
		BuyPackBanner banner = Obj("Banner").AddComponent<BuyPackBanner>();
		banner.listOfButtons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Button 0 sets its target inactive, while buttons 1 and 2 set theirs active. At first
			// only Pack0 is shown.
			UIButtonActivate button = Obj("Button" + i).AddComponent<UIButtonActivate>();
			button.target = targets[i];
			button.state = i > 0;
			targets[i].SetActive(i == 0);
			banner.listOfButtons[i] = button.gameObject;
		}
		bool[][] seen = new bool[4][];
		for (int s = 0; s < 4; s++)
		{
			// The first tick comes just after 1 s, and the next ones every second.
			UnityHost.RunSeconds(s == 0 ? 1.05f : 1);
			seen[s] = targets.Select(t => t.activeSelf).ToArray();
		}
		// Ticks hit buttons 1, 2, 0, 1: each sets its target to its state (button 0 hides Pack0).
		Assert.Equal(new[] { true, true, false }, seen[0]);
		// After the tick on button 0, Pack0 is hidden. The tick on button 1 that follows changes
		// nothing more.
		Assert.Equal(new[] { true, true, true }, seen[1]);
		Assert.Equal(new[] { false, true, true }, seen[2]);
		Assert.Equal(seen[2], seen[3]);

		GameObject slot = Obj("Slot");
		GameObject background = Obj("LockedBackground"), marker = Obj("Selection");
		slot.AddComponent<LockedButton>().lockedBackground = background;
		slot.AddComponent<SelectButton>().selectionIndicator = marker;
		// The slot's components react to these messages by showing or hiding the background and
		// the selection marker.
		slot.SendMessage("lockButton");
		slot.SendMessage("deselected");
		Assert.True(background.activeSelf);
		Assert.False(marker.activeSelf);
		slot.SendMessage("unlockButton");
		slot.SendMessage("selected");
		Assert.False(background.activeSelf);
		Assert.True(marker.activeSelf);
		Assert.Empty(Errors);
	}

	[Fact]
	public void PathFollowerTravelsItsPathAndTakesTheOtherOnComplete()
	{
		foreach (var (name, end) in new[] { ("RavenPath01", new Vector3(10, 0, 0)), ("RavenPath02", new Vector3(10, 0, 10)) })
		{
			iTweenPath path = Obj(name).AddComponent<iTweenPath>();
			path.pathName = name;
			// The second path starts where the first one ends, at (10, 0, 0).
			path.nodes.Add(name == "RavenPath01" ? Vector3.zero : new Vector3(10, 0, 0));
			path.nodes.Add(end);
		}
		GameObject raven = Obj("Raven");
		raven.transform.position = new Vector3(0, 5, 0);
		iTweenPathFollow follow = raven.AddComponent<iTweenPathFollow>();
		follow.pathName = "RavenPath01";
		// The path takes 1 s, and the callback switches the follower to the other path when it
		// completes.
		follow.timePath = 1;
		follow.enableCallback = true;

		UnityHost.RunSeconds(0.5f);
		// The start position is taken before moving, and compared as text to avoid exact float
		// equality.
		Assert.Equal(new Vector3(0, 5, 0).ToString(), follow.startPosition.ToString());
		// Halfway through the 1 s path, x is about 5.
		Assert.InRange(raven.transform.position.x, 4.5f, 5.5f);
		UnityHost.RunSeconds(1);
		Assert.Equal("RavenPath02", follow.pathName);
		// After 1.5 s, the second path is half done: x holds at 10 while z is near 5.
		Assert.Equal(10f, raven.transform.position.x, 3);
		Assert.InRange(raven.transform.position.z, 3f, 7f);
		Assert.Empty(Errors);
	}
}
