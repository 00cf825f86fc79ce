// Stand-in for the local notification plugin: logs the notifications that are scheduled and cancelled.
using UnityEngine;

public static class LocalNotification
{
	public static void SendRepeatingNotification (int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
	{
		Debug.Log ("LocalNotification " + id + " every " + timeout + " s: " + title + ": " + message);
	}

	public static void CancelNotification (int id)
	{
		Debug.Log ("LocalNotification " + id + " cancelled");
	}
}
