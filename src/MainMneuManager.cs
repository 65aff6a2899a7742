/*
 * Drives the menu scene. Start unlocks level buttons from saved progress, and the button handlers
 * move between panels through a black fade. The garage lets the player browse buses and buy them
 * with cash kept in PlayerPrefs. Picking a level runs a loading bar and then loads the next build
 * scene. The static currentLevel and currentVehicle carry the player's choices into that scene,
 * where GameManger reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMneuManager : MonoBehaviour {

	public GameObject LevelSelectionPanel;
	public GameObject buyButton;
	public GameObject SettingsPanel;
	public GameObject GaragePanel;
	public GameObject ExitPanel;
	public GameObject LoadingPanel;
	public GameObject MainMenuPanel;
	public GameObject SoundOnButton;
	public GameObject SoundOffButton;
	public GameObject MusicOn;
	public GameObject MusicOff;
	public GameObject selectButton;
	public GameObject playBtn;

	public Image loadingBar;

	public RectTransform blackPanel;

	/// <summary>
	/// A 1-based level number set by LevelSelection; GameManger indexes its arrays with
	/// currentLevel - 1. It is static, so it survives the scene load.
	/// </summary>
	public static int currentLevel;
	/// <summary>
	/// Child index under the Vehicles-tagged object in the game scene, copied from carIndex when
	/// Select is pressed.
	/// </summary>
	public static int currentVehicle;

	public GameObject[] MyCars;
	public GameObject[] Levels;

	public Text LevelCash;

	public GameObject PriceBlue;
	public GameObject PriceYellow;
	/// <summary>
	/// Set in Start; GameManger's Home button uses it to switch this scene's panels back to the
	/// main menu.
	/// </summary>
	public static MainMneuManager instance;

	public GameObject AudioSourcE;

	public AudioSource AS;
	public AudioClip AC;

	/// <summary>
	/// Index of the MyCars entry now shown. Next and Previous wrap it between 0 and MyCars.Length -
	/// 1.
	/// </summary>
	int carIndex;

	/// <summary>
	/// Opening a notification triggers no action.
	/// </summary>
	static void HandleNotificationOpened(OSNotificationOpenedResult result)
	{
	}

	void Awake()
	{
		//remote notification
		OneSignal.StartInit ("YOUR_ONESIGNAL_APP_ID")
			.HandleNotificationOpened (HandleNotificationOpened)
			.EndInit ();




		OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
	}

	//if next level pressed load curent level panel
	void Start ()
	{
		instance = this; 

		// MyLevels holds the highest completed level number, so button MyLevels is the next
		// playable level. For example, MyLevels 3 unlocks buttons 0 to 3, which are levels 1 to 4.
		// Min caps the start at the last button once the final level is done. With no save, GetInt
		// returns 0 and only the first button unlocks.
		for (int i = Mathf.Min (PlayerPrefs.GetInt ("MyLevels"), Levels.Length - 1); i >= 0; i--)
		{
			Levels [i].GetComponent<Button> ().interactable = true;
		}

		// init admob, banner ad
		admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "");

		//on next level pressed
		if (GameManger.NextLevel) {
			// GameManger sets NextLevel when Next is pressed, so coming back from the game opens
			// level selection directly.
			MainMenuPanel.SetActive (false);
			GaragePanel.SetActive (false);
			LevelSelectionPanel.SetActive (true);
		}

		//cash routine
		StartCoroutine (cashRoutine ());

		//play btn animation
		StartCoroutine (waitPlayAnim ());
	}

	//play btn animation
	IEnumerator waitPlayAnim()
	{
		// Waits three seconds before the play button starts pulsing.
		yield return new WaitForSeconds (3);
		StartCoroutine (scaleInPlay ());
	}

	//scale in play btn
	IEnumerator scaleInPlay()
	{
		// Fifteen steps of 0.005 add 0.075 to the scale over about 0.45 s. scaleOutPlay removes
		// the same amount, so the scale swings between its base and base + 0.075.
		for (int i = 0; i < 15; i++) {
			playBtn.transform.localScale += new Vector3 (0.005f, 0.005f, 0.005f);
			yield return new WaitForSeconds (0.03f);
		}
		StopCoroutine (scaleInPlay ());
		// The grow and shrink coroutines start each other in turn, so the pulse keeps going for as
		// long as this object runs coroutines.
		StartCoroutine (scaleOutPlay ());
	}

	//scale out play btn
	IEnumerator scaleOutPlay()
	{
		for (int i = 0; i < 15; i++) {
			playBtn.transform.localScale -= new Vector3 (0.005f, 0.005f, 0.005f);
			yield return new WaitForSeconds (0.03f);
		}
		StopCoroutine (scaleOutPlay ());
		StartCoroutine (scaleInPlay ());
	}

	//cash routine
	IEnumerator cashRoutine()
	{
		// Re-reads the saved cash every half second, so purchases and level rewards show without
		// any explicit refresh.
		yield return new WaitForSeconds (0.5f);
		LevelCash.text = PlayerPrefs.GetInt ("LevelCash").ToString();
		StartCoroutine (cashRoutine ());
	}

	//disable settings panel 
	public void closeSetting()
	{
		SettingsPanel.SetActive (false);
	}

	//buttons
	public void Buttons(string name)
	{
		//play buttons
		if (name == "Play") {
			AS.PlayOneShot (AC);
			// FadeInAndOut takes the panel to show first and the panel to hide second.
			FadeInAndOut (LevelSelectionPanel, MainMenuPanel);
			//show banner ad on level selection panel
			admob.Admob.Instance ().showBannerRelative (new admob.AdSize (400, 70), admob.AdPosition.BOTTOM_RIGHT, 0, "LS");
		}

		//settings buttons
		if (name == "Settings") {
			AS.PlayOneShot (AC);
			SettingsPanel.SetActive (true);
		}

		//select car button
		if (name == "Select") {
			AS.PlayOneShot (AC);
			FadeInAndOut (LevelSelectionPanel, GaragePanel);
			// carIndex is the garage index of the bus shown, stored as currentVehicle for the game scene.
			currentVehicle = carIndex; 
			//remove add on garauge panel, show add on level selection
			admob.Admob.Instance ().removeBanner ("BS");
			admob.Admob.Instance ().showBannerRelative (new admob.AdSize (400, 70), admob.AdPosition.BOTTOM_RIGHT, 0, "LS");
		}

		//garauge button
		if (name == "Garage") {
			AS.PlayOneShot (AC);
			FadeInAndOut (GaragePanel, MainMenuPanel);
			// Cars stores the highest owned bus index, and any index up to it counts as owned.
			// With no save Cars is 0, so only bus 0 shows Select.
			if (carIndex < PlayerPrefs.GetInt ("Cars") + 1) {
				selectButton.SetActive (true);
				buyButton.SetActive (false);
			}
			//show add on gaurage panel
			admob.Admob.Instance ().showBannerRelative (new admob.AdSize (400, 70), admob.AdPosition.TOP_RIGHT, 0, "BS");
		}

		//garauge back button
		if (name == "GarageBack") {
			AS.PlayOneShot (AC);
			FadeInAndOut (MainMenuPanel, GaragePanel);
			//remove add on each selection
			admob.Admob.Instance ().removeBanner ("BS");
			admob.Admob.Instance ().removeBanner ("LS");
		}

		//selection back
		if (name == "LevelSelectionBack") {
			AS.PlayOneShot (AC);
			FadeInAndOut (MainMenuPanel, LevelSelectionPanel);
			//remove add on each selection
			admob.Admob.Instance ().removeBanner ("BS");
			admob.Admob.Instance ().removeBanner ("LS");
		}

		//sound on
		if (name == "SoundOn") {
			AS.PlayOneShot (AC);
			SoundOffButton.SetActive (true);
			SettingsPanel.SetActive (false);
			// AudioListener.pause mutes all audio output, not just this source.
			AudioListener.pause = false;
		}

		//sound off
		if (name == "SoundOff") {
			SoundOnButton.SetActive (true);
			SoundOffButton.SetActive (false);
			SettingsPanel.SetActive (false);
			AudioListener.pause = true;
		}

		//music on
		if (name == "MusicOn") {
			AS.PlayOneShot (AC);
			// Music is switched by turning the AudioSourcE object on or off.
			AudioSourcE.SetActive(true);
			MusicOff.SetActive (true);
			SettingsPanel.SetActive (false);
		}

		//music off
		if (name == "MusicOff") {
			AS.PlayOneShot (AC);
			AudioSourcE.SetActive (false);
			MusicOff.SetActive (false);
			SettingsPanel.SetActive (false);
		}

		//exit btn active ExitPanel 
		if (name == "Exit") {
			AS.PlayOneShot (AC);
			ExitPanel.SetActive (true);
		}

		//exit yes btn
		if (name == "Yes") {
			AS.PlayOneShot (AC);
			Application.Quit ();
		}

		//exit no btn
		if (name == "No") {
			AS.PlayOneShot (AC);
			ExitPanel.SetActive (false);
		}

		//rate us
		if (name == "RateUs") {
			AS.PlayOneShot (AC);
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.tordalio.uphill.touristbus.driversim");
		}

		//buying a buse
		if (name == "Buy") {
			AS.PlayOneShot (AC);
			// The bus being bought is found by which MyCars entry is active. Bus 1 costs 1500 and
			// bus 2 costs 2000. If cash is short, nothing changes.
			if (MyCars [1].activeInHierarchy) {
				if (PlayerPrefs.GetInt ("LevelCash") >= 1500) {
					// Because ownership is judged by index <= Cars, setting Cars to 2 when bus 2
					// is bought also makes bus 1 count as owned.
					PlayerPrefs.SetInt ("Cars", 1);
					buyButton.SetActive (false);
					selectButton.SetActive (true);
					PriceBlue.SetActive (false);
					// The price is taken off the saved total, for example 1800 becomes 300.
					PlayerPrefs.SetInt ("LevelCash", PlayerPrefs.GetInt ("LevelCash") - 1500);
				}
			} else if (MyCars [2].activeInHierarchy) {
				if (PlayerPrefs.GetInt ("LevelCash") >= 2000) {
					PlayerPrefs.SetInt ("Cars", 2);
					buyButton.SetActive (false);
					selectButton.SetActive (true);
					PriceYellow.SetActive (false);
					PlayerPrefs.SetInt ("LevelCash", PlayerPrefs.GetInt ("LevelCash") - 2000);
				}
			}
		}

		//next btn
		if (name == "Next") {
			AS.PlayOneShot (AC);
			// The owned test runs before the increment, so carIndex < Cars means the next index
			// carIndex + 1 is at most Cars. For example, with Cars 1 and carIndex 0, bus 1 is
			// owned and Select shows.
			if (carIndex != MyCars.Length - 1) {
				if (carIndex < PlayerPrefs.GetInt ("Cars")) {
					selectButton.SetActive (true);
					buyButton.SetActive (false);
				} else {
					selectButton.SetActive (false);
					buyButton.SetActive (true);
				}
				carIndex++;
				MyCars [carIndex].SetActive (true);
				MyCars [carIndex - 1].SetActive (false);
			} else if (carIndex == MyCars.Length - 1) {
				carIndex = 0;
				MyCars [2].SetActive (false);
				MyCars [0].SetActive (true);
				selectButton.SetActive (true);
				buyButton.SetActive (false);
			}

			// Bus 0 never shows a price. Buses 1 and 2 show theirs only while Buy is visible,
			// which means they are not owned.
			if (MyCars [0].activeInHierarchy) {
				PriceBlue.SetActive (false);
				PriceYellow.SetActive (false);
			} else if (MyCars [1].activeInHierarchy && buyButton.activeInHierarchy) {
				PriceBlue.SetActive (true);
				PriceYellow.SetActive (false);
			} else if (MyCars [2].activeInHierarchy && buyButton.activeInHierarchy) {
				PriceYellow.SetActive (true);
				PriceBlue.SetActive (false);
			}
		}

		//previous btn
		if (name == "Previous") {
			AS.PlayOneShot (AC);
			if (carIndex != 0) {
				// This decrements first, then tests the new index against Cars + 1, which is the
				// same as index <= Cars.
				carIndex--;
				MyCars [carIndex].SetActive (true);
				MyCars [carIndex + 1].SetActive (false);

				if (carIndex < PlayerPrefs.GetInt ("Cars") + 1) {
					selectButton.SetActive (true);
					buyButton.SetActive (false);
				} else {
					selectButton.SetActive (false);
					buyButton.SetActive (true);
				}
			} else if (carIndex == 0) {
				// Cars holds the highest bought index, so the last bus is owned when Cars reaches it.
				if (PlayerPrefs.GetInt ("Cars") != MyCars.Length - 1) {
					buyButton.SetActive (true);
					selectButton.SetActive (false);
				} else {
					selectButton.SetActive (true);
					buyButton.SetActive (false);
				}
				// Wraps from the first bus to the last. The button state above was chosen by
				// whether Cars already reaches the last index.
				carIndex = MyCars.Length - 1;
				MyCars [0].SetActive (false);
				MyCars [2].SetActive (true);
			}

			if (MyCars [0].activeInHierarchy) {
				PriceBlue.SetActive (false);
				PriceYellow.SetActive (false);
			} else if (MyCars [1].activeInHierarchy && buyButton.activeInHierarchy) {
				PriceBlue.SetActive (true);
				PriceYellow.SetActive (false);
			} else if (MyCars [2].activeInHierarchy && buyButton.activeInHierarchy) {
				PriceYellow.SetActive (true);
				PriceBlue.SetActive (false);
			}
		}
	}

	//select level for playing
	public void LevelSelection(int num)
	{
		AS.PlayOneShot (AC);
		// num is the 1-based level number wired on each level button.
		currentLevel = num;
		//show add on loading panel
		FadeInAndOut(LoadingPanel, LevelSelectionPanel);
		// The bar grows by 0.1 every 0.3 s, so an empty bar fills in about ten steps, roughly 3 s,
		// and then loads the game scene.
		StartCoroutine (loadingBarAnim ());
		admob.Admob.Instance ().removeBanner ("BS");
		admob.Admob.Instance ().removeBanner ("LS");
		admob.Admob.Instance ().showBannerAbsolute (admob.AdSize.MediumRectangle, admob.AdPosition.TOP_RIGHT, 0, "LP");
	}

	//fade in and fade out
	public void FadeInAndOut(GameObject toActive, GameObject toInactive)
	{
		// The black panel is turned on before the tween, so its alpha change can be seen.
		blackPanel.gameObject.SetActive (true);
		// Fades to opaque over 1 s, swaps the panels while the screen is covered, then fades back
		// over 1 s and turns the panel off. The whole change takes about 2 s.
		LeanTween.alpha (blackPanel, 1, 1).setOnComplete (() => 
		{
			toInactive.SetActive (false);
			toActive.SetActive (true);
			LeanTween.alpha (blackPanel, 0, 1).setOnComplete (() => 
			{
				blackPanel.gameObject.SetActive (false);
			});
		});
	}

	//loading bar animation controller
	IEnumerator loadingBarAnim()
	{
		yield return new WaitForSeconds (0.3f);
		loadingBar.fillAmount += 0.1f;
		if (loadingBar.fillAmount >= 1) {
			Load ();
		} else {
			StartCoroutine (loadingBarAnim ());
		}
	}

	//load level
	void Load()
	{
		// The game scene must sit at the next build index. GameManger returns here by loading
		// buildIndex - 1.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}

}
