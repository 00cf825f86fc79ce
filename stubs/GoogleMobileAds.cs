// Stand-in for Google Mobile Ads (AdMob): an interstitial that was asked to load is ready, and each
// call is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class InterstitialAd
	{
		private bool loaded;
		public InterstitialAd (string adUnitId) { }

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			Debug.Log ("AdMob: interstitial loaded");
		}

		public bool IsLoaded () { return loaded; }

		public void Show ()
		{
			loaded = false;
			Debug.Log ("AdMob: interstitial shown");
		}

		public void Destroy () { Debug.Log ("AdMob: interstitial destroyed"); }
	}
}
