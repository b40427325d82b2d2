/*
 * Gives a spawned splat a random look: on each Spawned callback it picks one sprite from the list
 * and assigns it to the splat renderer. Despawned writes a log line. Every other Killable callback
 * is empty, and DeterminingScenario returns the scenario it is given unchanged.
 */
using System.Collections.Generic;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using UnityEngine;

public class SplatKillableListener : KillableListener
{
    [SerializeField]
    public Killable killable;
    [SerializeField]
    public SpriteRenderer splat;
    /// <summary>
    /// Candidate sprites; Spawned picks among all of them with equal chance.
    /// </summary>
    [SerializeField]
    public List<Sprite> sprites;

    void Start()
    {
    }

    public override void SpawnerDestroyed()
    {
    }

    public override void Despawning(TriggeredSpawner.EventType eType)
    {
    }

    public override void Despawned()
    {
        // Logs on every despawn with no further effect.
        Debug.Log("Despawned");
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


    public override void ModifyingDamageWorldVariables(List<WorldVariableModifier> variableModifiers)
    {
    }

    public override void ModifyingDeathWorldVariables(List<WorldVariableModifier> variableModifiers)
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
        return scenario;
    }

    public override void Spawned(Killable newKillable)
    {
        // The upper bound is exclusive, so with 3 sprites rand is 0, 1 or 2, each a valid index.
        int rand = Random.Range(0, sprites.Count);
        splat.sprite = sprites[rand];
    }
}
