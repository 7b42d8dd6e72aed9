// The scenes and aircraft prefabs of the game, built in code (the sources came without them): each
// scene has only the objects, components and inspector fields that its scripts read; art is blank.
using System;
using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;

public static class Scenes
{
	// The airports of the mission file, placed as its distances say, with their runways ("top-down").
	static readonly (string Name, Vector3 Position, string[] Runways)[] airports =
	{
		("Bayport", new Vector3(0, 0, 0), new[] { "09-27", "04-22" }),
		("Lakeside", new Vector3(15000, 0, 0), new[] { "13-31" }),
		("Northfield", new Vector3(0, 0, 20000), new[] { "18-36" }),
	};

	public static void Register()
	{
		UnityHost.RegisterScene("Splash", () => Obj<SplashController>("Splash"));
		UnityHost.RegisterScene("Loading", Loading);
		UnityHost.RegisterScene("MainMenu", MainMenu);
		UnityHost.RegisterScene("Tutorial", Tutorial);
		UnityHost.RegisterScene("GameScene", GameScene);
		UnityHost.RegisterScene("LoginScene", LoginScene);
		string[] prefabs = typeof(InAppManager).GetFields().Where(f => f.Name.StartsWith("PREFAB_NAME_")).Select(f => (string)f.GetValue(null)).ToArray();
		for (int i = 0; i < prefabs.Length; i++)
		{
			string name = prefabs[i];
			int index = i;
			UnityHost.RegisterPrefab("Aircraft/" + name, () => AircraftPrefab(name, index));
		}
		// The scenery that LoadingManager loads for an airport, and the airport lights: blank art.
		foreach (var airport in airports)
			foreach (string art in new[] { "Texture/Texture_", "Runway/Runway_", "Buildings/Buildings_" })
				UnityHost.RegisterPrefab(art + airport.Name, () => new GameObject());
		UnityHost.RegisterPrefab("AIRPORTS_LIGHTS", () => new GameObject());
	}

	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	static T Obj<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// An NGUI button whose click runs target.handler, as a scene wires it; named after the handler
	// ("onButtonFlyNowClicked": "ButtonFlyNow") unless a name is given.
	static UIButton Button(MonoBehaviour target, string handler, Transform parent, string name = null)
	{
		UIButton button = Obj<UIButton>(name ?? (handler.StartsWith("on") ? handler.Substring(2) : handler).Replace("Clicked", ""), parent);
		EventDelegate.Add(button.onClick, (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), target, handler));
		return button;
	}

	static void MainCamera()
	{
		Obj("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
	}

	static void Loading()
	{
		LoadingScene loading = Obj<LoadingScene>("Loading");
		loading.completion = Obj<TextMesh>("Completion", loading.transform);
		loading.completionBar = Obj("CompletionBar", loading.transform);
		loading.ajaxLoading = Obj("AjaxLoading", loading.transform).transform;
	}

	static void MainMenu()
	{
		Obj<MissionGenerator>("MissionGenerator").missionJSON = Resources.Load<TextAsset>("missions.json");
		// The store and ads objects keep themselves across scenes (DontDestroyOnLoad): made on the
		// first visit only.
		if (GameObject.Find("Unibill") == null)
		{
			GameObject unibill = Obj("Unibill");
			unibill.AddComponent<UnibillController>();
			unibill.AddComponent<InAppManager>();
			unibill.AddComponent<AircraftPurchaseController>();
			unibill.AddComponent<TGMediation>();
		}
		Camera ui = Obj<Camera>("UI Camera"), purchase = Obj<Camera>("PurchaseCamera");
		Transform root = ui.transform;
		MainMenuController menu = Obj<MainMenuController>("MainMenu", root);
		menu.uiRootCamera = ui;
		menu.PurchaseCamera = purchase;
		menu.spriteFuelIndicator = Obj<UISprite>("SpriteFuelIndicator", root);
		menu.labelAvailableMoney = Obj<UILabel>("LabelAvailableMoney", root);
		menu.labelMissionCount = Obj<UILabel>("LabelMissionCount", root);
		menu.labelMissionDescription = Obj<UILabel>("LabelMissionDescription", root);
		menu.labelPlaneName = Obj<UILabel>("LabelPlaneName", root);
		menu.spriteMissionCompleted = Obj<UISprite>("SpriteMissionCompleted", root);
		menu.spritePreview = Obj<UISprite>("SpritePreview", root);
		menu.spriteLockedMission = Obj<UISprite>("SpriteLockedMission", root);
		menu.buttonChangeWeather = Button(menu, "onButtonChangeWeatherClicked", root);
		menu.buttonChangeWeather.gameObject.AddComponent<UISprite>();
		menu.buttonPreviousMission = Button(menu, "onButtonPreviousClicked", root);
		menu.buttonNextMission = Button(menu, "onButtonNextClicked", root);
		menu.buttonFlyNow = Button(menu, "onButtonFlyNowClicked", root);
		menu.buttonBuyNow = Button(menu, "onButtonBuyNowClicked", root);
		Obj<UILabel>(MainMenuController.LABEL_PRICE, menu.buttonBuyNow.transform);
		menu.buttonQuitGame = Button(menu, "onButtonQuitClicked", root);
		menu.buttonMoreGas = Button(menu, "onButtonMoreGasClicked", root);
		menu.buttonRestore = Button(menu, "onButtonRestoreClicked", root);
		menu.buttonViewReplay = Button(menu, "onButtonViewReplayClicked", root);

		// The grid: 7 fixed slots (slot 1 removes the ads, 2-5 buy the packs, 6 buys all), then a slot
		// for each of the 16 aircraft; the slot of aircraft i runs onScrollButton<i>Clicked (aircraft 0: 16).
		string[] slotHandlers = { null, "onButtonRemoveAdsClicked", "onBuyPack01Clicked", "onBuyPack02Clicked", "onBuyPack03Clicked", "onBuyPack04Clicked", "onButtonBuyAllClicked" };
		GameObject grid = Obj("Grid", root);
		menu.grid = grid.AddComponent<UIGrid>();
		Transform[] slots = new Transform[7 + 16];
		for (int i = 0; i < slots.Length; i++)
		{
			int aircraft = i - 7;
			string handler = i < 7 ? slotHandlers[i] : "onScrollButton" + (aircraft == 0 ? 16 : aircraft).ToString("00") + "Clicked";
			slots[i] = handler == null ? Obj("Slot", grid.transform).transform : Button(menu, handler, grid.transform).transform;
			Obj<UISprite>(MainMenuController.OWN_AIRCRAFT, slots[i]);
			if (i >= 7)
			{
				slots[i].gameObject.AddComponent<UISprite>();
				Obj<UISprite>(MainMenuController.SELECTION, slots[i]).enabled = false;
			}
		}
		grid.AddComponent<ChildrenList>().listOfTransform = slots;
		menu.buttonRemoveADs = slots[1].GetComponent<UIButton>();

		PlaneTween tween = Obj<PlaneTween>("PlaneTween");
		menu.planeTween = tween;
		Transform[] points = new Transform[4];
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = Obj("Ponto" + i, tween.transform).transform;
			points[i].position = new Vector3(-30 + 20 * i, 5, 60);
		}
		tween.ponto0 = points[0];
		tween.ponto1 = points[1];
		tween.ponto2 = points[2];
		tween.ponto3 = points[3];
		// The camera that shows the model in a window, and the 747 livery switch (a flag button).
		Obj<Camera>("PreviewCamera").gameObject.AddComponent<CameraResize>();
		ChangeBoeing747Texture livery = Obj<UISprite>("ButtonLivery", root).gameObject.AddComponent<ChangeBoeing747Texture>();
		livery.materialBoeing = new Material[0];
		livery.label = Obj("LabelLivery", root);
		EventDelegate.Add(livery.gameObject.AddComponent<UIButton>().onClick, livery.changeTexture);

		OfferController offer = Obj<OfferController>("PanelOffer", root);
		offer.offerPanel = menu.panelOffer = offer.gameObject;
		offer.listOfBanners = new GameObject[0];
		Button(offer, "WhatchVideo", offer.transform, "OfferWatchVideo");
		Button(offer, "OnButtonBuyNowClicked", offer.transform, "OfferBuyNow");
		Button(offer, "OnCloseButtonClicked", offer.transform, "OfferClose");
		offer.gameObject.SetActive(false);

		MoneyPurchase money = Obj<MoneyPurchase>("PopUpBuyMoreMoney", root);
		foreach (string handler in new[] { "onButton5000Clicked", "onButton12000Clicked", "onButton25000Clicked", "onButton65000Clicked", "onButton140000Clicked", "onButtonGasClicked" })
			Button(money, handler, money.transform);
		PopUpBuyMoreMoneyController moneyPopUp = menu.gameObject.AddComponent<PopUpBuyMoreMoneyController>();
		moneyPopUp.popUpBuyMoreMoney = money.gameObject;
		moneyPopUp.buttonClose = Button(moneyPopUp, "onButtonClosePopUpClicked", money.transform, "ButtonCloseMoney").gameObject;
		PopUpBuyPackController packPopUp = menu.gameObject.AddComponent<PopUpBuyPackController>();
		packPopUp.labelPackPrice = Obj<UILabel>("LabelPackPrice", root);
		// Each pack button also shows its pack's price: the handler with the pack's name (its group).
		for (int i = 0; i < 4; i++)
		{
			string pack = ((AircraftInfo.AircraftGroup)i).ToString();
			EventDelegate.Add(slots[2 + i].GetComponent<UIButton>().onClick, () => packPopUp.updatePackPrice(pack));
		}
		Button(packPopUp, "onButtonClosePopUpClicked", root, "ButtonClosePack");

		ReLoginScreen relogin = purchase.gameObject.AddComponent<ReLoginScreen>();
		relogin.uiRootCamera = ui;
		relogin.myCamera = purchase;
		Button(relogin, "ReLoginClicked", purchase.transform);
		Button(relogin, "ClosePurchaseScreen", purchase.transform);
	}

	// The airports under the object of the flight's script, with the mission generator and the
	// scenery loader.
	static void Airports(GameObject host)
	{
		host.AddComponent<MissionGenerator>().missionJSON = Resources.Load<TextAsset>("missions.json");
		LoadingManager loading = host.AddComponent<LoadingManager>();
		loading.pivotTerrenoParent = Obj("Terrain", host.transform);
		loading.runways = loading.buildinsCenario = loading.lateLoad = new GameObject[0];
		foreach (var (name, position, runways) in airports)
		{
			Airport airport = Obj<Airport>(name, host.transform);
			airport.transform.position = position;
			airport.runways = runways.Select(r => new Runway { top = r.Substring(0, 2), down = r.Substring(3) }).ToArray();
			// Each runway end is a Waypoint named as the runway ("09"): its threshold, heading that way.
			foreach (string end in string.Join("-", runways).Split('-'))
			{
				GameObject waypoint = Obj(end, airport.transform);
				waypoint.AddComponent<MeshRenderer>();
				waypoint.AddComponent<Waypoint>();
				waypoint.transform.rotation = Quaternion.Euler(0, int.Parse(end) * 10, 0);
				waypoint.transform.position = position - waypoint.transform.forward * 1000;
				// Lying z up (x 270) as the marker models do: the approach route's frame.
				waypoint.transform.Rotate(new Vector3(270, 0, 0));
			}
			// The ground that a landing's downward line meets (layer 11).
			BoxCollider ground = Obj<BoxCollider>("Runway", airport.transform);
			ground.gameObject.layer = 11;
			ground.size = new Vector3(3000, 1, 3000);
			ground.transform.localPosition = new Vector3(0, -0.5f, 0);
		}
	}

	// The on-screen controls: the throttle lever that a finger drags, and the stick from the
	// device's tilt. Answers the lever.
	static UISprite Controls(Transform parent = null)
	{
		Transform controls = Obj<JoystickController>("Controls", parent).transform;
		Obj<JoystickManche>("Stick", controls);
		UISprite lever = Obj<UISprite>("Throttle", controls);
		lever.height = 150;
		lever.gameObject.AddComponent<ThrottleController>();
		return lever;
	}

	static void Tutorial()
	{
		MainCamera();
		MissionTutorial tutorial = Obj<MissionTutorial>("MissionTutorial");
		Airports(tutorial.gameObject);
		Transform ui = Obj("UI Root").transform;
		tutorial.sptThrottle = Controls(ui);
		tutorial.sptHand = Obj<UISprite>("SpriteHand", ui);
		tutorial.sptDevice = Obj<UISprite>("SpriteDevice", ui);
		tutorial.background = Obj<UISprite>("Background", ui);
		tutorial.lblWelcome = Obj<UILabel>("LabelWelcome", ui);
		tutorial.lblTitle = Obj<UILabel>("LabelTitle", ui);
		tutorial.lblDescription = Obj<UILabel>("LabelDescription", ui);
		tutorial.lblNiceJob = Obj<UILabel>("LabelNiceJob", ui);
		tutorial.ArrowDown = Obj("ArrowDown", ui, false);
		tutorial.ArrowUp = Obj("ArrowUp", ui, false);
		tutorial.ArrowLeft = Obj("ArrowLeft", ui, false);
		tutorial.ArrowRight = Obj("ArrowRight", ui, false);
		tutorial.lstInactives = new GameObject[0];
	}

	static void GameScene()
	{
		MainCamera();
		MissionCreator creator = Obj<MissionCreator>("MissionCreator");
		creator.MethereologyStatus = MissionCreator.Methereology.notset;
		creator.missionCompletedText = Obj("MissionCompleted", null, false);
		creator.missionCompletedText.AddComponent<TextMesh>();
		Obj<HelpMenuController>("Help").helpMenu = Obj("HelpMenu");
		Airports(creator.gameObject);
		Obj("Instruments");
		// The HUD's buttons beside the controls: the next camera, and the view back home; the cockpit's
		// speed label; the rig that the cockpit model moves under.
		Transform hud = Controls().transform.parent;
		EventDelegate.Add(Obj<UIButton>("ButtonCamera", hud).onClick, AircraftCamera.SwitchCamera);
		Button(Obj<CenterViewController>("CenterView", hud), "clicked", hud, "ButtonCenterView");
		Obj<InfosOnCockpit>("InfosOnCockpit", hud).lblInfos = Obj<UILabel>("LabelInfos", hud);
		CockpitManager rig = Obj<CockpitManager>("CockpitRig");
		rig.inactives = rig.actives = new GameObject[0];

		// The replay screen: its camera (off until a replay shows) with the label and the 3D buttons.
		ReplayManager replay = Obj<ReplayManager>("ReplayManager");
		Camera camera = Obj<Camera>("ReplayCamera", replay.transform);
		replay.currentCamera = camera;
		replay.labelReplay = Obj<TextMesh>("LabelReplay", camera.transform);
		replay.buttonsController = camera.gameObject.AddComponent<ButtonsController>();
		replay.buttonsController.currentCamera = camera;
		replay.buttonsController.enabled = false;
		string[] handlers = { "onButtonPlayClicked", "onButtonPauseClicked", "onButtonSpeedClicked", "onButtonMainMenuClicked" };
		replay.buttonsController.listOfButtons = handlers.Select((handler, i) =>
		{
			global::Button button = Obj<global::Button>(handler.Substring(2).Replace("Clicked", ""), camera.transform);
			button.target = replay.gameObject;
			button.targetFunction = handler;
			button.gameObject.AddComponent<BoxCollider>();
			button.transform.localPosition = new Vector3(-3 + 2 * i, -2, 5);
			return button;
		}).ToArray();
		replay.buttonPlay = replay.buttonsController.listOfButtons[0].transform;
		replay.buttonPause = replay.buttonsController.listOfButtons[1].transform;
		replay.buttonSpeed = replay.buttonsController.listOfButtons[2].transform;
		camera.gameObject.SetActive(false);
	}

	static void LoginScene()
	{
		Login login = Obj<Login>("Login");
		foreach (string handler in new[] { "CloseApplication", "GoToNewUser", "GoToForgot" })
			Button(login, handler, login.transform);
	}

	// An aircraft: the flight components (its info and dents) on the root, the air brakes (and the
	// F-86's door), the "Model" (its mesh, shadow, gear and cockpit, and a propeller on the propeller
	// aircraft) that the menu shows, an engine, the cameras, the centre of gravity and the wheels.
	static GameObject AircraftPrefab(string name, int index)
	{
		GameObject root = Obj(name);
		root.AddComponent<Rigidbody>().mass = 1000;
		root.AddComponent<Aircraft>();
		AircraftInfo info = root.AddComponent<AircraftInfo>();
		info.indice = index;
		info.hasCockpit = true;
		// Name, group and price as the mission file has them, and the type of that group.
		JSONArray mission = JSONArray.Parse(Resources.Load<TextAsset>("missions.json").text).First(m => MissionGenerator.getValue(m.Array, "Plane") == name).Array;
		info.aircraftName = MissionGenerator.getValue(mission, "Name");
		info.price = int.Parse(MissionGenerator.getValue(mission, "Price"));
		info.aircraftGroup = Enum.Parse<AircraftInfo.AircraftGroup>(MissionGenerator.getValue(mission, "Plane-Group"));
		info.aircraftType = (AircraftInfo.AircraftType)info.aircraftGroup;
		// The air brakes (key t); the F-86's door (key h) and its lever.
		BreakAircraft brakes = Obj<Animation>("AirBrakes", root.transform).gameObject.AddComponent<BreakAircraft>();
		brakes.breakesSmall = brakes.breakesFull = brakes.breakesFullReverse = new GameObject[0];
		if (name == InAppManager.PREFAB_NAME_F86)
		{
			GameObject door = Obj("Door", root.transform);
			door.AddComponent<Animation>();
			door.AddComponent<AudioSource>();
			door.AddComponent<SpaceOpenDoor>();
			Obj<OpenDoorController>("DoorLever", root.transform);
		}
		root.AddComponent<CarDamage>();
		ExplosionManager explosion = root.AddComponent<ExplosionManager>();
		explosion.explosion = Resources.Load<GameObject>("Explosion");
		explosion.flame = Resources.Load<GameObject>("Flame");
		explosion.flame.tag = "Flames";
		Obj<CenterOfGravity>("CenterOfGravity", root.transform);
		Obj<WheelCollider>("Wheel", Obj("Wheels", root.transform).transform);
		Transform model = Obj("Model", root.transform).transform;
		model.gameObject.AddComponent<MeshFilter>();
		Obj<MeshRenderer>("Shadow", model).gameObject.AddComponent<ShadowManager>();
		GameObject gear = Obj("Gear", model);
		gear.AddComponent<Animation>();
		gear.AddComponent<AudioSource>();
		gear.AddComponent<GearControl>();
		if (name.StartsWith("Cessna") || name.StartsWith("Beech") || name.StartsWith("Antonov"))
		{
			PropelerController propeller = Obj<PropelerController>("Propeller", model);
			propeller.propeler = new Material((Shader)null);
			propeller.propelerFast = new Material((Shader)null);
		}
		Obj<Engine>("Engine", root.transform).EngineRunClip = new AudioClip();
		// The cockpit in the model: the throttle lever, the yoke and the camera inside.
		ThrottleMovement lever = Obj<ThrottleMovement>("ThrottleLever", model);
		lever.axisThrottle = Vector3.forward;
		lever.fullThrottle = 0.1f;
		MancheRotation yoke = Obj<MancheRotation>("Yoke", model);
		yoke.axisRotation = yoke.axisPitch = Vector3.forward;
		yoke.maxPitch = 0.1f;
		Obj<Camera>("CameraCockpit", model).enabled = false;
		// The cameras in turn: the chase camera (in use at the start), then the cockpit, clear and
		// orbit cams.
		Obj<Camera>("9 - Camera Aircraft", root.transform).gameObject.AddComponent<AircraftCamera>();
		Obj<CockpitCam>("CockpitCam", root.transform);
		Obj<EvneroCam>("ClearCam", root.transform);
		Obj<OrbitCam>("OrbitCam", root.transform).camera.enabled = false;
		root.transform.position = new Vector3(0, 1, 0);
		return root;
	}
}
