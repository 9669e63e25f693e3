using UnityEngine;


public class Loading : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Invoke uses scaled time, so at timeScale zero the menu would never load.
        Time.timeScale = 1;
       
        print("adshow");
        AdsManager.ShowAdmobInterstitial();

        print("adshow11");
        

        // Invoke finds the method by name, so renaming mainMenu breaks this call.
        Invoke("mainMenu", 3);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void mainMenu()
    {
        Application.LoadLevel("Main Menu");
    }
}
