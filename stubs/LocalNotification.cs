// Stand-in for the local notification plugin: keeps the scheduled notifications by id and logs them.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	internal static readonly Dictionary<int, string> scheduled = new Dictionary<int, string> ();

	public static void SendRepeatingNotification (int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
	{
		scheduled [id] = message;
		Debug.Log ("LocalNotification " + id + " every " + timeout + " s: " + title + ": " + message);
	}

	public static void CancelNotification (int id)
	{
		scheduled.Remove (id);
		Debug.Log ("LocalNotification " + id + " cancelled");
	}
}
