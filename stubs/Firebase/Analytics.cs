// Stand-in for the Android Native Firebase Analytics (SA.AndroidNative.Firebase): no network, so each logged event is recorded.
using System.Collections.Generic;
using UnityEngine;

namespace SA.AndroidNative.Firebase
{
	public static class Analytics
	{
		public static readonly List<KeyValuePair<string, Dictionary<string, object>>> loggedEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();

		static Analytics()
		{
			Engine.Resetting += loggedEvents.Clear;
		}

		public static void LogEvent(string eventName, Dictionary<string, object> parameters)
		{
			loggedEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, parameters));
		}
	}
}
