// Stand-in for the ad networks, which are not rebuilt: each call prints the ad that would show,
// and a rewarded video counts as watched to the end.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance;
	public bool RewardedVideo;

	void Awake () { Instance = this; }

	public static void ShowBanner () { print ("ad: banner"); }
	public static void HideBanner () { print ("ad: banner hidden"); }
	public static void ShowAdmobInterstitial () { print ("ad: interstitial"); }
	public static void showUnityAdmobHeyzapp () { print ("ad: video"); }

	// Rikshaw_Stunt polls RewardedVideo to respawn the rikshaw.
	public void ShowRewardedAd ()
	{
		print ("ad: rewarded video, watched");
		RewardedVideo = true;
	}
}
