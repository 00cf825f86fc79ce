// Stand-in for the Chartboost SDK: an interstitial is shown when the game's shouldDisplayInterstitial
// allows it, and each call is logged.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();
	}

	public static class Chartboost
	{
		public static Func<CBLocation, bool> shouldDisplayInterstitial;

		public static void setAutoCacheAds (bool autoCacheAds) { Debug.Log ("Chartboost: auto cache " + (autoCacheAds ? "on" : "off")); }

		public static void showInterstitial (CBLocation location)
		{
			bool display = shouldDisplayInterstitial == null || shouldDisplayInterstitial (location);
			Debug.Log (display ? "Chartboost: interstitial shown" : "Chartboost: interstitial held back");
		}
	}
}
