/*
 * Receives lifecycle callbacks from a killable object and writes some of them to the console:
 * despawning, despawned, taking damage, the death delay, death prefab spawn results, destruction
 * and spawning. The remaining overrides do nothing. DeterminingScenario hands back the scenario it
 * receives, so the death scenario stays as chosen elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.CoreGameKit;

public class GrenadeKillableListener : KillableListener {
	public Killable killable;

	void Start(){
		
	}

	public override void SpawnerDestroyed () { }
	public override void Despawning(TriggeredSpawner.EventType eType) {
		// Only a fixed message is logged; eType is not included.
		Debug.Log("Despawning");
	}
	public override void Despawned() {
		Debug.Log("Despawned");
	}
	public override void TakingDamage(int pointsDamage, Killable enemyHitBy) {
		Debug.Log("TakingDamage");
	}
	public override void DamagePrevented (int pointsDamage, Killable enemyHitBy) { }
	public override void DamagePrefabSpawned(Transform damagePrefab) { }
	public override void DamagePrefabFailedToSpawn(Transform damagePrefab) { }
	public override void DeathDelayStarted(float delayTime) {
		// The delay length is appended to the message.
		Debug.Log("DeathDelayStarted : " +delayTime);
	}
	public override void DeathPrefabSpawned(Transform deathPrefab) {
		Debug.Log("DeathPrefabSpawned : " +deathPrefab.name);
	}
	public override void DeathPrefabFailedToSpawn(Transform deathPrefab) {
		// Logging the name reads deathPrefab, so this expects a non-null transform.
		Debug.Log("DeathPrefabFailedToSpawn : " +deathPrefab.name);
	}
	public override void ModifyingDamageWorldVariables(List<WorldVariableModifier> variableModifiers) { }
	public override void ModifyingDeathWorldVariables(List<WorldVariableModifier> variableModifiers) { }
	public override void WaitingToDestroyKillable(Killable deadKillable) { }
	public override void DestroyingKillable(Killable deadKillable) {
		Debug.Log("DestroyingKillable : " +deadKillable.name);
	}
	/// <summary>
	/// Returning the argument unchanged keeps whatever scenario was already selected.
	/// </summary>
	public override string DeterminingScenario(Killable deadKillable, string scenario) { return scenario; }
	public override void Spawned(Killable newKillable) {
		Debug.Log("Spawned");
	}
}
