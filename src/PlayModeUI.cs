/*
 * Handles the in-level buttons: pause stops the game by setting timeScale to 0 behind the pause
 * panel, resume sets it back to 1, and the other buttons load the current, menu or level-select
 * scene.
 */
using UnityEngine;

public class PlayModeUI : MonoBehaviour {


	public GameObject pausePanel;
	public GameObject GameOverPanel;
	public GameObject LevelCompletePanel;
	void Start () 
	{
	
	}
	
	
	void Update () 
	{
	
	}

	public void pause()
	{
		AdsManager.showUnityAdmobHeyzapp ();
		pausePanel.SetActive (true);
		Time.timeScale = 0f;
	}
	public void resume()
	{
		pausePanel.SetActive (false);
		Time.timeScale = 1f;
	}
	public void restart()
	{
		Application.LoadLevel (Application.loadedLevel);
		Time.timeScale = 1f;
	}

	public void MainMenu()
	{
		AdsManager.ShowAdmobInterstitial ();
		Application.LoadLevel ("Main Menu");
	}
	public void NextLevel()
	{
		Application.LoadLevel ("LoadLevels");
	}

}
