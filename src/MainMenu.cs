/*
 * Runs the main menu: it starts play, opens store pages, quits on Escape and toggles sound,
 * keeping the choice in the "sound" PlayerPrefs key, where 1 means on and 0 means off.
 */
using UnityEngine;


public class MainMenu : MonoBehaviour {

	public GameObject soundOn;//sound on button
	public GameObject soundOff;//sound off button


	// Use this for initialization
	void Start () {
	
		Time.timeScale = 1.0f;
		
		// Each time the menu opens, Start sets sound back to on, replacing any 0 saved by an
		// earlier toggle.
		PlayerPrefs.SetInt ("sound", 1);//SET FUTURE CHECKS

		soundOff.SetActive(true);//setting sound
		soundOn.SetActive (false);

		AudioListener.pause = false;
		AudioListener.volume = 1f;

		AdsManager.ShowBanner();//Banner Ads

	}
	

	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	public void Play()
	{
		AdsManager.showUnityAdmobHeyzapp ();
		Application.LoadLevel ("LoadLevels");
	}
	public void more()
	{
		Application.OpenURL ("https://play.google.com/store/search?q=dormerex");
	}

	public void Sound(){
		// The two button objects swap along with the state, so the one showing always matches it,
		// and Save writes the key at once.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioListener.pause = true;//sound off
			soundOff.SetActive(false);
			soundOn.SetActive(true);
			
			PlayerPrefs.SetInt ("sound", 0);
			PlayerPrefs.Save ();
		}
		else {
			AudioListener.pause = false;
			soundOff.SetActive(true);//sound on
			soundOn.SetActive(false);
			
			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.Save ();
		}
	}
	public void RateUs ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
	}
}
