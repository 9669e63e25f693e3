/*
 * Shows a loading panel, waits two seconds, then loads the scene with the build index passed in,
 * or goes back to the main menu after an interstitial ad.
 */
using UnityEngine;
using System.Collections;

public class LoadLevels : MonoBehaviour {



	public GameObject loadingPanel;
	private int levelSelected;
	void Start () {

		// This is reset because WaitForSeconds uses scaled time, so a timeScale of 0 left over
		// from a paused scene would stop loadingWait from ever finishing.
		Time.timeScale = 1f;
		loadingPanel.SetActive (false);
		AdsManager.HideBanner ();
	}
	

	void Update () {
	
	}

	public void loadlevel(int level)
	{
		loadingPanel.SetActive (true);
		levelSelected = level;
		StartCoroutine(loadingWait());
	}
	IEnumerator loadingWait()
	{
		yield return new WaitForSeconds (2f);
		Application.LoadLevel (levelSelected);
	}
	public void BackToMainMenu()
	{
		AdsManager.ShowAdmobInterstitial ();
		Application.LoadLevel ("Main Menu");
	}

}
