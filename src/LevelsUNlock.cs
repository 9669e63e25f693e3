/*
 * Shows or hides level-select objects according to a saved completion count. Awake writes the
 * count to PlayerPrefs under "Completedlevel", and Start, which Unity runs after it, reads the
 * count back. Start then shows each qualifying level object and hides its paired lock object.
 */
using UnityEngine;

public class LevelsUNlock : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector. Start treats each levelN and levelNLock as a pair, turning the
    /// first on and the second off together.
    /// </summary>
    public GameObject level1;
    public GameObject level2;
    public GameObject level3;
    public GameObject level4;
    public GameObject level5;
    public GameObject level6;
    public GameObject level7;
    public GameObject level8;
    public GameObject level9;
    public GameObject level10;
    public GameObject level1Lock;
    public GameObject level2Lock;
    public GameObject level3Lock;
    public GameObject level4Lock;
    public GameObject level5Lock;
    public GameObject level6Lock;
    public GameObject level7Lock;
    public GameObject level8Lock;
    public GameObject level9Lock;
    public GameObject level10Lock;
    // Use this for initialization
    void Awake()
    {
        // This overwrites any stored progress and is the value Start reads. With 10, every check
        // in Start passes and levels 2 through 10 are shown.
        PlayerPrefs.SetInt("Completedlevel", 10);

    }
    void Start()
    {


        // Level n opens when the count exceeds n - 1, and a missing key reads as 1, which opens
        // nothing. A count of 4 passes the first three checks and opens levels 2, 3 and 4. These
        // checks only unlock and never relock.
        if (PlayerPrefs.GetInt("Completedlevel", 1) > 1)
        {
            print("Level2");
            level2.SetActive(true);
            level2Lock.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Completedlevel", 1) > 2)
        {
            print("Level3");
            level3.SetActive(true);
            level3Lock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Completedlevel", 1) > 3)
        {
            print("Level4");
            level4.SetActive(true);
            level4Lock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Completedlevel", 1) > 4)
        {
            print("Level5");
            level5.SetActive(true);
            level5Lock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Completedlevel", 1) > 5)
        {
            print("Level6");
            level6.SetActive(true);
            level6Lock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Completedlevel", 1) > 6)
        {
            print("Level7");
            level7.SetActive(true);
            level7Lock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Completedlevel", 1) > 7)
        {
            print("Level8");
            level8.SetActive(true);
            level8Lock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Completedlevel", 1) > 8)
        {
            print("Level9");
            level9.SetActive(true);
            level9Lock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Completedlevel", 1) > 9)
        {
            print("Level10");
            level10.SetActive(true);
            level10Lock.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
