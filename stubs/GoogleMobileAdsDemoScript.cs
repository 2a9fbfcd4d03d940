// Stand-in for the AdMob ad object (Google Mobile Ads) that the scripts find in every scene: no
// ad network, it only says what it shows and keeps whether a rewarded video is loaded.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	bool rewardedVideoLoaded;

	public void ShowInterstitial ()
	{
		print ("AdMob: interstitial shown");
	}

	public void RequestRewardBasedVideo ()
	{
		rewardedVideoLoaded = true;
		print ("AdMob: rewarded video loaded");
	}

	public bool IsRewardedVideoHasBeenLoaded ()
	{
		return rewardedVideoLoaded;
	}

	public void ShowRewardedVideo ()
	{
		rewardedVideoLoaded = false;
		print ("AdMob: rewarded video shown");
	}
}
