/*
 * Runs the player vehicle in a level: a countdown timer, trigger zones for boost, camera shake,
 * nitro, traps, completion and game over, and a respawn after a rewarded video. Update polls a
 * flag on AdsManager and, when it is set, hides the game-over panel and calls ResetPos to move the
 * vehicle. Game over and completion pause play by setting timeScale to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Rikshaw_Stunt : MonoBehaviour {

    public ResetPos PosresetOnVideo;
    public AdsManager CheckRewardedVideo;
    public bool rotate;
    public GameObject rccCamera;
	public GameObject cam;
	public GameObject NOS;
	public GameObject motionCam;
	public bool nosEffetc;
	public GameObject shakeCam;
	public Slider energy;
	public Text timmer;
	public float time;
	public float shakeTime;
	public float shakeAmount;
	public bool shake;
	public GameObject GameOverPanel;
	public GameObject LevelCompletePanel;
    /// <summary>
    /// This keeps the time-up branch to a single run per level, even though time keeps falling
    /// below zero.
    /// </summary>
    private bool timeUpPending;
    private int rewardedRespawns;

	float rotateAngle=360.0f;
	void Start () 
	{
        PosresetOnVideo = FindObjectOfType<ResetPos>();
        CheckRewardedVideo = FindObjectOfType<AdsManager>();
        timeUpPending = true;
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		energy.value = 100.0f;
		shake = false;
		nosEffetc = false;
        this.rotate = false;
		this.gameObject.GetComponent<RCCCarControllerV2> ().speed = 100f;
	}
	

	void Update () 
	{
        // The flag is cleared at the end, so each finished video gives one respawn.
        if (CheckRewardedVideo.RewardedVideo == true)
        {
            print("Check Video");
            Time.timeScale = 1f;
            GameOverPanel.SetActive(false);
            GetComponent<Rigidbody>().isKinematic = true;
            PosresetOnVideo.resetPosition();
            GetComponent<Rigidbody>().isKinematic = false;
            rewardedRespawns++;
            CheckRewardedVideo.RewardedVideo = false;
        }

		// Time.deltaTime is scaled, so the countdown stops while timeScale is 0 and runs at half
		// speed after a boost sets it to 0.5.
		time -= Time.deltaTime;
		timmer.text = Mathf.Round(time).ToString();

		if(time <= 0.0f && timeUpPending)
		{
			timeUpPending = false;
			AdsManager.showUnityAdmobHeyzapp ();
			GameOverPanel.SetActive(true);
			AudioListener.volume=0;
			Time.timeScale = 0f;
		}
		if(shakeTime>=0 && shake)
		{
			// insideUnitCircle gives a vector with z of 0, so the shake moves the camera only in x
			// and y.
			Vector3 temp = Random.insideUnitCircle * shakeAmount;
			shakeCam.transform.position = new Vector3(shakeCam.transform.position.x + temp.x,shakeCam.transform.position.y + temp.y,shakeCam.transform.position.z + temp.z);
		
			shakeTime -= Time.deltaTime;
			// Because shake is cleared after one offset, each reset trigger jitters the camera for
			// one frame; after that the else branch switches back to the main camera.
			shake = false;
		}
		else
		{
			rccCamera.SetActive (true);
			shakeCam.SetActive (false);
		}

		if (nosEffetc == true) 
		{
			// While nitro is on, the field of view hovers around 80: at 80 or above it drops by
			// one each frame, and below 80 it rises by one.
			if(motionCam.GetComponent<Camera>().fieldOfView >= 80.0f)
			{
				motionCam.GetComponent<Camera>().fieldOfView--;
			}
			else
			{
				motionCam.GetComponent<Camera>().fieldOfView++;
			}
		}
		
        if (rotate)
        { 
			rotateAngle-=2.0f;
		}
		
		
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag("boost"))
		{
			Time.timeScale = 0.5f;
			rotate = true;
			cam.SetActive (true);
			rccCamera.SetActive (false);
			gameObject.GetComponent<RCCCarControllerV2>().speed += gameObject.GetComponent<RCCCarControllerV2>().maxspeed;
			
		}
		if(col.gameObject.CompareTag("reset"))
		{
			Time.timeScale = 1;
			shakeCam.SetActive (true);
			cam.SetActive (false);
			shakeTime = 1f;
			shakeAmount = 0.1f;
			shake = true;
		}
		if(col.gameObject.CompareTag("LevelComplete"))
		{	
            print("Completed Level: " + PlayerPrefs.GetInt("Completedlevel"));
            // Stored progress only goes up: finishing build index 3 with a stored 2 saves 4, but a
            // stored 5 stays as it is.
            if (PlayerPrefs.GetInt("Completedlevel") <= Application.loadedLevel)
            {
                print("Loaded Level: " + Application.loadedLevel);
                PlayerPrefs.SetInt("Completedlevel", Application.loadedLevel+1);
                print("Completed Level2: "+PlayerPrefs.GetInt("Completedlevel"));
            }
            StartCoroutine (levelCompleteWait ());
			
		}
		if(col.gameObject.CompareTag("NOS"))
		{
			
			nosEffetc = true;
			NOS.SetActive(true);
			motionCam.SetActive(true);
			rccCamera.SetActive(false);
			StartCoroutine (NOsWait ());
		}
		if(col.gameObject.CompareTag("GameOver"))
		{	
			GameOverPanel.SetActive (true);
			Time.timeScale = 0;
            AdsManager.Instance.ShowRewardedAd();
		}
        if (col.gameObject.CompareTag("DeathTraps"))
        {
            // Each trap hit takes 5 off the slider, so starting from 100 the twentieth hit ends
            // the game.
            energy.value -= 5f;
            if(energy.value <= 0)
            {
                AdsManager.showUnityAdmobHeyzapp();
                GameOverPanel.SetActive(true);
                Time.timeScale = 0;
            }
        }
	}
	IEnumerator NOsWait()
	{
		yield return new WaitForSeconds (3.0f);
		nosEffetc = false;
		NOS.SetActive(false);
		motionCam.SetActive(false);
		rccCamera.SetActive(true);
		motionCam.GetComponent<Camera>().fieldOfView = 60.0f;
	}
	public void selectLevels()
	{
		Application.LoadLevel ("LoadLevels");
	}
	IEnumerator levelCompleteWait()
	{
		yield return new WaitForSeconds (2.0f);
		LevelCompletePanel.SetActive (true);
		AdsManager.showUnityAdmobHeyzapp ();
		Time.timeScale = 0f;
	}
}
