// Stand-in for the Master Audio add-on (DarkTonic.MasterAudio): no sound device, so what it is asked to play is recorded.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		public static readonly List<string> firedEvents = new List<string>();
		public static readonly List<string> playedSounds = new List<string>();
		public static bool mixerPaused;

		static MasterAudio()
		{
			Engine.Resetting += () => { firedEvents.Clear(); playedSounds.Clear(); mixerPaused = false; MixerMuted = false; };
		}

		public static bool MixerMuted { get; set; }

		public static void PauseMixer() { mixerPaused = true; }

		public static void UnpauseMixer() { mixerPaused = false; }

		public static void FireCustomEvent(string customEventName, Transform originObject, bool logDupe = true)
		{
			firedEvents.Add(customEventName);
		}

		public static void PlaySound(string sType)
		{
			playedSounds.Add(sType);
		}
	}

	// The component that plays a game object's sounds; only switched on and off here.
	public class EventSounds : MonoBehaviour { }
}
