// Stand-in for the Timers add-on (Timers): callbacks repeated every interval of game time until cleared.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Timers
{
	public static class TimersManager
	{
		class Timer
		{
			public MonoBehaviour owner;
			public float interval;
			public float due;
			public Action callback;
		}

		// Calls the timers from its own Update; a timer whose owner is gone is dropped.
		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (var t in timers.ToArray()) {
					if (!t.owner) {
						timers.Remove(t);
						continue;
					}
					while (timers.Contains(t) && Time.time >= t.due) {
						t.due += t.interval;
						t.callback();
					}
				}
			}
		}

		static List<Timer> timers = new List<Timer>();
		static Runner runner;

		static TimersManager()
		{
			Engine.Resetting += () => timers.Clear();
		}

		public static void SetLoopableTimer(MonoBehaviour owner, float interval, Action callback)
		{
			if (!runner)
				runner = new GameObject("[Timers]").AddComponent<Runner>();
			timers.Add(new Timer { owner = owner, interval = interval, due = Time.time + interval, callback = callback });
		}

		public static void ClearTimer(Action callback)
		{
			timers.RemoveAll(t => t.callback == callback);
		}
	}
}
