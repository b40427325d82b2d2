/*
 * When a coin Killable spawns, it starts two coroutines. One waits 0.3s and then tweens the coin
 * toward coinPosition over 0.5s. The other waits timeDespawn seconds and then deals 1 damage. On
 * despawn, DOTween rewinds the transform's tweens so a reused coin starts from its original
 * position. The other callbacks are empty, and DeterminingScenario returns the scenario unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.CoreGameKit;
using UnityEngine;
using DG.Tweening;

public class CoinKillableListener : KillableListener {

	
	[SerializeField]
	public Killable Killable;
	
	[SerializeField]
	public float timeDespawn;

	/// <summary>
	/// Only x and y are used; the tween target's z is always 0.
	/// </summary>
	public Vector3 coinPosition;
	
	void Start () {
		
	}

	public override void SpawnerDestroyed() {
    }
    public override void Despawning(TriggeredSpawner.EventType eType) {
    }
    public override void Despawned()
    {
		transform.DORewind(true);
    }
    public override void TakingDamage(int pointsDamage, Killable enemyHitBy) {
    }
    public override void DamagePrevented(int pointsDamage, Killable enemyHitBy) {
    }
    public override void DamagePrefabSpawned(Transform damagePrefab) {
    }
    public override void DamagePrefabFailedToSpawn(Transform damagePrefab) {
    }
    public override void DeathDelayStarted(float delayTime) {
    }
    public override void DeathPrefabSpawned(Transform deathPrefab) {
    }
    public override void DeathPrefabFailedToSpawn(Transform deathPrefab) {
    }
    public override void ModifyingDamageWorldVariables(List<WorldVariableModifier> variableModifiers) {
    }
    public override void ModifyingDeathWorldVariables(List<WorldVariableModifier> variableModifiers) {
    }
    public override void WaitingToDestroyKillable(Killable deadKillable) {
    }
    public override void DestroyingKillable(Killable deadKillable) {
    }
    public override string DeterminingScenario(Killable deadKillable, string scenario) {
        return scenario;
    }


	public override void Spawned( Killable newKillable )
	{
		StartCoroutine(Move());
		StartCoroutine(Despawn());

	}

	private IEnumerator Despawn()
	{
		yield return new WaitForSeconds(timeDespawn);
		// Damage goes to the inspector-assigned Killable field, not to the newKillable passed to
		// Spawned.
		Killable.TakeDamage(1);
	}

	private IEnumerator Move()
	{
		yield return new WaitForSeconds(0.3f);

		transform.DOMove(new Vector3(coinPosition.x, coinPosition.y), 0.5f);

	}
}
