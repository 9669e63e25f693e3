using UnityEngine;


public class SelectedCar : MonoBehaviour {

	public Transform selectedRikshaw;
	RCCCarCamera camera;
	public orbitCam orbitCamera;

	// Use this for initialization
	void Start () {

		camera = FindObjectOfType<RCCCarCamera> ();
		orbitCamera = FindObjectOfType<orbitCam> ();

	
	}
	
	// Update is called once per frame
	void Update () {

		// The saved index must be below the child count; a missing key picks the first child. This
		// runs again every frame.
		selectedRikshaw = transform.GetChild (PlayerPrefs.GetInt ("Selected Car"));
		selectedRikshaw.gameObject.SetActive (true);

			camera.playerCar = selectedRikshaw;
		
	
	}
}
