/*
 * Gives a zombie its hit flash and repeating groan by reacting to its Killable's events. Spawned
 * resets the tint and starts the groan loop, TakingDamage flashes the sprite, and Despawning stops
 * the pending groan. The other overrides add nothing, and DeterminingScenario returns the scenario
 * unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DarkTonic.MasterAudio;
using DarkTonic.CoreGameKit;

public class ZombieKillableListener : KillableListener
{
    [SerializeField] public SpriteRenderer sprite;

    /// <summary>
    /// Set by Spawned and by each groan cycle, and read by Despawning.
    /// </summary>
    private Coroutine groan;

    private void Start()
    {
        
    }

    public override void SpawnerDestroyed()
    {
        
    }

    public override void Despawning(TriggeredSpawner.EventType eType)
    {
        // Stops the groan that is running now, the latest one started.
        StopCoroutine(groan);
        
    }

    public override void Despawned()
    {
        
    }

    public override void TakingDamage(int pointsDamage, Killable enemyHitBy)
    {
        StartCoroutine(DamageEffect());
    }

    /// <summary>
    /// Turns 0–255 channel values into Unity's 0–1 range; for example, 94 becomes 94/255, about
    /// 0.37.
    /// </summary>
    private Color NormalizedColor(float r, float g, float b, float a)
    {
        return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
    }

    private IEnumerator DamageEffect()
    {
        // (255, 94, 79, 255) becomes about (1, 0.37, 0.31, 1), a red tint held for 0.1 seconds
        // before the sprite goes back to white, which means no tint.
        sprite.color = NormalizedColor(255, 94,79, 255);
        yield return new WaitForSeconds(0.1f);
        sprite.color = NormalizedColor(255, 255, 255, 255);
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
        // A pooled zombie despawned mid-flash keeps the red tint, because the flash coroutine
        // stops with the object, so the tint is reset here.
        sprite.color = NormalizedColor(255,255,255,255);
        groan = StartCoroutine(OnZombieSoundStart());
    }
    
    private IEnumerator OnZombieSoundStart()
    {
        // Reseeded from the clock on each cycle; the cast keeps only the low 32 bits of the tick
        // count.
        Random.seed = (int)System.DateTime.Now.Ticks;
        
        float delay = Random.Range(1.0f,2.5f);

        yield return new WaitForSeconds(delay);

        MasterAudio.FireCustomEvent("Zombie", transform);
        // Starts a new coroutine for each groan instead of looping, and stores each handle so
        // Despawning stops the one now waiting.
        groan = StartCoroutine(OnZombieSoundStart());
        
    }
}
