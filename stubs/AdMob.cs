// Stand-in for the AdMob ad component that AdManager gets: banner, rectangle and interstitial
// calls print and keep a visible flag; the reward video reports like the Unity Ads stand-in.
using UnityEngine;
using UnityEngine.Advertisements;

public class AdMob : MonoBehaviour {
	public bool isLoadedVideo;
	public bool isBannerShown, isRectangleShown;

	public void ShowSmartBanner () { isBannerShown = true; Debug.Log ("[AdMob] banner shown"); }
	public void HideSmartBanner () { isBannerShown = false; Debug.Log ("[AdMob] banner hidden"); }
	public void ShowNativeRectangle () { isRectangleShown = true; Debug.Log ("[AdMob] rectangle shown"); }
	public void HideNativeRectangle () { isRectangleShown = false; Debug.Log ("[AdMob] rectangle hidden"); }
	public void ShowInterstitial () { Debug.Log ("[AdMob] interstitial shown"); }

	/// <summary>Reports to the ad manager on this object, as the plug-in's reward callbacks do.</summary>
	public void ShowRewardBasedVideo () {
		Debug.Log ("[AdMob] reward video: " + Advertisement.result);
		if (Advertisement.result == ShowResult.Finished) gameObject.SendMessage ("AddVideoReward");
		if (Advertisement.result == ShowResult.Failed) gameObject.SendMessage ("FailedVideoReward");
	}
}
