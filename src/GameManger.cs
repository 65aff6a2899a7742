using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Heyzap;

public class GameManger : MonoBehaviour {

	public static GameManger instance;
	public GameObject ControlBtns;
	public GameObject StartEnginePanel;
	public GameObject instructionPanel;
	public GameObject startEngineBtn;
	public GameObject Levels;
	public GameObject Instructions;
	public GameObject CameraChange;
	public GameObject loadingPanel;
	public GameObject PausePanel;
	public GameObject CompletePanel;
	public GameObject FailedPanel;
	public GameObject temp;
	public GameObject D, N, R;
	public GameObject forwardBtn;
	public GameObject reverseBtn;
	public AudioSource AS;
	public AudioClip AC;
	bool adBool;
	public static bool NextLevel;
	public float CurrentLevelTime;
	public float[] LevelTime;
	public int[] LevelCash;
	public Text TimeText;
	public Text cashText;
	public bool levelFailedCheck;
	public bool levelcashonetime;
	public bool steering, btns, tilt;

	void Start ()
	{
		adBool = true;
		instance = this;
		levelcashonetime = true;
		// currentLevel is 1-based, so it is shifted by one to index LevelTime, Levels and
		// Instructions; level 3 reads LevelTime[2].
		CurrentLevelTime = LevelTime [MainMneuManager.currentLevel - 1];
		Levels.transform.GetChild (MainMneuManager.currentLevel - 1).gameObject.SetActive (true);
		Instructions.transform.GetChild (MainMneuManager.currentLevel - 1).gameObject.SetActive (true);

		// currentVehicle is 0-based and picks the child under the "Vehicles" tagged object, so the
		// child order must match the garage order in MyCars.
		GameObject.FindGameObjectWithTag ("Vehicles").transform.GetChild (MainMneuManager.currentVehicle).gameObject.SetActive (true);

		// Vehicle index 2 hides the camera change button, so that bus only ever uses its default
		// camera.
		if (MainMneuManager.currentVehicle == 2)
			CameraChange.SetActive (false);
	
		steering = true;
		btns = false;
		tilt = false;

		// Running out of time only fails the level once TimeCheck has armed levelFailedCheck one
		// second after start.
		Invoke ("TimeCheck", 1);

		StartCoroutine (timerCheck ());

		//remove old banner ad
		admob.Admob.Instance ().removeAllBanner ();

		//init admob, interstitial ad
		admob.Admob.Instance ().initAdmob ("", "YOUR_ADMOB_INTERSTITIAL_ID");
		admob.Admob.Instance ().loadInterstitial ();

		//init unity ads
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

		//init heyzap 
		HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", 0);
		HZInterstitialAd.Fetch ();
	}

	//count down time, level failed when it runs out
	IEnumerator timerCheck ()
	{
		//reduce time, down to zero so the last frame shows 0:00
		CurrentLevelTime = Mathf.Max (CurrentLevelTime - Time.deltaTime, 0); 
		// The seconds part is rounded down, as the minutes are, and shown in two digits, so 61.2 seconds shows as 1:01 and 59.9 as 0:59.
		TimeText.text = Mathf.FloorToInt (CurrentLevelTime / 60) + ":" + Mathf.FloorToInt (CurrentLevelTime % 60).ToString ("00"); 
		// When the countdown reaches zero the coroutine stops restarting itself, so the timer
		// never runs again after expiry.
		if (CurrentLevelTime <= 0f) 
		{
			CurrentLevelTime = 0; 
			if (levelFailedCheck)
			{
				LevelFailed (); 
				levelFailedCheck = false; 
			}
		} 
		else 
		{
			// Each step restarts the coroutine and subtracts one frame's deltaTime, so the
			// countdown follows frame time, not the 0.01 second wait.
			yield return new WaitForSeconds (0.01f);
			StartCoroutine (timerCheck ());
		}
	}

	//for forward gear
	public void forwardGear()
	{
		forwardBtn.SetActive (true);
		reverseBtn.SetActive (false);
	}

	//for back gear
	public void reverseGear()
	{
		forwardBtn.SetActive (false);
		reverseBtn.SetActive (true);
	}

	//all buttons call this function
	public void Button(string name)
	{
		//remove start engine panel and create controlsbtns panel
		if (name == "StartEngine") {
			AS.PlayOneShot (AC);
			StartEnginePanel.SetActive (false);
			ControlBtns.SetActive (true);
		}

		//change controls
		if (name == "ChangeControl") {
			
			// Controls cycle steering to tilt, tilt to buttons, then buttons back to steering;
			// exactly one of the three flags stays true.
			if (steering) {
				RCC_MobileButtons.instance.ChangeController (2); //change to tilt
				steering = false;
				btns = false;
				tilt = true;
			} else if (tilt) {
				RCC_MobileButtons.instance.ChangeController (0); //change to btns
				steering = false;
				btns = true;
				tilt = false;
			} else if (btns) {
				RCC_MobileButtons.instance.ChangeController (1); //change to steering
				steering = true;
				btns = false;
				tilt = false;
			}

		}

		//remove ins panel and show start engine btn
		if (name == "RemoveINS") {
			instructionPanel.SetActive (false);
			startEngineBtn.SetActive (true);
		}

		//pause game
		if (name == "Pause") {
			Time.timeScale = 0f;
			PausePanel.SetActive (true);
			ControlBtns.SetActive (false);

			// adBool allows one interstitial per scene load, shared by pause, complete and failed,
			// and AdMob is tried before Unity Ads.
			if (adBool) {
				if (admob.Admob.Instance ().isInterstitialReady ()) {
					admob.Admob.Instance ().showInterstitial ();
					admob.Admob.Instance ().loadInterstitial ();
					adBool = false;
				} else if (Advertisement.IsReady ()) {
					Advertisement.Show ();
					adBool = false;
				}
			}

		}

		//home button
		if (name == "Home") {	
			Time.timeScale = 1;
			// Time scale is restored first, because Invoke is driven by scaled time and would
			// never fire while paused.
			Invoke ("Load", 4f);
			loadingPanel.SetActive (true);
			if (MainMneuManager.instance.MainMenuPanel != null) {
				MainMneuManager.instance.MainMenuPanel.SetActive (true);
				MainMneuManager.instance.LevelSelectionPanel.SetActive (false);
			}
		}

		//restart btn
		if (name == "Restart") {
			Time.timeScale = 1;
			Application.LoadLevel (Application.loadedLevel);
			ControlBtns.SetActive (true);
		}

		//next button
		if (name == "Next") {
			Time.timeScale = 1;
			// This static flag outlives the scene load and makes the menu open straight on level
			// selection.
			NextLevel = true;
			// Level 10 is treated as the last level; finishing it returns to the previous scene
			// instead of raising currentLevel.
			if (MainMneuManager.currentLevel != 10) {
				MainMneuManager.currentLevel++;
				Application.LoadLevel (Application.loadedLevel);
			} else
				SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
		}

		//resume game
		if (name == "Resume") {
			Time.timeScale = 1;
			PausePanel.SetActive (false);
			ControlBtns.SetActive (true);
		}

		//change camerasss
		if (name == "CameraChange") {
			if (GameObject.FindGameObjectWithTag ("InnerCam").transform.GetChild (0).gameObject.activeInHierarchy) {
				GameObject.FindGameObjectWithTag ("InnerCam").transform.GetChild (0).gameObject.SetActive (false);
				temp.SetActive (true);
			} else {
				GameObject.FindGameObjectWithTag ("InnerCam").transform.GetChild (0).gameObject.SetActive (true);
				temp.SetActive (false);
			}
		}

	
	}

	//level complete
	public void LevelComplete()
	{
		ControlBtns.SetActive (false);
		levelFailedCheck = false; 
		//save progress
		if (MainMneuManager.currentLevel > PlayerPrefs.GetInt ("MyLevels")) {
			PlayerPrefs.SetInt ("MyLevels", MainMneuManager.currentLevel);
		}
		//save progress ends

		//calculate cash
		if (levelcashonetime) {
			PlayerPrefs.SetInt ("LevelCash", PlayerPrefs.GetInt ("LevelCash") + LevelCash [MainMneuManager.currentLevel - 1]);
		}
		cashText.text = LevelCash [MainMneuManager.currentLevel - 1].ToString();
		//calculate cash ends

		CompletePanel.SetActive (true);
		//show intersitial ad
		if (adBool) {
			if (admob.Admob.Instance ().isInterstitialReady ()) {
				admob.Admob.Instance ().showInterstitial ();
				admob.Admob.Instance ().loadInterstitial ();
				adBool = false;
			} 
			else if (Advertisement.IsReady ()) {
				Advertisement.Show ();
				adBool = false;
			}
		}
		//intersitial ads ends
	}

	//level failed
	public void LevelFailed()
	{
		FailedPanel.SetActive (true);
		ControlBtns.SetActive (false);
		//show intersitial ad
		if (adBool) {
			if (admob.Admob.Instance ().isInterstitialReady ()) {
				admob.Admob.Instance ().showInterstitial ();
				admob.Admob.Instance ().loadInterstitial ();
				adBool = false;
			} 
			else if (Advertisement.IsReady ()) {
				Advertisement.Show ();
				adBool = false;
			}
			// Heyzap is the third choice, shown only when neither other network is ready.
			else if (HZInterstitialAd.IsAvailable ()) {
				HZInterstitialAd.Show ();
				HZInterstitialAd.Fetch ();
				adBool = false;
			}
		}
	}

	//enable timer
	public void TimeCheck()
	{
		// Called by Invoke one second after Start to arm the time-out failure.
		levelFailedCheck = true; 
	}

	//changing colors for gear 
	public void GearShifting(float val)
	{	
		print (val);
		// The slider value maps 1 to reverse, 0.5 to neutral and 0 to drive; other values leave
		// the indicators unchanged.
		if (val == 1) {
			D.SetActive (false);
			N.SetActive (false);
			R.SetActive (true);
		} else if (val == 0.5) {
			D.SetActive (false);
			N.SetActive (true);
			R.SetActive (false);
		} else if (val == 0) {
			D.SetActive (true);
			N.SetActive (false);
			R.SetActive (false);
		}
	}

	//load level
	void Load()
	{
		// The menu scene is expected to sit one build index before the game scene.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}

}
