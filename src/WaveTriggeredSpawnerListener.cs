/*
 * Customizes each zombie that a Core GameKit triggered spawner produces, using zombieCount as a
 * cursor into the zombies list. ItemSpawned applies the current entry's sprite, animator, speed,
 * door flags and health. WaveRepeat advances the cursor. WaveFinishedSpawning notifies the parent
 * ZombieWaveInitializer once the cursor sits on the last entry. A sibling Wave component fills in
 * the door flags and spawn points.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.CoreGameKit;
using UnityEngine.Events;

public class WaveTriggeredSpawnerListener : TriggeredSpawnerListener
{
    [SerializeField]
    public string waveName;

    [SerializeField]
    public float spawnafter;

    [SerializeField]
    public float spawnInterval;
    [SerializeField]
    public bool firstDoor;

    [SerializeField]
    public Vector3 door1SpawnPoint;

    [SerializeField]
    public bool secondDoor;

    [SerializeField]
    public Vector3 door2SpawnPoint;


    [SerializeField]
    public bool bothDoor;

    [SerializeField]
    public List<ZombieConfig> zombies;

    [SerializeField]
    public int zombieCount;

    public UnityEvent onWaveFinished;


    public override void ItemFailedToSpawn(TriggeredSpawner.EventType eType, Transform failedPrefabTrans)
    {
        Debug.Log("ItemFailedToSpawn");
    }

    /// <summary>
    /// Adds the entry's health minus one to the Killable's hit points, e.g. health 5 adds 4; the
    /// spawned object must carry a Killable.
    /// </summary>
    public void SetHealth(Transform t)
    {
        Killable k = t.GetComponent<Killable>();

        int hp = zombies[zombieCount].health;
        k.AddHitPoints(hp - 1);
    }

    public override void ItemSpawned(TriggeredSpawner.EventType eType, Transform spawnedTrans)
    {

        // zombieCount must be a valid index into zombies whenever an item spawns.
        spawnedTrans.GetComponentInChildren<SpriteRenderer>().sprite = zombies[zombieCount].sprite;
        spawnedTrans.GetComponentInChildren<Animator>().runtimeAnimatorController = zombies[zombieCount].animator;

        spawnedTrans.GetComponent<ZombiePathListener>().firstDoor = firstDoor;
        spawnedTrans.GetComponent<ZombiePathListener>().secondDoor = secondDoor;
        spawnedTrans.GetComponent<ZombiePathListener>().bothDoor = bothDoor;

        spawnedTrans.GetComponent<SWS.splineMove>().speed = zombies[zombieCount].moveSpeed;

        // Runs after the three door flags are set so CheckDoor sees this wave's values.
        spawnedTrans.GetComponent<ZombiePathListener>().CheckDoor();

       
        SetHealth(spawnedTrans);
        

    }

    public override void WaveEndedEarly(TriggeredSpawner.EventType eType)
    {
    }

    public override void PropagatedWaveEndedEarly(TriggeredSpawner.EventType eType, string customEventName, Transform transmitterTrans, int receiverSpawnerCount)
    {

    }

    public override void WaveFinishedSpawning(TriggeredSpawner.EventType eType, TriggeredWaveSpecifics spec)
    {
        // With three entries the parent is notified only when zombieCount is 2, after two repeats;
        // a ZombieWaveInitializer must exist on this object or a parent.
        if (zombieCount == zombies.Count - 1)
        {
            ZombieWaveInitializer initializer = GetComponentInParent<ZombieWaveInitializer>();
            initializer.WaveFinishedCounter();
        }
    }

    public override void WaveStart(TriggeredSpawner.EventType eType, TriggeredWaveSpecifics spec)
    {

    }

    public override void WaveRepeat(TriggeredSpawner.EventType eType, TriggeredWaveSpecifics spec)
    {
        // Each repeat moves to the next zombie entry; nothing here resets the count.
        zombieCount++;
    }

    public override void SpawnerDespawning(Transform transDespawning)
    {
    }

    public override void Spawned(TriggeredSpawner spawner)
    {

    }

    public override void Despawned(TriggeredSpawner spawner)
    {

    }

    void OnDisable()
    {

    }
}
