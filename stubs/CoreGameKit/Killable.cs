// Stand-in for Core GameKit's Killable (DarkTonic.CoreGameKit): hit points, damage and death reported to its listener, pooled by PoolBoss.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.CoreGameKit
{
	public class Killable : MonoBehaviour
	{
		public int hitPoints = 1;
		public KillableListener listener;
		public Transform deathPrefab;
		public List<WorldVariableModifier> deathModifiers = new List<WorldVariableModifier>();

		int? currentHitPoints;

		public int CurrentHitPoints { get { return currentHitPoints ?? hitPoints; } }

		void OnSpawned()
		{
			currentHitPoints = hitPoints;
			if (listener) listener.Spawned(this);
		}

		public virtual void AddHitPoints(int pointsToAdd)
		{
			currentHitPoints = CurrentHitPoints + pointsToAdd;
		}

		public virtual void TakeDamage(int damagePoints)
		{
			if (!isActiveAndEnabled) {
				return;
			}
			if (listener) listener.TakingDamage(damagePoints, null);
			// The listener may have turned this Killable off; then the hit does not land.
			if (!isActiveAndEnabled) {
				return;
			}
			currentHitPoints = CurrentHitPoints - damagePoints;
			if (currentHitPoints <= 0) {
				Die();
			}
		}

		protected virtual void Die()
		{
			if (listener) {
				// The scenario the listener returns is ignored here, so "Destroyed" always
				// applies; Core GameKit's Killable uses the returned name to choose the death
				// settings.
				listener.DeterminingScenario(this, "Destroyed");
				listener.ModifyingDeathWorldVariables(deathModifiers);
			}
			foreach (var modifier in deathModifiers) {
				modifier.Apply();
			}
			if (deathPrefab) {
				Transform spawned = PoolBoss.SpawnInPool(deathPrefab, transform.position, transform.rotation);
				if (listener && spawned) listener.DeathPrefabSpawned(spawned);
				else if (listener) listener.DeathPrefabFailedToSpawn(deathPrefab);
			}
			if (listener) listener.Despawning(TriggeredSpawner.EventType.LostHitPoints);
			PoolBoss.Despawn(transform);
			if (listener) listener.Despawned();
		}
	}

	public class KillableListener : MonoBehaviour
	{
		public virtual void SpawnerDestroyed() { }
		public virtual void Despawning(TriggeredSpawner.EventType eType) { }
		public virtual void Despawned() { }
		public virtual void TakingDamage(int pointsDamage, Killable enemyHitBy) { }
		public virtual void DamagePrevented(int pointsDamage, Killable enemyHitBy) { }
		public virtual void DamagePrefabSpawned(Transform damagePrefab) { }
		public virtual void DamagePrefabFailedToSpawn(Transform damagePrefab) { }
		public virtual void DeathDelayStarted(float delayTime) { }
		public virtual void DeathPrefabSpawned(Transform deathPrefab) { }
		public virtual void DeathPrefabFailedToSpawn(Transform deathPrefab) { }
		public virtual void ModifyingDamageWorldVariables(List<WorldVariableModifier> variableModifiers) { }
		public virtual void ModifyingDeathWorldVariables(List<WorldVariableModifier> variableModifiers) { }
		public virtual void WaitingToDestroyKillable(Killable deadKillable) { }
		public virtual void DestroyingKillable(Killable deadKillable) { }
		public virtual string DeterminingScenario(Killable deadKillable, string scenario) { return scenario; }
		public virtual void Spawned(Killable newKillable) { }
	}
}
