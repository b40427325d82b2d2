using UnityEngine;
using DarkTonic.CoreGameKit;

/// <summary>
/// Spawner listener for drops; only the failure callback has a body, the rest are left as hooks.
/// </summary>
public class DropsTriggerSpawnerListener : TriggeredSpawnerListener {

	/// <summary>
	/// Never assigned in the code shown here, so it stays null.
	/// </summary>
	private DropsController dropscontroller;

	#region TriggeredSpawnerListener Implementations

	/// <summary>
	/// Event if the spawner fails to find the requested prefab in the specified pool. This will also result
	/// in the custom event Pool Failure being fired, so check for null "successPrefabTrans" in the ItemSpawned event above.
	/// </summary>
	public override void ItemFailedToSpawn(TriggeredSpawner.EventType eType, Transform failedPrefabTrans) {

		// Logs only; the spawner itself decides what happens to the failed item.
		Debug.Log ("ItemFailedToSpawn");
	}

	/// <summary>
	/// Event when a spawner successfully spawns an item. Passes the spawned transform.
	/// </summary>
	public override void ItemSpawned(TriggeredSpawner.EventType eType, Transform spawnedTrans) {
	}

	/// <summary>
	/// Event for when the Wave is ended early.
	/// </summary>
	public override void WaveEndedEarly(TriggeredSpawner.EventType eType) {
	}

	/// <summary>
	/// Event for when a Spawner that had Trigger Receiver ID that matches the ID of a Custom Event
	/// that another spawner used to end its Wave Early, ends this receiving spawner early.
	/// </summary>
	/// <param name="eType">the part of the wave that was being used to spawn when this wave was ended early.</param>
	/// <param name="customEventName">the event name the other wave was bound to that ended this receiver's wave</param>
	/// <param name="transmitterTrans">the other wave that ended the receiver wave</param>
	/// <param name="receiverSpawnerCount">the count of unique spawners that were receiving this custom event and were forced
	/// to end their wave early by the other spawner.</param>
	public override void PropagatedWaveEndedEarly(TriggeredSpawner.EventType eType, string customEventName, Transform transmitterTrans, int receiverSpawnerCount) {
	}

	/// <summary>
	/// Event for when a wave has exhausted its spawning loop and is finished spawning. Not triggered by infinite wave waves.
	/// </summary>
	/// <param name="eType">the part of the wave we just finished spawning on.</param>
	public override void WaveFinishedSpawning(TriggeredSpawner.EventType eType, TriggeredWaveSpecifics spec) {
	}

	/// <summary>
	/// Event for when a new wave is ready to start spawning.
	/// </summary>
	public override void WaveStart(TriggeredSpawner.EventType eType, TriggeredWaveSpecifics spec) {
	}

	/// <summary>
	/// Event for when a wave is restarting. This only happens for Infinite Loop waves, when its time to do the loop again.
	/// <param name="spec">Specifics of spawning.</param>
	/// </summary>
	public override void WaveRepeat(TriggeredSpawner.EventType eType, TriggeredWaveSpecifics spec) {
	}

	/// <summary>
	/// Event for when a spawned GameObject is about to get despawned.
	/// </summary>
	public override void SpawnerDespawning(Transform transDespawning) {
	}

    /// <summary>
    /// Event just after the spawner is spawned.
    /// </summary>
    public override void Spawned(TriggeredSpawner spawner) {
    }

	/// <summary>
	/// Event just after the spawner is despawned.
	/// </summary>
	public override void Despawned(TriggeredSpawner spawner) {
	}

	#endregion

    private void OnDisable()
    {
    }
}
