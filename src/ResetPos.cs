/*
 * Moves the object tagged Player to the nearest of a set of reset points, taking that point's
 * position and rotation after stopping its rigidbody.
 */
using UnityEngine;

public class ResetPos : MonoBehaviour 
{


	public GameObject Rikshaw;
	public GameObject[] resetPositions;
	public float[] ResetDist;
	public GameObject Roatatingcamera;


	private int resetPos;
	private float minDist;
	private Transform temPos;

	void Start ()
	{
		// The array holds at least three entries and at least one per reset point, so the distance
		// loop below has a slot for each point.
		ResetDist = new float[resetPositions != null ? Mathf.Max (3, resetPositions.Length) : 3];
		print ("kuch to kr bhai :/ ");
	}


	void Update () 
	{
	}


	public void resetPosition()
	{
		Time.timeScale = 1f;
		Roatatingcamera.SetActive (false);
     	Rikshaw = GameObject.FindWithTag("Player");
		Rikshaw.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		// The body is kinematic during the move so physics does not act on it while it is placed;
		// it is made non-kinematic again at the end.
		Rikshaw.GetComponent<Rigidbody> ().isKinematic = true;
		for (int i = 0; i < resetPositions.Length; i++) 
		{
			
			print ("Dist1 "+i+" "+ResetDist[i]);
			
			ResetDist[i] = Vector3.Distance(resetPositions[i].transform.position,Rikshaw.transform.position);
			print("Distance: "+ResetDist[i]);

		}

		minDist = ResetDist[0];
		print("Minimum Distance: "+minDist);

		for (int i = 0; i < resetPositions.Length; i++) 
		{

			// Because the test is <=, the later index wins when distances are equal; for example,
			// distances 5, 3, 3 pick index 2.
			if(ResetDist[i] <= minDist)
			{
				minDist = ResetDist[i];
				print("Min Dist: "+minDist);
				resetPos = i;
				
			}
			
		}

		print ("Reset Position: "+resetPos);
		Rikshaw.transform.position = resetPositions[resetPos].transform.position;
		Rikshaw.transform.rotation = resetPositions [resetPos].transform.rotation;
		Rikshaw.GetComponent<Rigidbody> ().isKinematic = false;

	}


}
