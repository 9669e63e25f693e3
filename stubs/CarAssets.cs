// Stand-ins for the car-controller and camera assets: no driving and no camera work, only the
// fields the game's scripts read and write.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public float speed;
	public float maxspeed;
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}

public class orbitCam : MonoBehaviour { }
