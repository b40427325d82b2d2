/*
 * Builds the waves for one spawn point from pooled prefabs and starts them one after another.
 * OnSpawned resets waveCounter and calls Init, which spawns one prefab for each WaveConfig of the
 * current wave, copies each config onto its WaveTriggeredSpawnerListener with Evaluate, and keeps
 * the waves hidden in waveObject. A StartWave message or the inspector button runs Wave for the
 * current waveCounter, and WaveFinishedCounter moves on to the next wave, so Init must run before
 * any wave starts. OnDespawned empties both lists so the next spawn rebuilds them.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using com.ootii.Messages;

using NodeCanvas.Framework;

using DarkTonic.MasterAudio;
using DarkTonic.CoreGameKit;


public class ZombieWaveInitializer : MonoBehaviour
{
    [SerializeField] public string waveId;

    [SerializeField] public Transform door1SpawnPoint;
    [SerializeField] public Transform door2SpawnPoint;

    [SerializeField] public List<WaveConfig> wavesconfig;
    [SerializeField] public List<ZombieConfig> zombiesconfig;

    [SerializeField] public List<WaveTriggeredSpawnerListener> waveObject;

    private int waveCounter;

    private int wave;

    private List<WaveConfig> config;

    public List<WaveConfig> Config
    {
        get
        {
            wave = WorldVariableTracker.GetWorldVariable("Wave").CurrentIntValue;
            config = null;
            if (config == null)
            {
                // The key joins waveId and the Wave world variable, so waveId "A" in wave 3 looks
                // up "A3"; the list is fetched again on every read.
                config = GameZombieWaves.instance.cofig.GetWaveConfig(waveId + wave);
            }
            return config;
        }
    }

    public void OnEnable()
    {
        MessageDispatcher.AddListener("StartWave", OnStartWave);
    }

    public void OnDisable()
    {
        MessageDispatcher.RemoveListener("StartWave", OnStartWave);
    }

    public void OnDestroy()
    {
        MessageDispatcher.RemoveListener("StartWave", OnStartWave);
    }

    public void OnSpawned()
    {
        waveCounter = 0;
        Init();
    }

    public void OnDespawned()
    {
        wavesconfig.Clear();
        waveObject.Clear();
    }

    public void Init()
    {
        foreach (var config in Config)
        {
            // The WaveConfig asset's object name is also the pool item name of its prefab.
            string prefabName = config.name;

            // Spawned under the PoolBoss object, then moved under this initializer.
            Transform wave = PoolBoss.Spawn(prefabName, Vector3.zero, Quaternion.identity ,GameObject.Find("PoolBoss").transform);

            wave.SetParent(this.transform);

            // Going through Vector2 sets z to 0, while x and y match this object.
            wave.position = new Vector2(this.transform.position.x, this.transform.position.y);

            WaveTriggeredSpawnerListener listener = wave.GetComponent<WaveTriggeredSpawnerListener>();

            Evaluate(config, listener);

            wavesconfig.Add(config);
            waveObject.Add(listener);
            listener.gameObject.SetActive(false);
        }
    }
    
    public void Evaluate(WaveConfig config, WaveTriggeredSpawnerListener wave)
    {
        wave.firstDoor = config.firstDoor;
        wave.secondDoor = config.secondDoor;
        wave.bothDoor = config.bothDoor;

        wave.spawnafter = config.spawnafter;
        wave.spawnInterval = config.spawnInterval;

        wave.waveName = config.waveName;

        // Door positions are copied as values now, so later moves of the door transforms do not
        // reach the wave.
        wave.door1SpawnPoint = new Vector3(door1SpawnPoint.position.x, door1SpawnPoint.position.y, door1SpawnPoint.position.z);
        wave.door2SpawnPoint = new Vector3(door2SpawnPoint.position.x, door2SpawnPoint.position.y, door2SpawnPoint.position.z);

        foreach (var zomblinsConfig in config.zombie)
        {
            wave.zombies.Add(zomblinsConfig);
        }
    }

    public IEnumerator Wave()
    {
        // Waits this wave's own delay before showing it; waveCounter must be below
        // waveObject.Count here.
        yield return new WaitForSeconds(waveObject[waveCounter].spawnafter);
        waveObject[waveCounter].gameObject.SetActive(true);
        LevelSettings.FireCustomEvent("SpawnZombie", transform);
        GameObject fsm = GameObject.Find("GameFlow");
        fsm.GetComponent<GraphOwner>().SendEvent("WaveStarted");
    }

    [EasyEditor.Inspector]
    public void StartWave()
    {
        StartCoroutine(Wave());
    }

    public void OnStartWave(IMessage message)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        StartCoroutine(Wave());
    }
    
    public void WaveFinishedCounter()
    {
        waveCounter++;
        if(waveCounter < waveObject.Count)
        {
            StartWave();
            // With three waves, finishing wave 0 sets the counter to 1, starts wave 1, fires this
            // custom event only on that first step and hides wave 0; finishing wave 2 sets the
            // counter to 3, and all three waves are despawned.
            if (waveCounter == 1)
            {
                MasterAudio.FireCustomEvent("DumadamiSila", transform);
            }
            waveObject[waveCounter-1].gameObject.SetActive(false);
        }
        // After the last wave, every wave object is turned off and returned to its pool.
        if (waveCounter == waveObject.Count)
        {
            for (int i = 0; i < waveObject.Count; i++)
            {
                waveObject[i].gameObject.SetActive(false);
                PoolBoss.Despawn(waveObject[i].transform);
            }
        }
    }
}
