/*
 * Checks the splash and menu scenes. Each test starts the program with Play.Start, may write
 * PlayerPrefs after the splash wait, then drives MainMneuManager commands. It inspects panels,
 * buttons, PlayerPrefs, the audio state and the service lines printed to the console. Panel swaps
 * happen behind a black fade, so the waits bracket the moment each change takes place.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
	/// <summary>
	/// Reads the Levels button for a level index. An unknown index makes Play.Object throw.
	/// </summary>
	static bool Interactable (int level)
	{
		return Play.Object ("Levels" + level).GetComponent<Button> ().interactable;
	}

	[Fact]
	public void SplashFillsTheBarThenLoadsTheMenu ()
	{
		// The bar is full by 2.9 s, and scene 1 loads between 2.9 and 3.3 s.
		Play.Start ("wait 2.9");
		Assert.Equal (0, Play.Scene);
		Assert.Equal (1, Play.Object ("bar").GetComponent<Image> ().fillAmount);
		Play.Then ("wait 0.4");
		Assert.Equal (1, Play.Scene);
	}

	[Fact]
	public void MenuStartOpensSavedLevelsShowsCashAndStartsServices ()
	{
		Play.Start ();
		// The prefs are written before any wait, so the menu reads them when it loads.
		PlayerPrefs.SetInt ("MyLevels", 3);
		PlayerPrefs.SetInt ("LevelCash", 700);
		Play.Then ("wait 3.8");
		Assert.Equal ("700", Play.Object ("LevelCash").GetComponent<Text> ().text);
		// With MyLevels 3, Levels0 to Levels3 are enabled and Levels4 to Levels9 are disabled.
		Assert.True (Enumerable.Range (0, 4).All (Interactable));
		Assert.True (Enumerable.Range (4, 6).All (level => !Interactable (level)));
		Assert.Contains ("admob: init, banner 'YOUR_ADMOB_BANNER_ID'", Play.Output);
		Assert.Contains ("OneSignal: started for 'YOUR_ONESIGNAL_APP_ID', notifications opened go to HandleNotificationOpened", Play.Output);
		Assert.Equal (OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
		// playBtn starts at scale 1 and is scaled past 1 within three more seconds.
		Assert.Equal (1, Play.Object ("playBtn").transform.localScale.x);
		Play.Then ("wait 3");
		Assert.True (Play.Object ("playBtn").transform.localScale.x > 1);
	}

	[Fact]
	public void MenuPanelsSwapBehindTheFadeAndDialogsOpenAndClose ()
	{
		// Play turns on blackPanel. The main menu stays until between 0.9 and 1.1 s, and the fade
		// is gone by 2.1 s.
		Play.Start ("wait 4", "MainMneuManager Buttons Play", "wait 0.9");
		Assert.True (Shown ("blackPanel") && Shown ("MainMenuPanel") && !Shown ("LevelSelectionPanel"));
		Play.Then ("wait 0.2");
		Assert.True (!Shown ("MainMenuPanel") && Shown ("LevelSelectionPanel"));
		Play.Then ("wait 1");
		Assert.False (Shown ("blackPanel"));
		Assert.Contains ("admob: banner LS shown", Play.Output);
		// Going back fades again, and the level selection banner is removed.
		Play.Then ("MainMneuManager Buttons LevelSelectionBack", "wait 2.1");
		Assert.True (Shown ("MainMenuPanel") && !Shown ("LevelSelectionPanel") && !Shown ("blackPanel"));
		Assert.Contains ("admob: banner LS removed", Play.Output);
		Play.Then ("MainMneuManager Buttons Settings");
		Assert.True (Shown ("SettingsPanel"));
		Play.Then ("MainMneuManager closeSetting", "MainMneuManager Buttons Exit");
		Assert.True (!Shown ("SettingsPanel") && Shown ("ExitPanel"));
		Play.Then ("MainMneuManager Buttons No", "MainMneuManager Buttons RateUs");
		Assert.False (Shown ("ExitPanel"));
		Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/details?id=", Play.Output);
		Play.Then ("MainMneuManager Buttons Yes");
		// Yes on the exit dialog quits, which Engine.quit records.
		Assert.True (Engine.quit);
	}

	[Fact]
	public void SoundAndMusicButtonsPauseAndSwap ()
	{
		// SoundOff pauses AudioListener and swaps the sound buttons. MusicOff hides AudioSourcE
		// and MusicOff, and the On buttons reverse both.
		Play.Start ("wait 4", "MainMneuManager Buttons SoundOff", "MainMneuManager Buttons MusicOff");
		Assert.True (AudioListener.pause);
		Assert.True (Play.Object ("SoundOnButton").activeSelf && !Play.Object ("SoundOffButton").activeSelf);
		Assert.False (Play.Object ("AudioSourcE").activeSelf || Play.Object ("MusicOff").activeSelf);
		Play.Then ("MainMneuManager Buttons SoundOn", "MainMneuManager Buttons MusicOn");
		Assert.False (AudioListener.pause);
		Assert.True (Play.Object ("SoundOffButton").activeSelf && Play.Object ("AudioSourcE").activeSelf && Play.Object ("MusicOff").activeSelf);
	}

	static int Bus ()
	{
		// Returns the index of the single shown MyCars model. Single throws if none or more than
		// one is shown.
		return Enumerable.Range (0, 3).Single (i => Shown ("MyCars" + i));
	}

	[Fact]
	public void GarageCyclesBusesAndBuysWithEnoughCash ()
	{
		Play.Start ("wait 4", "MainMneuManager Buttons Garage", "wait 2.1", "MainMneuManager Buttons Next");
		Assert.Equal (1, Bus ());
		Assert.True (Shown ("buyButton") && Shown ("PriceBlue") && !Shown ("selectButton"));
		// The first Buy leaves the buy button shown. With 1600 cash, buying bus 1 costs 1500,
		// which leaves 100 and sets Cars to 1.
		Play.Then ("MainMneuManager Buttons Buy");
		Assert.True (Shown ("buyButton"));
		PlayerPrefs.SetInt ("LevelCash", 1600);
		Play.Then ("MainMneuManager Buttons Buy");
		Assert.Equal (1, PlayerPrefs.GetInt ("Cars"));
		Assert.Equal (100, PlayerPrefs.GetInt ("LevelCash"));
		Assert.True (Shown ("selectButton") && !Shown ("buyButton") && !Shown ("PriceBlue"));
		Play.Then ("MainMneuManager Buttons Next");
		// Bus 2 isn't bought, so it shows Buy and its yellow price.
		Assert.True (Bus () == 2 && Shown ("buyButton") && Shown ("PriceYellow"));
		Play.Then ("MainMneuManager Buttons Next");
		// Next wraps from bus 2 to bus 0, which offers Select.
		Assert.True (Bus () == 0 && Shown ("selectButton"));
		Play.Then ("MainMneuManager Buttons Previous");
		Assert.True (Bus () == 2 && Shown ("buyButton"));
		// Selecting bus 1 sets currentVehicle to 1 and opens level selection after the fade.
		Play.Then ("MainMneuManager Buttons Previous", "MainMneuManager Buttons Select", "wait 2.1");
		Assert.Equal (1, MainMneuManager.currentVehicle);
		Assert.True (Shown ("LevelSelectionPanel") && !Shown ("GaragePanel"));
		Play.Then ("MainMneuManager Buttons GarageBack");
		Assert.Contains ("admob: banner BS removed", Play.Output);
	}

	// Cars holds the highest bought index: wrapping back to an owned last bus offers Select, not Buy.
	[Fact]
	public void GarageWrapsBackToAnOwnedLastBusForSelection ()
	{
		Play.Start ("wait 4");
		PlayerPrefs.SetInt ("Cars", 2);
		Play.Then ("MainMneuManager Buttons Garage", "wait 2.1", "MainMneuManager Buttons Previous");
		Assert.Equal (2, Bus ());
		Assert.True (Shown ("selectButton") && !Shown ("buyButton") && !Shown ("PriceYellow"));
	}

	[Fact]
	public void LevelSelectionLoadsTheGameBehindTheLoadingBar ()
	{
		// Level 3 is still loading in scene 1 at 2.5 s, and scene 2 is loaded by 3.5 s.
		Play.Start ("wait 4", "MainMneuManager LevelSelection 3", "wait 2.5");
		Assert.True (Shown ("LoadingPanel") && Play.Scene == 1);
		Assert.Contains ("admob: banner LP shown", Play.Output);
		Play.Then ("wait 1");
		Assert.Equal (2, Play.Scene);
		Assert.True (Shown ("Level3"));
	}
}
