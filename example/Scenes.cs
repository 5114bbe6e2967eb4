using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the two scenes, "MainMenu" (index 0) and "GamePlay" (index 1), built as the editor
/// would have saved them, each inactive until its fields are set, then activated as a loaded scene
/// is. The art is blank placeholders: plain materials, sprites and clips.
/// </summary>
public static class Scenes
{
	static readonly Color[] vehicleColors =
		{ new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0), new Color(0, 0, 0), new Color(1, 0.5f, 0) };

	/// <summary>A new engine with both scenes registered and the main menu loaded.</summary>
	public static void Start()
	{
		Host.Reset();
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("GamePlay", GamePlay);
		Application.LoadLevel(0);
		Host.Frames(1);
	}

	static GameObject Obj(string name, GameObject parent, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static GameObject Trigger(string name, GameObject parent, string tag, bool active = true)
	{
		var go = Obj(name, parent, active, tag);
		go.AddComponent<Collider>();
		return go;
	}

	static Material Mat(string name, Color color) => new Material { name = name, color = color };

	static MeshRenderer Renderer(string name, GameObject parent, Color color)
	{
		var renderer = Add<MeshRenderer>(name, parent);
		renderer.material = Mat(name, color);
		return renderer;
	}

	static Button Btn(string name, GameObject parent, bool active = true) => Add<Button>(name, parent, active);

	static GameObject[] Objs(string name, int count, GameObject parent, bool active = true) =>
		Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active)).ToArray();

	/// <summary>What both scenes hold: the sound controller with its clips, and the ads.</summary>
	static void Common(GameObject scene)
	{
		var sound = Add<SoundController>("SoundController", scene);
		sound.soundSource = Add<AudioSource>("SoundSource", sound.gameObject);
		sound.musicSource = Add<AudioSource>("MusicSource", sound.gameObject);
		sound.buttonClip = new AudioClip { name = "button" };
		sound.gameOverClip = new AudioClip { name = "game over" };
		sound.levelCompleteClip = new AudioClip { name = "level complete" };
		sound.greetingClip = new AudioClip { name = "greeting" };
		sound.menuMusic = new AudioClip { name = "menu music" };
		sound.ingameMusic = new AudioClip { name = "in-game music" };
		sound.ingameAnimationMusic = new AudioClip { name = "cut-scene music" };
		Add<AllAds>("AllAds", scene);
	}

	static void MainMenu()
	{
		var scene = Obj("MainMenu", null, false);
		Add<IntegrationManager>("IntegrationManager", scene);
		Common(scene);
		var menuCamera = Obj("MenuCamera", scene);

		var canvas = Obj("Canvas", scene);
		var menu = canvas.AddComponent<UIController>();
		menu.totalCash = Label("TotalCash", canvas);
		menu.totalScore = Label("TotalScore", canvas);
		menu.missionModeAnim = Enumerable.Range(1, 3).Select(i =>
		{
			var tween = Add<TweenPosition>("MissionMode" + i, canvas);
			tween.to = tween.transform.position = new Vector3(0, 100 * i, 0);
			tween.from = new Vector3(-1000, 100 * i, 0);
			return tween;
		}).ToArray();
		menu.storeUI = Obj("Store", canvas, false);
		Label("StoreTitle", menu.storeUI, "Store");
		menu.freeCash = Obj("FreeCash", canvas, false);
		Label("FreeCashTitle", menu.freeCash, "Free Cash");
		menu.moreGames = Obj("MoreGames", canvas, false);

		var vehicleScreen = Obj("VehicleSelection", scene, false);
		var levels = Add<LevelSelection>("LevelSelection", canvas);
		levels.levelLocks = Objs("LevelLock", 10, levels.gameObject);
		levels.vehicleSelectionScreen = vehicleScreen;

		var vehicles = vehicleScreen.AddComponent<VehicleSelection>();
		var carsPanel = Obj("CarsPanel", vehicleScreen);
		var stickerSets = new[] { Mat("Stickers0", Color.white), Mat("Stickers1", new Color(0, 0, 0)) };
		vehicles.vehicleList = Objs("Vehicle", 5, carsPanel);
		vehicles.vehicleBodyList = vehicles.vehicleList.Select((vehicle, i) =>
		{
			var stickers = vehicle.AddComponent<Stickers>();
			stickers.stickerRenderers = new[] { Renderer("Stickers" + i, vehicle, Color.white) };
			stickers.stickerSets = stickerSets;
			return Renderer("Body" + i, vehicle, Color.white).gameObject;
		}).ToArray();
		vehicles.vehicleColorList = vehicleColors;
		vehicles.loadingPanel = Obj("LoadingPanel", scene, false);
		vehicles.vehicleSelection_UI = vehicleScreen;
		vehicles.carsPanel = carsPanel;
		vehicles.mainCam = menuCamera;
		vehicles.MsgPopUp = Obj("EnergyPopUp", vehicleScreen, false);
		vehicles.EnergyMsg = Label("EnergyMsg", vehicles.MsgPopUp, "No Energy Left: Watch A Video For 1 Energy");
		vehicles.vehicle_CenterLock = Obj("CenterLock", carsPanel);
		vehicles.vehicle_LowerLockList = Objs("VehicleLock", 5, carsPanel);
		vehicles.ColorBtnList = Objs("ColorBuy", 5, carsPanel);
		vehicles.ColorList = Enumerable.Range(0, 5).Select(i => Btn("Color" + i, carsPanel).gameObject).ToArray();
		vehicles.buyBtn = Obj("BuyButton", carsPanel);
		vehicles.continueBtn = Btn("ContinueButton", carsPanel).gameObject;
		vehicles.vehicleBuy_txt = Label("VehiclePrice", carsPanel);
		vehicles.StatsList = Objs("Stats", 5, carsPanel);
		var purchase = Add<PurchasingPopUp>("PurchasingPopUp", vehicleScreen, false);
		purchase.msg = Label("PurchaseMsg", purchase.gameObject);
		vehicles.purchasingPopUp = purchase.gameObject;

		Add<VehicleSettings>("ControlSettings", canvas, false);
		Add<CharacterRotation>("Showcase", scene).target = menuCamera.transform;
		scene.SetActive(true);
	}

	static void GamePlay()
	{
		var scene = Obj("GamePlay", null, false);
		Common(scene);
		var light = Add<Light>("DirectionalLight", scene);
		var camera = Obj("MainCamera", scene);
		var vehicleCamera = camera.AddComponent<VehicleCamera>();
		var follow = camera.AddComponent<SmoothFollow_SB>();
		follow.enabled = false;

		var ui = Add<UIManager>("UIManager", scene);
		var canvas = ui.gameObject;
		ui.mainCam = camera;
		ui.gameTotalTask_txt = Label("TaskMessage", canvas);
		ui.taskTimerPanel = Obj("TaskTimer", canvas, false);
		ui.eachTaskTimer_txt = Label("TaskTimerText", ui.taskTimerPanel);
		ui.taskDesPanel = Add<TweenPosition>("TaskDescription", canvas);
		ui.taskDesPanel.from = new Vector3(0, -500, 0);
		ui.msgTaskDoing = Label("TaskDescriptionText", ui.taskDesPanel.gameObject);
		ui.VehicleControlsPanel = Obj("VehicleControlsPanel", canvas);
		ui.VehicleControls = Obj("VehicleControls", ui.VehicleControlsPanel);
		vehicleCamera.steeringButtons = Obj("SteeringButtons", ui.VehicleControls);
		ui.vehiclesBtn = Obj("VehiclesButton", ui.VehicleControls);
		ui.CharacterControls = Obj("CharacterControls", canvas, false);
		var joystick = Add<ETCJoystick>("Joystick", ui.CharacterControls);
		ui.crashedImg = Obj("CrashedImage", canvas, false);
		var crash = Add<CrashPopUP>("CrashPopUp", canvas, false);
		crash.msg = Label("CrashMsg", crash.gameObject, "Watch A Video To Continue");
		ui.crashPopUp = crash.gameObject;
		ui.pause = Add<BaseUI>("Pause", canvas, false).gameObject;
		ui.gameOver = Add<GameOverUI>("GameOver", canvas, false).gameObject;
		ui.controlSettings = Add<VehicleSettings>("ControlSettings", canvas, false).gameObject;
		ui.storeUI = Obj("Store", canvas, false);
		ui.levelComplete = LevelComplete(canvas);

		var levelManager = Add<LevelManager>("LevelManager", scene);
		levelManager.CarsList = Objs("Car", 5, scene, false);
		levelManager.CarsBodyList = levelManager.CarsList.Select((car, i) =>
		{
			car.AddComponent<Rigidbody>();
			car.AddComponent<PlayerController>();
			return Renderer("CarBody" + i, car, Color.white);
		}).ToArray();
		levelManager.CarColorList = vehicleColors;
		levelManager.CarInitPos = Objs("SpawnPoint", 3, scene).Select((point, i) =>
		{
			point.transform.position = new Vector3(100 * i, 0, 0);
			return point.transform;
		}).ToArray();
		levelManager.skyList = new[] { Mat("Day", new Color(0.5f, 0.8f, 1)), Mat("Evening", new Color(1, 0.5f, 0.2f)), Mat("Night", new Color(0, 0, 0.2f)) };
		levelManager.lightColorList = new[] { Color.white, new Color(1, 0.6f, 0.3f), new Color(0.3f, 0.3f, 0.6f) };
		levelManager.mainCamSkybox = camera.AddComponent<Skybox>();
		levelManager.directionalLight = light;
		levelManager.mainCamera = camera;
		var levels = Obj("Levels", scene);
		levelManager.LevelList = Enumerable.Range(0, 30).Select(i => Level(i / 10 + 1, i % 10 + 1, levels)).ToArray();

		var fireFighter = Add<FireFighterCharacter>("FireFighter", scene, false);
		fireFighter.myJoystick = joystick;
		fireFighter.fireFighterAnimator = fireFighter.gameObject.AddComponent<Animator>();
		fireFighter.modelObjectsList = Objs("FireManModel", 3, fireFighter.gameObject);
		fireFighter.ListToHidePlaySceneAnim = new[] { ui.CharacterControls };
		levelManager.FireFighterModel_Obj = fireFighter.gameObject;
		follow.target = fireFighter.transform;

		var fader = Add<ScreenFaderSB>("ScreenFader", canvas);
		fader.fadeImage = Add<Image>("FadeImage", canvas);
		fader.fadeImage.color = new Color(0, 0, 0, 0);
		foreach (var popUpName in new[] { "GenericPopUp", "NoticePopUp" })
		{
			var popUp = Add<GenericPopUp>(popUpName, canvas);
			popUp.title = Label(popUpName + "Title", popUp.gameObject);
			popUp.msg = Label(popUpName + "Msg", popUp.gameObject);
			popUp.btnText = Label(popUpName + "ButtonText", popUp.gameObject);
			popUp.backBtn = Obj(popUpName + "Back", popUp.gameObject, popUpName == "GenericPopUp");
		}

		var parked = Add<CarColorChange>("ParkedCar", scene);
		parked.CarColorList = vehicleColors.Select((color, i) => Mat("Paint" + i, color)).ToArray();
		parked.bodyMesh = Renderer("ParkedCarBody", parked.gameObject, Color.white);
		parked.tweenRotaionList = Enumerable.Range(0, 2).Select(i => Add<TweenRotation>("ParkedCarWheel" + i, parked.gameObject)).ToArray();
		parked.DisableTime = 3;
		scene.SetActive(true);
	}

	/// <summary>The level-complete panel with its bonus labels and the lucky bonus panel.</summary>
	static GameObject LevelComplete(GameObject canvas)
	{
		var complete = Add<LevelCompleteUI>("LevelComplete", canvas, false);
		complete.levelBonus_lbl = Label("LevelBonus", complete.gameObject);
		complete.starCollectBonus_lbl = Label("StarBonus", complete.gameObject);
		complete.ringBonus_lbl = Label("RingBonus", complete.gameObject);
		complete.totalBonus_lbl = Label("TotalBonus", complete.gameObject);
		complete.doubleBonusBtn = Obj("DoubleBonus", complete.gameObject);
		complete.scoreCounter_Clip = new AudioClip { name = "score counter" };
		var lucky = Add<GameStatePanel>("GameStatePanel", complete.gameObject);
		lucky.isLevelClearState = true;
		lucky.luckyLevels = new[] { 3, 6, 9 };
		lucky.CoinSound = new AudioClip { name = "coin" };
		lucky.ref_BonusText = Label("BonusText", lucky.gameObject);
		lucky.ref_Bonus_btn = Btn("BonusButton", lucky.gameObject);
		lucky.ref_Bonus_btn.interactable = false;
		lucky.ref_HandPointing = Obj("HandPointing", lucky.gameObject, false);
		lucky.ref_Locker = Add<Image>("Locker", lucky.gameObject);
		lucky.ref_congratsPanel = Obj("CongratsPanel", lucky.gameObject, false);
		lucky.ref_bonusMsg = Label("BonusMsg", lucky.ref_congratsPanel);
		lucky.ref_inventory = Add<Image>("Inventory", lucky.ref_congratsPanel);
		lucky.ref_inventorySprites = Enumerable.Range(1, 4).Select(i => new Sprite { name = "Reward" + i }).ToArray();
		return complete.gameObject;
	}

	/// <summary>One level: two task bays, or in mode 3 a bay and the fire fighter's ring task; a star,
	/// a ring, an obstacle, the final destination and the cut-scenes.</summary>
	static GameObject Level(int mode, int number, GameObject levels)
	{
		var level = Add<Level>("Level" + mode + "_" + number, levels, false);
		var go = level.gameObject;
		level.FireManType = mode - 1;
		level.TotalNoTask = 2;
		var second = Obj(mode == 3 ? "RingTaskArea" : "TaskBay2", go, false, mode == 3 ? "Untagged" : "Task");
		if (mode == 3) Obj("RingMarker", Trigger("RingTask", second, "RingTask"));
		else second.AddComponent<Collider>();
		level.TaskList = new[] { Trigger("TaskBay1", go, "Task", false), second };
		Trigger("Star", go, "Star");
		Trigger("Ring", go, "Ring");
		Trigger("Obstacle", go, "Obstacle");
		level.FinalDestinationPanel = Obj("FinalDestinationPanel", go, false);
		Obj("DestinationMarker", Trigger("FinalDestination", level.FinalDestinationPanel, "FinalDestination"));
		var animations = Add<SceneAnimations>("AnimationPanel", go, false);
		animations.TotalAnimScene = Objs("CutScene", 2, animations.gameObject, false);
		level.animationPanel = animations.gameObject;
		level.characterPos_Point = Obj("CharacterPoint", go).transform;
		level.characterPos_Point.position = new Vector3(10 * number, 0, 10 * mode);
		return go;
	}
}
