/*
 * Drives a coin pickup built on a Core GameKit Killable. When spawned, it waits 0.3 s, tweens
 * toward coinPosition, and after timeDespawn seconds damages its linked Killable by one point.
 * When the object is despawned, it adds a random amount to the Coins world variable, fires the
 * CoinsCurrentCount custom event and rewinds its tweens. The other listener callbacks are empty.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.CoreGameKit;
using DG.Tweening;

public class DropsCoinKillableListener : KillableListener
{
    /// <summary>
    /// The Killable that takes one point of damage when the timer ends.
    /// </summary>
    [SerializeField]
    public Killable Killable;
    [SerializeField]
    public float timeDespawn;
    /// <summary>
    /// Tween target; only x and y are used, and z is 0.
    /// </summary>
    public Vector3 coinPosition;


    // Use this for initialization
    void Start()
    {

    }

    // We're listening for messages from our Killable. This is how messages look:
    public override void SpawnerDestroyed()
    {
    }

    public override void Despawning(TriggeredSpawner.EventType eType)
    {
    }

    public override void Despawned()
    {
        {
            // The integer Range excludes its upper bound, so each coin adds 1 to 9.
            int coinValue = Random.Range(1, 10);
            {
                // Reads the total and writes back the sum; for example, 12 coins and a roll of 4
                // request 16.
                int currCount = WorldVariableTracker.GetWorldVariable("Coins").CurrentIntValue;

                WorldVariableTracker.GetWorldVariable("Coins").SetIntValueIfAllowed(currCount + coinValue);
				// Fired after the update, so handlers see the new total.
				LevelSettings.FireCustomEvent("CoinsCurrentCount", transform, true);
				// Rewinds this transform's tweens to their start, so the move begins again from
				// there.
				transform.DORewind(true);
            }
        }
    }

    public override void TakingDamage(int pointsDamage, Killable enemyHitBy)
    {
    }

    public override void DamagePrevented(int pointsDamage, Killable enemyHitBy)
    {
    }

    public override void DamagePrefabSpawned(Transform damagePrefab)
    {
    }

    public override void DamagePrefabFailedToSpawn(Transform damagePrefab)
    {
    }

    public override void DeathDelayStarted(float delayTime)
    {
    }

    public override void DeathPrefabSpawned(Transform deathPrefab)
    {
    }

    public override void DeathPrefabFailedToSpawn(Transform deathPrefab)
    {
    }

    public override void ModifyingDamageWorldVariables(System.Collections.Generic.List<WorldVariableModifier> variableModifiers)
    {
    }

    public override void ModifyingDeathWorldVariables(System.Collections.Generic.List<WorldVariableModifier> variableModifiers)
    {
    }

    public override void WaitingToDestroyKillable(Killable deadKillable)
    {
    }

    public override void DestroyingKillable(Killable deadKillable)
    {
    }

    public override string DeterminingScenario(Killable deadKillable, string scenario)
    {
        return scenario;// return string with name of scenario
    }

    public override void Spawned(Killable newKillable)
    {
        StartCoroutine(Move());
        StartCoroutine(Despawn());
    }

    IEnumerator Despawn()
    {
        yield return new WaitForSeconds(timeDespawn);
        // No coins are added here; that happens in Despawned.
        Killable.TakeDamage(1);
    }

    IEnumerator Move()
    {
        yield return new WaitForSeconds(0.3f);
        // Starts 0.3 s after spawn and lasts 0.5 s, so it ends 0.8 s after spawn.
        transform.DOMove(new Vector3(coinPosition.x, coinPosition.y), 0.5f, false);
    }
}
