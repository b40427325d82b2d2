// Stand-in for Core GameKit's TriggeredSpawner and its listeners (DarkTonic.CoreGameKit): waves of PoolBoss items started by a custom event.
using System.Collections;
using UnityEngine;

namespace DarkTonic.CoreGameKit
{
	[System.Serializable]
	public class TriggeredWaveSpecifics
	{
		public string customEventName;
		public string itemName;
		public int rounds = 1;
		public int count = 1;
		public float interval;
	}

	public class TriggeredSpawner : MonoBehaviour
	{
		/// <summary>
		/// Only these two event types exist here; Core GameKit's TriggeredSpawner.EventType has
		/// many more, such as enable, visibility, collision and code-triggered events.
		/// </summary>
		public enum EventType { CustomEvent, LostHitPoints }

		public TriggeredWaveSpecifics wave = new TriggeredWaveSpecifics();
		public TriggeredSpawnerListener listener;

		Coroutine running;

		internal void StartWave()
		{
			if (running != null) StopCoroutine(running);
			running = StartCoroutine(SpawnWave());
		}

		IEnumerator SpawnWave()
		{
			const EventType eType = EventType.CustomEvent;
			if (listener) listener.WaveStart(eType, wave);
			for (int round = 0; round < wave.rounds; round++) {
				if (round > 0 && listener) listener.WaveRepeat(eType, wave);
				for (int i = 0; i < wave.count; i++) {
					if (round > 0 || i > 0) yield return new WaitForSeconds(wave.interval);
					Transform spawned = PoolBoss.SpawnInPool(wave.itemName, transform.position, Quaternion.identity);
					if (listener && spawned) listener.ItemSpawned(eType, spawned);
					else if (listener) listener.ItemFailedToSpawn(eType, null);
				}
			}
			running = null;
			if (listener) listener.WaveFinishedSpawning(eType, wave);
		}
	}

	public class TriggeredSpawnerListener : MonoBehaviour
	{
		public virtual void ItemFailedToSpawn(TriggeredSpawner.EventType eType, Transform failedPrefabTrans) { }
		public virtual void ItemSpawned(TriggeredSpawner.EventType eType, Transform spawnedTrans) { }
		public virtual void WaveEndedEarly(TriggeredSpawner.EventType eType) { }
		public virtual void PropagatedWaveEndedEarly(TriggeredSpawner.EventType eType, string customEventName, Transform transmitterTrans, int receiverSpawnerCount) { }
		public virtual void WaveFinishedSpawning(TriggeredSpawner.EventType eType, TriggeredWaveSpecifics spec) { }
		public virtual void WaveStart(TriggeredSpawner.EventType eType, TriggeredWaveSpecifics spec) { }
		public virtual void WaveRepeat(TriggeredSpawner.EventType eType, TriggeredWaveSpecifics spec) { }
		public virtual void SpawnerDespawning(Transform transDespawning) { }
		public virtual void Spawned(TriggeredSpawner spawner) { }
		public virtual void Despawned(TriggeredSpawner spawner) { }
	}

	public class TimedDespawnerListener : MonoBehaviour
	{
		public virtual void Despawning(Transform transDespawning) { }
	}
}
