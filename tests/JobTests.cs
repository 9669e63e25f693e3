using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job the game offers, driven through the host's scenes and commands.
public class JobTests
{
	readonly StringWriter printed = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets a fresh writer and a freshly
	/// booted host.
	/// </summary>
	public JobTests ()
	{
		// Redirected before booting so the splash's interstitial request, printed during boot, is
		// captured for the first test.
		Console.SetOut (printed);
		Host.Boot ();
	}

	static string Run (params string[] lines)
	{
		// Only the last command's screen is returned; with no commands this stays null.
		string screen = null;
		foreach (var line in lines)
			screen = Host.Run (line);
		return screen;
	}

	static bool Shows (string name) { return Object.FindObjectsOfType<GameObject> ().Any (g => g.name == name); }
	static T Find<T> () where T : Object { return Object.FindObjectOfType<T> (); }
	static Transform Rikshaw { get { return GameObject.FindWithTag ("Player").transform; } }

	// Splash, menu's Play, level select, then the level's build index.
	static void Level (int index) { Run ("wait 3", "click Play", "click loadlevel " + index, "wait 2"); }

	// Returns what the game printed since the last call.
	string Printed ()
	{
		string text = printed.ToString ();
		// Emptying the buffer makes each call return only output printed after the previous call.
		printed.GetStringBuilder ().Clear ();
		return text;
	}

	// The ad printed since the last call, the panel shown, time stopped.
	void Halted (string ad, string panel)
	{
		Assert.Contains (ad, Printed ());
		Assert.True (Shows (panel));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void SplashAsksAnInterstitialThenLoadsTheMenuAfterThreeSeconds ()
	{
		Assert.Contains ("ad: interstitial", Printed ());
		Assert.StartsWith ("scene 0", Run ("wait 2.9"));
		Assert.StartsWith ("scene 1", Run ("wait 0.1"));
	}

	[Fact]
	public void MenuOpensWithSoundOnAndTheToggleSwapsAndSavesIt ()
	{
		Run ("wait 3");
		Assert.Contains ("ad: banner", Printed ());
		Assert.True (Shows ("soundOff") && !Shows ("soundOn") && !AudioListener.pause);
		Run ("click Sound");
		Assert.True (AudioListener.pause && Shows ("soundOn") && !Shows ("soundOff"));
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Run ("click Sound");
		Assert.True (!AudioListener.pause && Shows ("soundOff") && !Shows ("soundOn"));
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));

		// Every visit turns sound back on, whatever was saved.
		Run ("click Sound", "click Play", "click BackToMainMenu");
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.True (!AudioListener.pause && Shows ("soundOff"));
	}

	[Fact]
	public void MoreGamesAndRateUsOpenTheirStorePages ()
	{
		Run ("wait 3", "click more");
		Assert.Equal ("https://play.google.com/store/search?q=dormerex", Application.openedURL);
		Run ("click RateUs");
		Assert.Equal ("https://play.google.com/store/apps/details?id=com.Company.ProductName", Application.openedURL);
	}

	[Fact]
	public void EscapeInTheMenuQuits ()
	{
		Run ("wait 3", "key Escape");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void PlayOpensLevelSelectWithLevelsUnlockedAndPickingOneLoadsItTwoSecondsLater ()
	{
		Run ("wait 3");
		// Discards the menu's banner output so only the level select's ads are checked.
		Printed ();
		Assert.StartsWith ("scene 2, time 1", Run ("click Play"));
		string ads = Printed ();
		Assert.Contains ("ad: video", ads);
		Assert.Contains ("ad: banner hidden", ads);
		Assert.False (Shows ("loadingPanel"));
		for (int i = 1; i <= 10; i++)
			Assert.True (Shows ("level" + i) && !Shows ("level" + i + "Lock"));

		Run ("click loadlevel 7");
		Assert.True (Shows ("loadingPanel"));
		Assert.StartsWith ("scene 2", Run ("wait 1.9"));
		Assert.StartsWith ("scene 7", Run ("wait 0.1"));
	}

	[Fact]
	public void BackFromLevelSelectShowsAnInterstitialAndTheMenu ()
	{
		Run ("wait 3", "click Play");
		Printed ();
		Assert.StartsWith ("scene 1", Run ("click BackToMainMenu"));
		Assert.Contains ("ad: interstitial", Printed ());
	}

	[Fact]
	public void CountdownShowsRoundedSecondsAndEndsTheGameAtZero ()
	{
		Level (3);
		// After 0.6 seconds, 59.4 seconds remain and are shown rounded to 59.
		Assert.EndsWith ("timer 59, energy 100", Run ("wait 0.6"));
		Printed ();
		Run ("wait 60");
		Halted ("ad: video", "GameOverPanel");
		Assert.Equal (0, AudioListener.volume);
		// A further second after game over must not request a second ad.
		Run ("wait 1");
		Assert.DoesNotContain ("ad:", Printed ());

		// The next level or menu has sound again.
		Run ("click restart");
		Assert.Equal (1, AudioListener.volume);
		// After 61 seconds the restarted level has ended again, which shows the panel with
		// MainMenu.
		Run ("wait 61", "click MainMenu");
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void BoostSlowsTimeSwapsCamerasAndStacksSpeed ()
	{
		Level (3);
		Run ("hit boost");
		Assert.True (Shows ("cam") && !Shows ("rccCamera"));
		Assert.Equal (0.5f, Time.timeScale);
		Run ("hit boost");
		// Two boosts give 200, against 100 on a fresh level.
		Assert.Equal (200, Find<RCCCarControllerV2> ().speed);
	}

	[Fact]
	public void ResetTriggerShakesOnceThenTheRaceCameraReturns ()
	{
		Level (3);
		Run ("hit boost", "hit reset");
		Assert.True (Shows ("shakeCam") && !Shows ("cam"));
		Assert.Equal (1, Time.timeScale);
		var shakeCam = Object.FindObjectsOfType<GameObject> ().First (g => g.name == "shakeCam").transform;
		// "wait 0" advances a single frame: the first moves the shake camera and the second
		// restores the race camera.
		Run ("wait 0");
		Assert.NotEqual (Vector3.zero, shakeCam.position);
		Run ("wait 0");
		Assert.True (Shows ("rccCamera") && !Shows ("shakeCam"));
	}

	[Fact]
	public void NosWidensTheViewForThreeScaledSeconds ()
	{
		Level (3);
		Run ("hit NOS");
		Assert.True (Shows ("NOS") && Shows ("motionCam") && !Shows ("rccCamera"));
		var camera = Find<Camera> ();
		Run ("wait 1");
		Assert.InRange (camera.fieldOfView, 79, 80);
		Run ("wait 1.9");
		Assert.True (Shows ("NOS"));
		Run ("wait 0.1");
		Assert.False (Shows ("NOS") || Shows ("motionCam"));
		Assert.Equal (60, camera.fieldOfView);
	}

	[Fact]
	public void NosLastsTwiceAsLongAtHalfTimeAndWaitsStopWhilePaused ()
	{
		Level (3);
		// Boost halves time, so NOS's three scaled seconds take six real ones and it is still
		// showing after three.
		Run ("hit boost", "hit NOS", "wait 3");
		Assert.True (Shows ("NOS"));
		// While paused, the five seconds advance neither NOS nor the countdown, which is why the
		// timer reads 58 on resume.
		Run ("click pause", "wait 5");
		Assert.True (Shows ("NOS"));
		Assert.Contains ("timer 58,", Run ("click resume"));
		// Resume sets time back to 1, so the remaining 1.5 scaled seconds take 1.5 real ones.
		Run ("wait 1.5");
		Assert.False (Shows ("NOS"));
	}

	[Fact]
	public void DeathTrapsTakeFiveEnergyAndEndTheGameAtZero ()
	{
		Level (3);
		Assert.EndsWith ("energy 95", Run ("hit DeathTraps"));
		// The first hit leaves 95 and eighteen more leave 5, so the twentieth hit reaches zero.
		for (int i = 0; i < 18; i++)
			Run ("hit DeathTraps");
		Assert.False (Shows ("GameOverPanel"));
		Printed ();
		Run ("hit DeathTraps");
		Halted ("ad: video", "GameOverPanel");
	}

	[Fact]
	public void GameOverShowsARewardedAdAndWatchingItRespawnsAtTheNearestResetPoint ()
	{
		Level (3);
		// The nearest reset point to z 180 is at z 200.
		Rikshaw.position = new Vector3 (0, 0, 180);
		Run ("hit GameOver");
		Halted ("ad: rewarded video", "GameOverPanel");
		Run ("wait 0");
		Assert.False (Shows ("GameOverPanel"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (new Vector3 (0, 0, 200), Rikshaw.position);
	}

	[Fact]
	public void ResetPositionMovesToTheNearestPointAndTiesGoToTheLater ()
	{
		Level (3);
		GameObject.FindWithTag ("Player").GetComponent<Rigidbody> ().velocity = new Vector3 (1, 2, 3);
		// At z 50 the player is equally far from the points at 0 and 100, and the later point
		// wins.
		Rikshaw.position = new Vector3 (0, 0, 50);
		Run ("click resetPosition");
		Assert.Equal (new Vector3 (0, 0, 100), Rikshaw.position);
		Assert.Equal (Find<ResetPos> ().resetPositions[1].transform.rotation, Rikshaw.rotation);
		Assert.Equal (Vector3.zero, GameObject.FindWithTag ("Player").GetComponent<Rigidbody> ().velocity);
		Assert.False (Shows ("Roatatingcamera"));
		// At z 40 the point at 0 is strictly nearer.
		Rikshaw.position = new Vector3 (0, 0, 40);
		Run ("click resetPosition");
		Assert.Equal (Vector3.zero, Rikshaw.position);
	}

	[Fact]
	public void LevelCompleteRaisesProgressThenShowsThePanelTwoSecondsLater ()
	{
		// Completing level 12 saves progress 13.
		Level (12);
		Run ("hit LevelComplete");
		Assert.Equal (13, PlayerPrefs.GetInt ("Completedlevel"));
		Assert.False (Shows ("LevelCompletePanel"));
		Printed ();
		Run ("wait 2");
		Halted ("ad: video", "LevelCompletePanel");

		// Never lowered.
		PlayerPrefs.SetInt ("Completedlevel", 20);
		Run ("hit LevelComplete");
		Assert.Equal (20, PlayerPrefs.GetInt ("Completedlevel"));
	}

	[Fact]
	public void PauseAndResume ()
	{
		Level (3);
		Printed ();
		Run ("click pause");
		Halted ("ad: video", "pausePanel");
		Run ("click resume");
		Assert.False (Shows ("pausePanel"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RestartLoadsTheSameLevelAfresh ()
	{
		Level (5);
		Run ("hit boost", "click pause");
		Assert.StartsWith ("scene 5, time 1", Run ("click restart"));
		Assert.Equal (100, Find<RCCCarControllerV2> ().speed);
	}

	[Fact]
	public void LeavingALevelGoesToTheMenuOrLevelSelect ()
	{
		Level (3);
		Run ("click pause");
		Printed ();
		Assert.StartsWith ("scene 1, time 1", Run ("click MainMenu"));
		Assert.Contains ("ad: interstitial", Printed ());
		Level (3);
		// NextLevel leads to level select rather than loading another level.
		Assert.StartsWith ("scene 2", Run ("click NextLevel"));
		Run ("click loadlevel 3", "wait 2");
		Assert.StartsWith ("scene 2", Run ("click selectLevels"));
	}

	[Fact]
	public void TheSavedCarIsShownAndFollowedByTheRaceCamera ()
	{
		PlayerPrefs.SetInt ("Selected Car", 1);
		Level (3);
		Assert.True (Shows ("car1") && !Shows ("car0"));
		Assert.Equal ("car1", Find<RCCCarCamera> ().playerCar.gameObject.name);
	}
}
