/*
 * Drives the game scene with the Play helper and checks the state it leaves behind. Each test
 * begins from reset static state with Play.Start or Play.Level, sends more commands through
 * Play.Then, and then inspects named objects, PlayerPrefs, Time.timeScale, the loaded scene and
 * the captured console output. The command "move Player x 0 0" places the bus at a position, so
 * that it enters a trigger area. The command "wait s" advances game time, so each wait sets the
 * time window an assertion checks. Within a test the order of the commands matters.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameTests
{
	/// <summary>
	/// Play.Object also finds inactive objects. An unknown name makes First throw, so the lookup
	/// never returns null.
	/// </summary>
	static Animator Animator (string name)
	{
		return Play.Object (name).GetComponent<Animator> ();
	}

	/// <summary>
	/// Reads the passenger objects from the pickup's static instance in the current run.
	/// </summary>
	static GameObject[] Pessengers ()
	{
		return PessengerPickUp.instance.Pessengers;
	}

	/// <summary>
	/// Counts the "interstitial shown" lines written since the last Play.Start. Regex.Matches
	/// counts matches that don't overlap, so two shows give 2.
	/// </summary>
	static int Interstitials ()
	{
		return Regex.Matches (Play.Output, "interstitial shown").Count;
	}

	// Level n, with the bus stopped at the pickup until the passengers ride with it.
	static void PickUp (int n)
	{
		Play.Level (n);
		// x 30 is the pickup. The door opens by 4 s and the passengers are seated by 15 s, as
		// PassengersBoardAndRideWithTheBus checks.
		Play.Then ("move Player 30 0 0", "wait 15");
	}

	[Fact]
	public void GameStartShowsTheLevelTheChosenBusAndTheTimer ()
	{
		// The prefs are written after the splash wait but before the garage opens, so the garage
		// reads Cars 2. Previous then wraps from bus 0 to the owned bus 2, which can be selected.
		Play.Start ("wait 4");
		PlayerPrefs.SetInt ("Cars", 2);
		Play.Then ("MainMneuManager Buttons Garage", "wait 2.1", "MainMneuManager Buttons Previous", "MainMneuManager Buttons Select",
			"wait 2.1", "MainMneuManager LevelSelection 4", "wait 4");
		// Only the chosen bus model is active, along with the level and its matching instruction
		// object.
		Assert.True (Shown ("Level4") && Shown ("Instruction4") && Shown ("Bus2") && !Shown ("Bus0"));
		Assert.False (Play.Object ("CameraChange").activeSelf);
		Assert.True (admob.Admob.Instance ().isInterstitialReady ());
		// The countdown shows 1:59 at this point and drops to 0:59 after 59.5 more seconds of game
		// time.
		Assert.Equal ("1:59", Play.Object ("TimeText").GetComponent<Text> ().text);
		Play.Then ("wait 59.5");
		Assert.Equal ("0:59", Play.Object ("TimeText").GetComponent<Text> ().text);
	}

	[Fact]
	public void InGameButtonsShowControlsCycleControllersCamerasAndGears ()
	{
		Play.Start ("wait 4", "MainMneuManager LevelSelection 1", "wait 4", "GameManger Button RemoveINS");
		// RemoveINS hides the instructions and leaves the start engine button visible.
		Assert.True (!Shown ("instructionPanel") && Shown ("startEngineBtn"));
		Play.Then ("wait 0.3");
		// After 0.3 s the start button has been scaled past 1.
		Assert.True (Play.Object ("startEngineBtn").transform.localScale.x > 1);
		Play.Then ("GameManger Button StartEngine");
		Assert.True (!Shown ("StartEnginePanel") && Shown ("ControlBtns"));
		// The indices 2, 0, 1 show that ChangeControl wraps from 2 back to 0.
		foreach (var controller in new[] { 2, 0, 1 }) {
			Play.Then ("GameManger Button ChangeControl");
			Assert.Equal (controller, RCC_MobileButtons.instance.controller);
		}
		// The inner camera is the first child of the InnerCam object. CameraChange swaps it with
		// the main camera, so two presses restore the starting view.
		var innerCamera = GameObject.FindGameObjectWithTag ("InnerCam").transform.GetChild (0).gameObject;
		Play.Then ("GameManger Button CameraChange");
		Assert.True (innerCamera.activeSelf && !Shown ("MainCamera"));
		Play.Then ("GameManger Button CameraChange");
		Assert.True (!innerCamera.activeSelf && Shown ("MainCamera"));
		Play.Then ("GameManger reverseGear");
		Assert.True (!Shown ("forwardBtn") && Shown ("reverseBtn"));
		Play.Then ("GameManger forwardGear");
		Assert.True (Shown ("forwardBtn") && !Shown ("reverseBtn"));
		// The slider values 0.5, 1 and 0 select N, R and D. Single also asserts that exactly one
		// gear label is shown.
		foreach (var (value, gear) in new[] { ("0.5", "N"), ("1", "R"), ("0", "D") }) {
			Play.Then ("GameManger GearShifting " + value);
			Assert.Equal (gear, new[] { "D", "N", "R" }.Single (Shown));
		}
	}

	[Fact]
	public void PauseFreezesTimeWithOneInterstitialAndResumeUndoesIt ()
	{
		Play.Level (1);
		Play.Then ("GameManger Button Pause", "wait 1");
		// The timer is read after a second of pause, then compared after a second pause of one
		// second. An equal value means the countdown didn't move while paused.
		var time = Play.Object ("TimeText").GetComponent<Text> ().text;
		Assert.True (Time.timeScale == 0 && Shown ("PausePanel") && !Shown ("ControlBtns"));
		Play.Then ("GameManger Button Resume");
		Assert.True (Time.timeScale == 1 && !Shown ("PausePanel") && Shown ("ControlBtns"));
		Play.Then ("GameManger Button Pause", "wait 1");
		Assert.Equal (time, Play.Object ("TimeText").GetComponent<Text> ().text);
		// Two pauses produce one interstitial.
		Assert.Equal (1, Interstitials ());
	}

	// One interstitial for the failure: Heyzap only when neither AdMob nor Unity Ads is ready.
	[Fact]
	public void RunningOutOfTimeFailsTheLevelWithOneInterstitial ()
	{
		Play.Level (1);
		// The failure lands between 118 and 121 seconds after the engine starts.
		Play.Then ("wait 118");
		Assert.False (Shown ("FailedPanel"));
		Play.Then ("wait 3");
		Assert.True (Shown ("FailedPanel") && !Shown ("ControlBtns"));
		Assert.Equal ("0:00", Play.Object ("TimeText").GetComponent<Text> ().text);
		Assert.Equal (1, Interstitials ());
		Assert.True (Heyzap.HZInterstitialAd.IsAvailable ());
	}

	[Fact]
	public void ParkingCompletesTheLevelAndPaysItsCashOnce ()
	{
		Play.Level (2);
		// x 50 is the level 2 parking spot. Within 0.1 s the controls hide and the bus camera's
		// Rotation flag is set.
		Play.Then ("move Player 50 0 0", "wait 0.1");
		var busCamera = GameObject.FindGameObjectWithTag ("MainCameraBus").transform.GetChild (0).gameObject;
		Assert.True (!Shown ("ControlBtns") && busCamera.activeSelf && busCamera.GetComponent<Animator> ().GetBool ("Rotation"));
		Play.Then ("wait 3");
		Assert.True (Shown ("CompletePanel"));
		// Level 2 shows 1000 cash, and MyLevels becomes 2.
		Assert.Equal ("1000", Play.Object ("cashText").GetComponent<Text> ().text);
		Assert.Equal (2, PlayerPrefs.GetInt ("MyLevels"));
		Play.Then ("wait 3");
		// LevelCash reads 1000 only after a further wait, which shows the reward was added a
		// single time.
		Assert.Equal (1000, PlayerPrefs.GetInt ("LevelCash"));
	}

	[Fact]
	public void BackingOutOfTheParkingOrHittingTheObstacleFails ()
	{
		Play.Level (1);
		// At x 56 the bus is past the parking area. The fail comes between 0.9 and 1.1 s and sets
		// timeScale to 0.
		Play.Then ("move Player 56 0 0", "wait 0.9");
		Assert.False (Shown ("FailedPanel"));
		Play.Then ("wait 0.2");
		Assert.True (Shown ("FailedPanel") && Time.timeScale == 0);
		// Play.Level resets everything. At x 62 the obstacle fails the level within 0.02 s.
		Play.Level (1);
		Play.Then ("move Player 62 0 0", "wait 0.02");
		Assert.True (Shown ("FailedPanel"));
	}

	[Fact]
	public void RefuellingShowsTheStationForTenSeconds ()
	{
		Play.Level (1);
		// x 20 is the fuel station. Within 0.1 s its camera turns on, the controls hide and
		// FuelMan's Fuel flag is set.
		Play.Then ("move Player 20 0 0", "wait 0.1");
		var camera = GameObject.FindGameObjectWithTag ("GasStationCamera").transform.GetChild (0);
		Assert.True (camera.gameObject.activeSelf && !Shown ("ControlBtns") && Animator ("FuelMan").GetBool ("Fuel"));
		Assert.True (GameObject.FindGameObjectWithTag ("FuelImage").transform.GetChild (0).gameObject.activeSelf);
		// The station camera is rotated to look from its own position toward the FuelMan object.
		Assert.Equal (Quaternion.LookRotation (GameObject.FindGameObjectWithTag ("FuelMan").transform.position - camera.position), camera.rotation);
		// Twelve seconds covers the ten-second refuel, after which the camera, controls, fuel flag
		// and fuel image are all reversed.
		Play.Then ("wait 12");
		Assert.True (!camera.gameObject.activeSelf && Shown ("ControlBtns") && !Animator ("FuelMan").GetBool ("Fuel"));
		Assert.False (GameObject.FindGameObjectWithTag ("FuelImage").transform.GetChild (0).gameObject.activeSelf);
	}

	[Fact]
	public void TheGateOpensOnlyOnItsLevels ()
	{
		// Each of the levels 1 to 10 starts fresh. At x 10 the gate animator is enabled only on
		// levels 3, 4 and 6 to 10.
		foreach (var level in Enumerable.Range (1, 10)) {
			Play.Level (level);
			Play.Then ("move Player 10 0 0", "wait 0.02");
			Assert.Equal (new[] { 3, 4, 6, 7, 8, 9, 10 }.Contains (level), GameObject.FindGameObjectWithTag ("MainGate").GetComponent<Animator> ().enabled);
		}
	}

	[Fact]
	public void PassengersBoardAndRideWithTheBus ()
	{
		Play.Level (10);
		Play.Then ("move Player 30 0 0", "wait 4");
		Assert.True (Animator ("Bus0").GetBool ("DoorOpen"));
		Play.Then ("wait 11");
		var bus = GameObject.FindGameObjectWithTag ("Player");
		// Every passenger is parented to the bus and has Sit set, which is why it moves with the
		// bus later.
		Assert.All (Pessengers (), p => Assert.True (p.transform.parent == bus.transform && p.GetComponent<Animator> ().GetBool ("Sit")));
		// Carriage returns are removed so that the line "Collide" followed by a line "3" matches
		// whatever the newline style.
		Assert.Contains ("Collide\n3", Play.Output.Replace ("\r", ""));
		Assert.False (Animator ("Bus0").GetBool ("DoorOpen"));
		Assert.True (Shown ("ControlBtns") && !GameObject.FindGameObjectWithTag ("MainCameraBus").transform.GetChild (0).gameObject.activeSelf);
		// After boarding, the Arrows2 child is shown and the Arrows child is hidden.
		Assert.True (GameObject.FindGameObjectWithTag ("Arrows2").transform.GetChild (0).gameObject.activeSelf);
		Assert.False (GameObject.FindGameObjectWithTag ("Arrows").transform.GetChild (0).gameObject.activeSelf);
		Play.Then ("move Player 35 0 0", "wait 0.02");
		// Passenger 1 follows the parent bus and ends at exactly x 35.
		Assert.Equal (35, Pessengers () [1].transform.position.x);
	}

	[Fact]
	public void PassengersGetOffAtTheDropAndTheLevelCompletes ()
	{
		// Drives on as soon as the controls come back, and the drop hides them again.
		Play.Level (1);
		// x 40 is the drop point, and the controls hide within 0.5 s of reaching it.
		Play.Then ("move Player 30 0 0", "wait 14", "move Player 40 0 0", "wait 0.5");
		Assert.False (Shown ("ControlBtns"));
		Play.Then ("wait 11.5");
		// Twelve seconds after reaching the drop, at least one passenger has walked past z 2, but
		// the level isn't complete yet.
		Assert.True (Pessengers ().Any (p => p.transform.position.z > 2) && !Shown ("CompletePanel"));
		Play.Then ("wait 9");
		// After 21 s at the drop, every passenger is unparented with IdleAgain set, and the
		// complete panel shows.
		Assert.All (Pessengers (), p => Assert.True (p.transform.parent == null && p.GetComponent<Animator> ().GetBool ("IdleAgain")));
		Assert.True (Shown ("CompletePanel"));
	}

	[Fact]
	public void OnLevelEightTheDroppedPassengersAreHidden ()
	{
		PickUp (8);
		Play.Then ("move Player 40 0 0", "wait 21");
		// On level 8 all passengers are deactivated after 21 s at the drop, while the complete
		// panel stays hidden.
		Assert.True (Pessengers ().All (p => !p.activeSelf) && !Shown ("CompletePanel"));
	}

	[Fact]
	public void OnLevelsFiveAndNineTheDropWaitsForRefuelling ()
	{
		PickUp (5);
		Play.Then ("move Player 40 0 0", "wait 21");
		// On level 5 the passengers stay parented to the Player-tagged bus at the drop.
		Assert.True (!Shown ("CompletePanel") && Pessengers ().All (p => p.transform.parent.gameObject.tag == "Player"));
		// A refuel at x 20 for 11 s, followed by a return to the drop, lets the level complete.
		Play.Then ("move Player 20 0 0", "wait 11", "move Player 40 0 0", "wait 21");
		Assert.True (Shown ("CompletePanel"));
	}

	[Fact]
	public void TheSeatingAnimationEventActsOnlyBeforeTheDrop ()
	{
		PickUp (1);
		// Fixer is called as a command. Before the drop it sets Sit on every passenger, keeps the
		// door closed and leaves WheelColliders at y 0.
		Play.Then ("Pessenger1 Fixer");
		Assert.True (Pessengers ().All (p => p.GetComponent<Animator> ().GetBool ("Sit")) && !Animator ("Bus0").GetBool ("DoorOpen"));
		Assert.Equal (0, GameObject.FindGameObjectWithTag ("WheelColliders").transform.localPosition.y);
		// After 4 s at the drop, a second Fixer call opens the door and raises WheelColliders
		// above 0.
		Play.Then ("move Player 40 0 0", "wait 4", "Pessenger1 Fixer");
		Assert.True (Animator ("Bus0").GetBool ("DoorOpen"));
		Assert.True (GameObject.FindGameObjectWithTag ("WheelColliders").transform.localPosition.y > 0);
	}

	[Fact]
	public void LevelEndButtonsRestartGoOnOrGoHome ()
	{
		Play.Level (1);
		var game = GameManger.instance;
		Play.Then ("GameManger Button Restart", "wait 0.1");
		// Restart reloads scene 2, so GameManger.instance becomes a new object.
		Assert.True (GameManger.instance != game && Shown ("Level1") && Play.Scene == 2);
		Play.Then ("GameManger Button Next", "wait 0.1");
		Assert.True (Shown ("Level2") && !Shown ("Level1"));
		Play.Then ("GameManger Button Home");
		Assert.True (Shown ("loadingPanel"));
		// Home shows the loading panel, and scene 1 loads between 3.9 and 4.1 s later.
		Play.Then ("wait 3.9");
		Assert.Equal (2, Play.Scene);
		Play.Then ("wait 0.2");
		Assert.Equal (1, Play.Scene);
		// Next on level 10 returns to scene 1 with level selection open instead of the main menu.
		Play.Level (10);
		Play.Then ("GameManger Button Next", "wait 0.1");
		Assert.True (Play.Scene == 1 && Shown ("LevelSelectionPanel") && !Shown ("MainMenuPanel"));
	}

	[Fact]
	public void OneEnvironmentSurvivesSceneLoads ()
	{
		Play.Level (1);
		Play.Then ("GameManger Button Restart", "wait 0.1", "GameManger Button Restart", "wait 0.1");
		// Two restarts still leave a single Environment object, and LevelManager._instance stays
		// set.
		Assert.Single (Engine.objects, o => o.name == "Environment");
		Assert.True (LevelManager._instance != null);
	}
}
