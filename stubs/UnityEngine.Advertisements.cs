// Stand-in for Unity Ads (UnityEngine.Advertisements): a rewarded video is always ready, and showing it
// logs the placement and reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady (string placementId) { return true; }

		public static void Show (string placementId, ShowOptions options)
		{
			Debug.Log ("Unity Ads: " + placementId + " shown and watched to the end");
			options.resultCallback (ShowResult.Finished);
		}
	}
}
