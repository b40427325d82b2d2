/*
 * Handles a turnstile's Killable callbacks. Every hit flashes the sprite orange for 0.1 seconds.
 * When CurrentHitPoints reads 1 at that moment, the turnstile is switched off: its collider and
 * Killable are disabled, the sprite becomes destroySprite and a custom sound event fires.
 * TurnstileListener checks the same hit-point value, so a resume leaves a broken turnstile
 * disabled. All other callbacks do nothing.
 */
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TurnstileKillableListener : KillableListener
{
    public Killable killable;
    public Collider2D collider;
    public SpriteRenderer sprite;
    public Sprite destroySprite;
    public Color32 effectColor;
    private Color staticColor;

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
    }

    public override void TakingDamage(int pointsDamage, Killable enemyHitBy)
    {
        StartCoroutine(DamageEffect());
        // A turnstile whose Killable reports 1 during this callback is disabled at once, while one
        // reporting 2 only flashes.
        if (killable.CurrentHitPoints == 1)
        {
            collider.enabled = false;
            killable.enabled = false;
            // The flash only changes color, so this sprite swap outlasts DamageEffect's 0.1-second
            // wait.
            sprite.sprite = destroySprite;
            MasterAudio.FireCustomEvent("NakalusotSila", transform);
        }
    }

    Color NormalizedColor(float r, float g, float b, float a)
    {
        // (255, 96, 51, 255) becomes about (1, 0.376, 0.2, 1) in Unity's 0–1 range.
        return new Color(r / 255, g / 255, b / 255, a / 255);
    }

    IEnumerator DamageEffect()
    {
        sprite.color = NormalizedColor(255, 96, 51, 255);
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
    }
}
