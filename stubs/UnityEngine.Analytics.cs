// Stand-in for Unity Analytics (UnityEngine.Analytics): each custom event is logged.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log ("Analytics " + customEventName + ": " + string.Join (", ", eventData.Select (d => d.Key + "=" + d.Value)));
		}
	}
}
