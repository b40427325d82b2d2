/*
 * Wave settings component that, when spawned, copies its door flags and door spawn points onto the
 * WaveTriggeredSpawnerListener on the same GameObject. It also implements the Core GameKit custom
 * event receiver interface, registering with LevelSettings under its own transform while
 * subscribing to no events.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;

public class Wave : MonoBehaviour, ICgkEventReceiver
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

    public void OnSpawned()
    {
        // Requires a WaveTriggeredSpawnerListener on this GameObject; each Vector3 is rebuilt from
        // its components before assignment.
        GetComponent<WaveTriggeredSpawnerListener>().door1SpawnPoint = new Vector3(door1SpawnPoint.x, door1SpawnPoint.y, door1SpawnPoint.z);
        GetComponent<WaveTriggeredSpawnerListener>().door2SpawnPoint = new Vector3(door2SpawnPoint.x, door2SpawnPoint.y, door2SpawnPoint.z);

        GetComponent<WaveTriggeredSpawnerListener>().firstDoor = firstDoor;
        GetComponent<WaveTriggeredSpawnerListener>().secondDoor = secondDoor;
    }





    [EasyEditor.Inspector]
    public void StartSpawning()
    {

    }


    public virtual void CheckForIllegalCustomEvents()
    {

    }

    public virtual void ReceiveEvent(string customEventName, Vector3 eventOrigin)
    {

    }

    /// <summary>
    /// Returns false for every name, so this receiver takes no custom events.
    /// </summary>
    public virtual bool SubscribesToEvent(string customEventName)
    {
        return false;
    }

    public virtual void RegisterReceiver()
    {
        LevelSettings.AddCustomEventReceiver(this, transform);
    }

    public virtual void UnregisterReceiver()
    {
        LevelSettings.RemoveCustomEventReceiver(this);
    }

}
