/*
 * Keeps the Lives world variable, messages and visuals in step with the player's Killable
 * callbacks. Each hit lowers Lives by one, sends OnTakingDamage, fires the Lives custom event and
 * flashes the sprite red-orange for 0.1 seconds. Despawning sets Lives to 0; after despawn,
 * OnPlayerDespawn and a Dead sound event follow. Spawned resets the sprite to white and sends
 * PlayerSpawn, and the other overrides do nothing.
 */
using DarkTonic.CoreGameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.ootii.Messages;
using DarkTonic.MasterAudio;

public class PlayerKillableListener : KillableListener
{
    [SerializeField]
    public SpriteRenderer sprite;
    [SerializeField]
    public Killable killable;

    void Start()
    {
    }


    public override void SpawnerDestroyed()
    {
    }

    public override void Despawning(TriggeredSpawner.EventType eType)
    {
        WorldVariableTracker.GetWorldVariable("Lives").SetIntValueIfAllowed(0);
        LevelSettings.FireCustomEvent("Lives", transform);
    }

    public override void Despawned()
    {
        MessageDispatcher.SendMessage("OnPlayerDespawn");
        LevelSettings.FireCustomEvent("Lives", transform);
        MasterAudio.FireCustomEvent("Dead", transform);
    }

    public override void TakingDamage(int pointsDamage, Killable enemyHitBy)
    {
        // Reads, then writes: if Lives is 3, the write asks for 2, subject to whatever limits the
        // variable allows.
        int curLives = WorldVariableTracker.GetWorldVariable("Lives").CurrentIntValue;
        WorldVariableTracker.GetWorldVariable("Lives").SetIntValueIfAllowed(curLives - 1);
        MessageDispatcher.SendMessage("OnTakingDamage");
        LevelSettings.FireCustomEvent("Lives", transform);
        StartCoroutine(DamageEffect());
    }

    Color NormalizedColor(float r, float g, float b, float a)
    {
        // Maps 0–255 channels to Unity's 0–1 range, so (255, 94, 79, 255) becomes about (1, 0.369,
        // 0.310, 1).
        return new Color(r / 255, g / 255, b / 255, a / 255);
    }

    IEnumerator DamageEffect()
    {
        sprite.color = NormalizedColor(255, 94, 79, 255);
        MasterAudio.FireCustomEvent("KuyakimHit", transform);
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
        // Restores white here because deactivating the object stops a running DamageEffect before
        // it can reset the color.
        sprite.color = NormalizedColor(255, 255, 255, 255);
        MessageDispatcher.SendMessage("PlayerSpawn");
    }
}
