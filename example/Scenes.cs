/*
 * Builds the splash, menu and game scenes in code and adds their builders to Engine.scenes, whose
 * list position is the build index that scene loads use. Each builder makes the objects,
 * components and colliders, then fills the fields of that scene's scripts. Engine holds back Awake
 * while a builder runs, so those fields are set before any script wakes. The game scene gets ten
 * hidden levels, each laid out by Level, and Make, Box and Bar are the helpers the builders chain
 * together.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

// The three scenes in build order, built in code with the field values that the inspector holds.
// Each object is named after the field, tag or class by which the scripts find it.
public static class Scenes
{
	public static void Register ()
	{
		// The order fixes the indices: Splash is 0, the one Program loads first, Menu is 1 and
		// Game is 2.
		Engine.scenes.Add (Splash);
		Engine.scenes.Add (Menu);
		Engine.scenes.Add (Game);
	}

	/// <summary>
	/// The object is parented first and then given x, y, z as its local position, so the
	/// coordinates are an offset from the parent; a null parent leaves it at the root.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		var o = new GameObject (name) { tag = tag };
		o.transform.SetParent (parent?.transform);
		o.transform.localPosition = new Vector3 (x, y, z);
		// Set last: an inactive object, and everything under it, is skipped by Find, by tag
		// searches and by frames.
		o.SetActive (active);
		return o;
	}

	static T Add<T> (GameObject o) where T : Component, new()
	{
		return o.AddComponent<T> ();
	}

	/// <summary>
	/// Returns the object rather than the collider so that a call can chain into Add. A trigger box
	/// gets trigger messages while it overlaps, and a solid box gets one collision when contact
	/// begins.
	/// </summary>
	static GameObject Box (GameObject o, bool isTrigger, float x = 2, float y = 2, float z = 2)
	{
		var box = o.AddComponent<BoxCollider> ();
		box.isTrigger = isTrigger;
		box.size = new Vector3 (x, y, z);
		return o;
	}

	static Image Bar (string name, GameObject parent)
	{
		// Starts empty at fill 0, whereas a new Image is full.
		var bar = Add<Image> (Make (name, parent));
		bar.fillAmount = 0;
		return bar;
	}

	static void Splash ()
	{
		var splash = Add<SplashLoading> (Make ("SplashLoading"));
		splash.bar = Bar ("bar", Make ("Canvas"));
	}

	static void Menu ()
	{
		var canvas = Make ("Canvas");
		var menu = Add<MainMneuManager> (Make ("MainMneuManager"));
		menu.AS = Add<AudioSource> (menu.gameObject);
		menu.AC = new AudioClip ();
		menu.AudioSourcE = Make ("AudioSourcE");
		menu.MainMenuPanel = Make ("MainMenuPanel", canvas);
		menu.playBtn = Make ("playBtn", menu.MainMenuPanel);
		menu.LevelCash = Add<Text> (Make ("LevelCash", menu.MainMenuPanel));

		menu.LevelSelectionPanel = Make ("LevelSelectionPanel", canvas, false);
		// Levels0 to Levels9 hang under the hidden selection panel, each with a Button that starts
		// not interactable.
		menu.Levels = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			menu.Levels [i] = Make ("Levels" + i, menu.LevelSelectionPanel);
			Add<Button> (menu.Levels [i]).interactable = false;
		}

		menu.GaragePanel = Make ("GaragePanel", canvas, false);
		menu.selectButton = Make ("selectButton", menu.GaragePanel);
		menu.buyButton = Make ("buyButton", menu.GaragePanel, false);
		menu.PriceBlue = Make ("PriceBlue", menu.GaragePanel, false);
		menu.PriceYellow = Make ("PriceYellow", menu.GaragePanel, false);
		// Only MyCars0 starts active, and the cars sit at the root, outside the canvas.
		menu.MyCars = new GameObject[3];
		for (int i = 0; i < 3; i++)
			menu.MyCars [i] = Make ("MyCars" + i, null, i == 0);

		// The On buttons lie under the Off buttons that cover them.
		menu.SettingsPanel = Make ("SettingsPanel", canvas, false);
		menu.SoundOnButton = Make ("SoundOnButton", menu.SettingsPanel);
		menu.SoundOffButton = Make ("SoundOffButton", menu.SettingsPanel);
		menu.MusicOn = Make ("MusicOn", menu.SettingsPanel);
		menu.MusicOff = Make ("MusicOff", menu.SettingsPanel);

		menu.ExitPanel = Make ("ExitPanel", canvas, false);
		menu.LoadingPanel = Make ("LoadingPanel", canvas, false);
		menu.loadingBar = Bar ("loadingBar", menu.LoadingPanel);

		// Made with a RectTransform so that the cast below succeeds; its Image starts fully
		// transparent, at alpha 0.
		var black = new GameObject ("blackPanel", typeof (RectTransform));
		black.transform.SetParent (canvas.transform);
		black.SetActive (false);
		Add<Image> (black).color = new Color (0, 0, 0, 0);
		menu.blackPanel = (RectTransform)black.transform;
	}

	static void Game ()
	{
		var canvas = Make ("Canvas");
		var game = Add<GameManger> (Make ("GameManger"));
		game.AS = Add<AudioSource> (game.gameObject);
		game.AC = new AudioClip ();
		// Every level gets a time of 120, and its cash grows by 500 a level: index 0 gets 500 and
		// index 9 gets 5000.
		game.LevelTime = new float[10];
		game.LevelCash = new int[10];
		for (int i = 0; i < 10; i++) {
			game.LevelTime [i] = 120;
			game.LevelCash [i] = 500 * (i + 1);
		}

		game.instructionPanel = Make ("instructionPanel", canvas);
		game.Instructions = Make ("Instructions", game.instructionPanel);
		for (int i = 1; i <= 10; i++)
			Make ("Instruction" + i, game.Instructions, false);
		game.StartEnginePanel = Make ("StartEnginePanel", canvas);
		game.startEngineBtn = Make ("startEngineBtn", game.StartEnginePanel, false);
		Add<ScaleGui> (game.startEngineBtn).imageToTween = Add<Image> (game.startEngineBtn);

		game.ControlBtns = Make ("ControlBtns", canvas, false);
		Add<RCC_MobileButtons> (game.ControlBtns);
		game.CameraChange = Make ("CameraChange", game.ControlBtns);
		game.forwardBtn = Make ("forwardBtn", game.ControlBtns);
		game.reverseBtn = Make ("reverseBtn", game.ControlBtns, false);
		game.D = Make ("D", game.ControlBtns);
		game.N = Make ("N", game.ControlBtns, false);
		game.R = Make ("R", game.ControlBtns, false);

		game.TimeText = Add<Text> (Make ("TimeText", canvas));
		game.PausePanel = Make ("PausePanel", canvas, false);
		game.CompletePanel = Make ("CompletePanel", canvas, false);
		game.cashText = Add<Text> (Make ("cashText", game.CompletePanel));
		game.FailedPanel = Make ("FailedPanel", canvas, false);
		game.loadingPanel = Make ("loadingPanel", canvas, false);

		// Three hidden buses, Bus0 to Bus2, are tagged Player. Each is a solid 4 by 3 by 2.5 box,
		// with three seats under Positions at x -1, 0 and 1, height 1.
		var vehicles = Make ("Vehicles", null, true, "Vehicles");
		for (int i = 0; i < 3; i++) {
			var bus = Box (Make ("Bus" + i, vehicles, false, "Player"), false, 4, 3, 2.5f);
			Add<Animator> (bus);
			Add<NavMeshObstacle> (bus);
			Add<RCC_CarControllerV3> (bus);
			Make ("WheelColliders", bus, true, "WheelColliders");
			var seats = Make ("Positions", bus, true, "Positions");
			for (int s = 0; s < 3; s++)
				Make ("Seat" + s, seats, true, "Untagged", s - 1, 1);
		}
		game.temp = Make ("MainCamera", null, true, "MainCamera", 0, 3, -8);
		// These cameras, like the one under GasStationCamera, are named Camera and made hidden, so
		// a search by that name finds none until one is shown.
		Make ("Camera", Make ("InnerCam", null, true, "InnerCam"), false);
		Add<Animator> (Make ("Camera", Make ("MainCameraBus", null, true, "MainCameraBus"), false));

		Add<PersistantEnviro> (Make ("Environment"));
		Add<LevelManager> (Make ("LevelManager"));

		game.Levels = Make ("Levels");
		for (int i = 1; i <= 10; i++)
			Level (Make ("Level" + i, game.Levels, false));
	}

	// The stops of a level lie along x; the bus starts at the origin, clear of them all.
	static void Level (GameObject level)
	{
		// The stops sit at x 10, 20, 30, 40, 50, 56 and 62. With the bus box 4 wide and a stop 2
		// wide, half their sum is 3, so the bus touches the gate only while its x lies between 7
		// and 13.
		var gate = Add<GateOpen> (Box (Make ("GateOpen", level, true, "Untagged", 10), true));
		gate.OnPerformAction = new UnityEvent ();
		// The listener is wired in code as the inspector would wire it, so invoking
		// OnPerformAction calls the gate's own action.
		gate.OnPerformAction.AddListener (gate.action);
		// The gate's Animator starts disabled, so frames send it no Update.
		Add<Animator> (Make ("MainGate", gate.gameObject, true, "MainGate", 0, 0, 3)).enabled = false;

		var gas = Box (Make ("GasStationCollisionScripy", level, true, "Untagged", 20), true);
		Add<GasStationCollisionScripy> (gas);
		Add<LookAt> (Make ("Camera", Make ("GasStationCamera", gas, true, "GasStationCamera", -3, 3, -4), false));
		Add<Animator> (Make ("FuelMan", gas, true, "FuelMan", 2, 0, 3));
		Make ("Image", Make ("FuelImage", gas, true, "FuelImage"), false);

		var pickUp = Add<PessengerPickUp> (Box (Make ("PessengerPickUp", level, true, "Untagged", 30), true));
		pickUp.Pessenger1 = new GameObject[0];
		// The three pessengers stand at x -1, 0 and 1, 6 ahead in z. Against a half-sum of 1.25 in
		// z, they start clear of the pick-up trigger.
		pickUp.Pessengers = new GameObject[3];
		var waiting = Make ("Pessenger1Bus", pickUp.gameObject, true, "Pessenger1Bus", 0, 0, 6);
		for (int i = 0; i < 3; i++) {
			var pessenger = Box (Make ("Pessenger1", waiting, true, "Pessenger1", i - 1), false, 0.5f, 2, 0.5f);
			Add<Animator> (pessenger);
			Add<NavMeshAgent> (pessenger);
			Add<AnimationEvents> (pessenger);
			pickUp.Pessengers [i] = pessenger;
		}
		// The Destination trigger is 1 by 2 by 1 at z 3, the same spot as P1Position.
		Add<CollisionCount> (Box (Make ("Destination", pickUp.gameObject, true, "Destination", 0, 0, 3), true, 1, 2, 1));
		Make ("P1Position", pickUp.gameObject, true, "P1Position", 0, 0, 3);
		var arrows = Make ("Arrows", level, true, "Arrows");
		var arrows2 = Make ("Arrows2", level, true, "Arrows2");
		// Arrow0 and Arrow1 are shown under Arrows and hidden under Arrows2.
		for (int i = 0; i < 2; i++) {
			Make ("Arrow" + i, arrows);
			Make ("Arrow" + i, arrows2, false);
		}

		var drop = Add<PessenegrDrop> (Box (Make ("PessenegrDrop", level, true, "Untagged", 40), true));
		drop.Pessenger1 = new GameObject[0];
		Make ("DropPoint", drop.gameObject, true, "DropPoint", 0, 0, 2);
		Make ("DropDestination", drop.gameObject, true, "DropDestination", 0, 0, 6);

		Add<LevelCompleteCollider> (Box (Make ("LevelCompleteCollider", level, true, "Untagged", 50), true));
		Add<LevelFailedCollider> (Box (Make ("LevelFailedCollider", level, true, "Untagged", 56), true));
		// Unlike the other stops this box is solid, so the bus meets it once through
		// OnCollisionEnter instead of through repeated trigger messages.
		Add<LevelFailedWhileParkingScript> (Box (Make ("LevelFailedWhileParkingScript", level, true, "Untagged", 62), false));
	}
}
