using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.CoreGameKit;

/// <summary>
/// Listener on a drop pickup that damages its own Killable after a delay so the pickup removes
/// itself if not collected.
/// </summary>
public class DropsKillableListener : KillableListener {

	/// <summary>
	/// The killable that takes damage once the despawn time has passed.
	/// </summary>
	[SerializeField]
	public Killable killable = null;

	/// <summary>
	/// Seconds to wait after spawning before the killable takes damage; zero still waits one frame.
	/// </summary>
	[SerializeField]
	public float timeDespawn;

	#region MonoBehaviour Functions

	void Start() {


	}

	#endregion

	#region KillableListener Implementations

	/// <summary>
	/// Event when the spawner of this Killable is destroyed.
	/// </summary>
	public override void SpawnerDestroyed() {
	}

	/// <summary>
	/// Event just before the entity despawns.
	/// </summary>
	public override void Despawning(TriggeredSpawner.EventType eType) {
	}

	/// <summary>
	/// Event just after the entity despawns.
	/// </summary>
	public override void Despawned() {
	}

	/// <summary>
	/// Event just before the Killable attached to this entity is about to take damage.
	/// </summary>
	public override void TakingDamage(int pointsDamage, Killable enemyHitBy) {
	}

	/// <summary>
	/// Event if damage is prevented from the Killable on this entity.
	/// </summary>
	public override void DamagePrevented(int pointsDamage, Killable enemyHitBy) {
	}

	/// <summary>
	/// Event when the damage prefab is successfully spawned from Killable on this entity.
	/// </summary>
	public override void DamagePrefabSpawned(Transform damagePrefab) {
	}

	/// <summary>
	/// Event if Killable on this entity wants to spawn a damage prefab, but the Pool is full. This can be handy if you want to
	/// increase your pool size for damage prefabs from killables because you don't want a shortage of damage prefabs for
	/// some reason.
	/// </summary>
	public override void DamagePrefabFailedToSpawn(Transform damagePrefab) {
	}

	/// <summary>
	/// This Event is triggered just before the entity is about to be despawned when it dies, because a death prefab may
	/// have a delay which would hold off despawn of this entity until the prefab delay is finished.
	/// </summary>
	/// <param name="delayTime"></param>
	public override void DeathDelayStarted(float delayTime) {
	}

	/// <summary>
	/// This Event is triggered when the death prefab has been successfully spawned for this spawned entity.
	/// </summary>
	/// <param name="deathPrefab"></param>
	public override void DeathPrefabSpawned(Transform deathPrefab) {
	}

	/// <summary>
	/// This Event is triggered when the death prefab for this spawned entity failed to spawn because the Pool is full.
	/// This can be handy if you want to increase your pool size for damage prefabs from killables because you don't want a shortage of damage prefabs 
	/// for some reason.
	/// </summary>
	/// <param name="deathPrefab"></param>
	public override void DeathPrefabFailedToSpawn(Transform deathPrefab) {
	}

	/// <summary>
	/// This Event is triggered when this Killable is about to assign damage variables to any world variables that depend on their values.
	/// You can modify this list before they are assigned.
	/// </summary>
	public override void ModifyingDamageWorldVariables(List<WorldVariableModifier> variableModifiers) {
	}

	/// <summary>
	/// This Event is triggered when this Killable is about to assign death variables to any world variables that depend on their values.
	/// You can modify this list before they are assigned.
	/// </summary>
	/// <param name="variableModifiers"></param>
	public override void ModifyingDeathWorldVariables(List<WorldVariableModifier> variableModifiers) {
	}

	/// <summary>
	/// This Event is triggered when this Killable is waiting to be destroyed after death (only happens when not pooled).
	/// </summary>
	public override void WaitingToDestroyKillable(Killable deadKillable) {
	}

	/// <summary>
	/// This Event is triggered when this Killable is about to be destroyed after death (only happens when not pooled).
	/// </summary>
	public override void DestroyingKillable(Killable deadKillable) {
	}

	/// <summary>
	/// This Event is dispatched when a scenario is about to be determined for this Killable on death.
	/// The scenario is returned unchanged.
	/// </summary>
	public override string DeterminingScenario(Killable deadKillable, string scenario) {
		return scenario;
	}

	/// <summary>
	/// Event for when the entity is spawned and has this Killable on it.
	/// </summary>
	public override void Spawned(Killable newKillable) {

		// Runs on every spawn, so each pooled reuse starts a fresh countdown.
		StartCoroutine (DespawnThisKillable ());
	}
	#endregion

	/// <summary>
	/// Deals one point of damage once timeDespawn has elapsed, which removes the drop only if the
	/// killable has one hit point left.
	/// </summary>
	IEnumerator DespawnThisKillable(){
		// The coroutine belongs to this MonoBehaviour, so disabling or despawning the object stops
		// the wait and no damage is dealt.
		yield return new WaitForSeconds (timeDespawn);
		// killable must be assigned in the inspector; it is never looked up, so leaving it null
		// throws here when the timer ends.
		killable.TakeDamage (1);
	}
}
