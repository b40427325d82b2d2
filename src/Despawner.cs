/*
 * On each pool spawn, schedules its own return to the "LookAt" pool after despawnDelay seconds.
 */
using UnityEngine;
using PathologicalGames;

public class Despawner : MonoBehaviour {

	public float despawnDelay;

	public void OnSpawned()
	{
		Despawn(despawnDelay);
	}

	public void Despawn(float delay)
	{
		PoolManager.Pools["LookAt"].Despawn(transform, delay);
	}
}
