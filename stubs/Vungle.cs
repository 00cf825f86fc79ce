// Stand-in for the Vungle SDK: playing an ad logs it and reports it watched to the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs
{
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	public static Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void init (string androidAppId, string iosAppId, string windowsAppId) { Debug.Log ("Vungle: initialized"); }

	public static void playAdWithOptions (Dictionary<string, object> options)
	{
		Debug.Log ("Vungle: ad played to the end");
		onAdFinishedEvent?.Invoke (new AdFinishedEventArgs { IsCompletedView = true });
	}
}
