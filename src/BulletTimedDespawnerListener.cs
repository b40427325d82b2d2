/*
 * Timed despawn listener whose Despawning override has an empty body.
 */
using DarkTonic.CoreGameKit;
using UnityEngine;

public class BulletTimedDespawnerListener : TimedDespawnerListener {
	
	public Killable killable;
	public string sourceDespawnerName;

	public override void Despawning(Transform transDespawning) {
	}
}
