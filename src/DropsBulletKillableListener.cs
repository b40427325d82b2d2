/*
 * Reacts to a Core GameKit Killable that spawns as a pickup. It decides whether the pickup shows,
 * tweens it toward a set position, and after a delay either damages the linked Killable or returns
 * this object to the pool. Spawned sets isActive, and the Despawn coroutine reads it later, so
 * both coroutines start only after that decision. The other listener callbacks do nothing, and
 * DeterminingScenario returns the scenario unchanged.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.CoreGameKit;
using DG.Tweening;

public class DropsBulletKillableListener : KillableListener
{
    /// <summary>
    /// The SpriteRenderer shown or hidden is this Killable's, and it takes the final point of
    /// damage; Spawned ignores its newKillable argument.
    /// </summary>
    [SerializeField]
    public Killable killabe;
    /// <summary>
    /// Only x and y are used as the tween target; z becomes 0.
    /// </summary>
    [SerializeField]
    public Vector3 bulletPosition;
    /// <summary>
    /// Seconds from Spawned until Despawn acts.
    /// </summary>
    [SerializeField]
    public float timeDespawn;
    [SerializeField]
    public int percentCahnce;

    /// <summary>
    /// Set by Spawned and read by Despawn; it is true only when Spawned turned the sprite on.
    /// </summary>
    [SerializeField]
    private bool isActive;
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
        // Range(0, 100) gives 0 to 99, so percentCahnce 0 never shows, and 100 or more always
        // shows.
        int percentage = Random.Range(0, 100);

        // With a zombie count of zero the pickup always shows and the random roll is ignored.
        int totalZombies = WorldVariableTracker.GetWorldVariable("TotalNumberOfZombiesPerWave").CurrentIntValue;
        if(totalZombies == 0)
        {
            killabe.GetComponent<SpriteRenderer>().enabled = true;
            isActive = true;
        }

        else if (percentage < percentCahnce)
        {
            killabe.GetComponent<SpriteRenderer>().enabled = true;
            isActive = true;
        }
        else
        {
            // The sprite is left as it is; Despawn always hides it at the end.
            isActive = false;
        }

        // Both coroutines run at once. Move waits 0.3 s and then tweens for 0.6 s, so if
        // timeDespawn is below 0.9, Despawn acts mid-tween.
        StartCoroutine(Move());
        StartCoroutine(Despawn());
    }

    IEnumerator Despawn()
    {
        yield return new WaitForSeconds(timeDespawn);
        if (isActive)
        {
            // A visible pickup goes through the Killable's damage path and is not pooled here.
            killabe.TakeDamage(1);
            killabe.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            // A hidden pickup skips damage and goes straight back to PoolBoss.
            PoolBoss.Despawn(transform);
            killabe.GetComponent<SpriteRenderer>().enabled = false;
        }

    }

    IEnumerator Move()
    {
        yield return new WaitForSeconds(0.3f);
        // The false argument turns off snapping to whole values.
        transform.DOMove(new Vector3(bulletPosition.x, bulletPosition.y), 0.6f, false);
    }
}
