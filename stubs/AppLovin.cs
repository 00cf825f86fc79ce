// Stand-in for the AppLovin SDK: an interstitial that was asked to load is ready; there is no rewarded
// video. Each call is logged.
using UnityEngine;

public static class AppLovin
{
	private static bool interstitialLoaded;

	public static void SetSdkKey (string sdkKey) { Debug.Log ("AppLovin: SDK key " + sdkKey); }
	public static void InitializeSdk () { Debug.Log ("AppLovin: initialized"); }
	public static void SetUnityAdListener (string gameObjectName) { Debug.Log ("AppLovin: messages go to " + gameObjectName); }
	public static bool IsIncentInterstitialReady () { return false; }
	public static void LoadRewardedInterstitial () { Debug.Log ("AppLovin: no rewarded video to load"); }
	public static void ShowRewardedInterstitial () { Debug.Log ("AppLovin: no rewarded video to show"); }
	public static bool HasPreloadedInterstitial () { return interstitialLoaded; }

	public static void PreloadInterstitial ()
	{
		interstitialLoaded = true;
		Debug.Log ("AppLovin: interstitial loaded");
	}

	public static void ShowInterstitial ()
	{
		interstitialLoaded = false;
		Debug.Log ("AppLovin: interstitial shown");
	}
}
