// Stands in for the game's Unity scenes: each builder makes the objects that the scripts look up or
// are wired to, sets the fields a scene would hold, and wires each button to its handler.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds every scene of the game in code. Register files one builder per scene name in
/// Engine.scenes, and Engine runs the builder after dropping the old scene, with Engine.building
/// set so SetActive wakes nothing until it returns. The helpers make named objects, labels,
/// buttons, dialogs and sphere colliders under a parent. Objects join Engine.objects in creation
/// order, and GameObject.Find returns the first active match, so that order decides which of two
/// same-named objects a typed click reaches. The three driving scenes share the layout that Level
/// builds and differ only in the two numbers it captures.
/// </summary>
public static class Scenes {

	public static void Register () {

		// The keys are the names handed to Application.LoadLevel; a name missing here only logs an
		// error and loads nothing.
		Engine.scenes["start"] = Start;
		Engine.scenes["menu"] = Menu;
		Engine.scenes["selectLevel"] = SelectLevel;
		Engine.scenes["loading"] = Loading;
		// Each Level call returns its own builder, which makes fresh objects at every load of that
		// scene.
		Engine.scenes["level1"] = Level(2000, 0f);
		Engine.scenes["level2"] = Level(1000, 0.5f);
		Engine.scenes["freeRide"] = Level(999999, 0f);
		Engine.scenes["garage"] = Garage;
	}

	/// <summary>
	/// A new object starts at the world origin, and the parent setter keeps its world place, so a
	/// child sits on its parent only while the parent is still at the origin; every builder here
	/// parents before moving anything.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {

		GameObject item = new GameObject(name);

		if (parent) {

			item.transform.parent = parent.transform;
		}

		item.SetActive(active);

		return item;
	}

	static Text Label (string name, GameObject parent = null, string text = "") {

		Text label = Make(name, parent).AddComponent<Text>();

		label.text = text;

		return label;
	}

	// A label whose Text is on its first child, as the level's HUD keeps most of them.
	static GameObject Holder (string name, string text = "", bool active = true) {

		GameObject holder = Make(name, null, active);

		// The text lives on a child named after the holder, as Holder("Drift") makes Drift with a
		// DriftValue child.
		Label(name + "Value", holder, text);

		return holder;
	}

	static GameObject Btn (string name, UnityAction onClick, GameObject parent = null, bool active = true) {

		GameObject item = Make(name, parent, active);

		item.AddComponent<Button>().onClick.AddListener(onClick);

		return item;
	}

	// An inactive dialog with a button that closes it.
	static GameObject Dialog (string name, string closeBtn) {

		GameObject dialog = Make(name, null, false);

		// The lambda captures this dialog, so each close button hides only its own dialog.
		Btn(closeBtn, () => dialog.SetActive(false), dialog);

		return dialog;
	}

	/// <summary>
	/// Engine reports a pair only when at least one of its two spheres is a trigger and their
	/// centres are closer than the sum of the radii.
	/// </summary>
	static Collider Sphere (GameObject item, float radius, bool isTrigger) {

		Collider sphere = item.AddComponent<Collider>();

		sphere.radius = radius;
		sphere.isTrigger = isTrigger;

		return sphere;
	}

	static GameObject MainObject () {

		GameObject main = Make("MAIN");

		// CarDrift finds this object by the MAIN tag and sends it speed, drift and distance every
		// frame.
		main.tag = "MAIN";

		return main;
	}

	static MouseOrbitImproved OrbitCamera () {

		GameObject view = Make("Camera");

		// Program.Print finds the camera by this tag to print its position.
		view.tag = "MainCamera";

		view.AddComponent<Camera>();

		MouseOrbitImproved orbit = view.AddComponent<MouseOrbitImproved>();

		orbit.pinchSpeed = 0.1f;

		return orbit;
	}

	static void Start () {

		Make("Patches").AddComponent<Patches>().versionCode = 1;

		Make("Loader").AddComponent<LevelLoader>().levelName = "menu";
	}

	static void Menu () {

		MainMenuController menu = MainObject().AddComponent<MainMenuController>();

		menu.playLevel = "selectLevel";
		menu.freeRideLevel = "freeRide";
		menu.garageLevel = "garage";
		menu.bundleIdentifier = "com.example.drift";
		menu.moreGamesLink = "https://example.com/games";
		menu.vkLink = "https://vk.com/example";
		menu.fbLink = "";

		// These buttons, Rate, Vk and Fb start inactive, so a typed click can't reach them until
		// something activates them; More is active from the start.
		menu.menuBtns = new GameObject[] { Btn("Play", menu.OnBtnPlay, null, false), Btn("FreeRide", menu.OnBtnFreeRide, null, false), Btn("Garage", menu.OnBtnGarage, null, false), Btn("Exit", menu.OnBtnExit, null, false) };
		menu.btnRate = Btn("Rate", menu.OnBtnRate, null, false);
		menu.btnSocial = new GameObject[] { Btn("Vk", menu.OnBtnVk, null, false), Btn("Fb", menu.OnBtnFb, null, false) };

		Btn("More", menu.OnBtnMore);
	}

	static void SelectLevel () {

		MainObject().AddComponent<SelectLevelController>();

		LevelBtn("level1", false, "");
		LevelBtn("level2", true, "level1");
	}

	static void LevelBtn (string name, bool isLocked, string openingLevelName) {

		GameObject item = Make(name);

		Level level = item.AddComponent<Level>();

		// SelectLevelController saves this levelName as "playerLevel", so it has to match a scene
		// name in Register.
		level.levelName = name;
		level.isLocked = isLocked;
		level.openingLevelName = openingLevelName;

		item.AddComponent<Button>().onClick.AddListener(level.OnBtnLevel);

		Label("Text", item, name);

		Make("Lock", item);
	}

	static void Loading () {

		// The level to load comes from "playerLevel", which SelectLevelController writes before
		// loading this scene.
		Make("Loader").AddComponent<LevelLoader>().readLevelFromPrefs = true;
	}

	/// <summary>
	/// One layout for every level: a straight road along +z from the start point, a checkpoint every
	/// 100 m from the start, and the finish at 1 km.
	/// </summary>
	static Action Level (int pointsToWin, float distanceFinish) {

		return () => {

			GameObject main = MainObject();

			GameGuiController gui = main.AddComponent<GameGuiController>();
			GameController game = main.AddComponent<GameController>();

			main.AddComponent<PlayerMoney>();

			game.pointsToWin = pointsToWin;
			game.distanceFinish = distanceFinish;

			gui.levelTarget = Label("LevelTarget").gameObject;
			gui.driftTxt = Holder("Drift", "", false);
			gui.driftSumTxt = Holder("DriftSum", "0");
			// Blinker reads the Text on its own object in Awake, so it goes on the DriftSumValue
			// child, not on the holder.
			gui.driftSumTxt.transform.GetChild(0).gameObject.AddComponent<Blinker>();
			gui.styleBonusTxt = Holder("StyleBonus", "", false);
			gui.speedTxt = Holder("Speed");
			gui.rateLbl = Label("Rate").gameObject;
			gui.rateLbl.AddComponent<Blinker>();
			// Deactivated while building, so the Blinker's Awake waits until the label is first
			// activated.
			gui.rateLbl.SetActive(false);
			gui.wrongWay = Make("WrongWay", null, false);
			gui.distanceLbl = Holder("Distance");

			gui.pauseBtn = Btn("Pause", game.OnBtnPause);
			gui.pauseGui = Make("PauseGui", null, false);
			Btn("Continue", game.OnBtnContinue, gui.pauseGui);
			// Restart and MainMenu are made twice; with PauseGui and GameOver both open, Find
			// reaches these pause copies first.
			Btn("Restart", game.OnBtnRestart, gui.pauseGui);
			Btn("MainMenu", game.OnBtnMainMenu, gui.pauseGui);

			gui.winGui = Make("Win", null, false);
			gui.loseGui = Make("Lose", null, false);
			gui.gameOverGui = Make("GameOver", null, false);
			gui.gameOverDriftSumTxt = Label("Points", gui.gameOverGui);
			gui.gameOverMoneyTxt = Label("Money", gui.gameOverGui);
			Btn("Next", game.OnBtnNext, gui.gameOverGui);
			Btn("Restart", game.OnBtnRestart, gui.gameOverGui);
			Btn("MainMenu", game.OnBtnMainMenu, gui.gameOverGui);

			// Made before the orbit camera, which is also named Camera, so a click on Camera finds
			// this button first.
			Btn("Camera", game.OnBtnCamera);

			OrbitCamera();

			game.startPoint = Make("StartPoint").transform;

			Transform[] checkpoints = new Transform[10];

			for (int i = 0; i < checkpoints.Length; i++) {

				GameObject checkpoint = Make("Checkpoint" + i);

				// Checkpoints stand at z 0, 100, up to 900; Checkpoint0 overlaps each car at the
				// origin (0 < 5 + 2), so it triggers on the first physics frame.
				checkpoint.transform.position = new Vector3(0f, 0f, i * 100f);
				checkpoint.AddComponent<Checkpoint>();
				Sphere(checkpoint, 5f, true);

				checkpoints[i] = checkpoint.transform;
			}

			GameObject finish = Make("Finish");

			// At 72 km/h (20 m/s) the car takes 50 s, or 1500 frames, to reach this point.
			finish.transform.position = new Vector3(0f, 0f, 1000f);
			finish.AddComponent<Finish>();
			Sphere(finish, 5f, true);

			game.cars = new GameObject[3];

			for (int i = 0; i < game.cars.Length; i++) {

				// Program.Drive moves the first active object with a Rigidbody, and these cars are
				// the only such objects.
				GameObject car = Make("Car" + i);

				car.AddComponent<Rigidbody>();
				car.AddComponent<CarPosition>().checkpoints = checkpoints;
				car.AddComponent<CarDrift>();

				GameObject carCollider = Make("Collider", car);

				// Program.Hit moves the tagged object onto the first active collider with this tag
				// for one frame.
				carCollider.tag = "CarCollider";
				carCollider.AddComponent<DamageCar>();
				Sphere(carCollider, 2f, true);

				game.cars[i] = car;
			}

			GameObject world = Make("World");

			world.tag = "World";
			world.transform.position = new Vector3(30f, 0f, 300f);
			// Not a trigger, so it fires only against a car's trigger collider. The road runs
			// along x = 0, 30 m off, which is more than 5 + 2, so only a hit command brings the
			// two together.
			Sphere(world, 5f, false);

			GameObject traffic = Make("Traffic");

			traffic.tag = "TrafficCar";
			traffic.transform.position = new Vector3(-30f, 0f, 600f);
			Sphere(traffic, 2f, false);

			GameObject lamp = Make("Lamp");

			lamp.AddComponent<BrokenLamp>();
			Make("Light1", lamp);
			Make("Light2", lamp);
		};
	}

	static void Garage () {

		GameObject main = MainObject();

		GarageGUIController gui = main.AddComponent<GarageGUIController>();
		GarageController garage = main.AddComponent<GarageController>();

		main.AddComponent<PlayerMoney>();

		GameObject stand = Make("Stand");

		garage.cars = new GameObject[] { GarageCar("Car0", stand, 0), GarageCar("Car1", stand, 1000), GarageCar("Car2", stand, 10000) };

		gui.moneyTxt = Label("Money");
		gui.priceLbl = Label("Price").gameObject;
		gui.lockIcon = Make("Lock");
		gui.selectLbl = Label("Selected", null, "SELECTED").gameObject;
		gui.selectBtn = Btn("Select", garage.OnBtnSelect);
		gui.buyBtn = Btn("Buy", garage.OnBtnBuy);

		Btn("Prev", garage.OnBtnPrev);
		Btn("Next", garage.OnBtnNext);
		Btn("Exit", garage.OnBtnExit);
		Btn("FreeCoins", gui.ShowDialogFreeCoins);

		gui.dialogBuying = Dialog("DialogBuying", "No");
		// The Yes button has two listeners: PlayerBuyCar from Btn, then one that hides the dialog.
		Btn("Yes", garage.PlayerBuyCar, gui.dialogBuying).GetComponent<Button>().onClick.AddListener(() => gui.dialogBuying.SetActive(false));
		gui.dialogNoMoney = Dialog("DialogNoMoney", "OK");
		gui.dialogNoVideo = Dialog("DialogNoVideo", "OK");
		gui.dialogFreeCoins = Dialog("DialogFreeCoins", "OK");

		OrbitCamera().target = stand.transform;
	}

	static GameObject GarageCar (string name, GameObject stand, int carPrice) {

		CarLocked carLock = Make(name, stand).AddComponent<CarLocked>();

		// Only a car with a positive price starts locked, so Car0 at 0 is open.
		carLock.carLocked = carPrice > 0;
		carLock.carPrice = carPrice;

		return carLock.gameObject;
	}
}
