// Stand-in for Core GameKit's LevelSettings (DarkTonic.CoreGameKit): custom events, their receivers, the game-over flag.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.CoreGameKit
{
	public interface ICgkEventReceiver
	{
		void ReceiveEvent(string customEventName, Vector3 eventOrigin);

		bool SubscribesToEvent(string customEventName);
	}

	public static class LevelSettings
	{
		static readonly List<ICgkEventReceiver> receivers = new List<ICgkEventReceiver>();

		static LevelSettings()
		{
			Engine.Resetting += () => { receivers.Clear(); IsGameOver = false; };
		}

		public static bool IsGameOver { get; set; }

		/// <summary>
		/// receiverTrans is ignored here, while Core GameKit records it so receivers can filter
		/// events by their distance from the event's origin.
		/// </summary>
		public static void AddCustomEventReceiver(ICgkEventReceiver receiver, Transform receiverTrans)
		{
			if (!receivers.Contains(receiver)) {
				receivers.Add(receiver);
			}
		}

		public static void RemoveCustomEventReceiver(ICgkEventReceiver receiver)
		{
			receivers.Remove(receiver);
		}

		public static void FireCustomEvent(string customEventName, Transform originObject, bool logDupe = true)
		{
			Vector3 origin = originObject ? originObject.position : Vector3.zero;
			foreach (var receiver in receivers.ToArray()) {
				if (receivers.Contains(receiver) && receiver.SubscribesToEvent(customEventName)) {
					receiver.ReceiveEvent(customEventName, origin);
				}
			}
			foreach (var spawner in Object.FindObjectsOfType<TriggeredSpawner>()) {
				if (spawner.isActiveAndEnabled && spawner.wave.customEventName == customEventName) {
					spawner.StartWave();
				}
			}
		}
	}
}
