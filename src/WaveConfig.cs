using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-wave data copied field by field onto a WaveTriggeredSpawnerListener by
/// ZombieWaveInitializer.Evaluate.
/// </summary>
public class WaveConfig : ScriptableObject
{
    public string waveName;

    public float spawnafter;
    public float spawnInterval;

    public bool firstDoor;
    public bool secondDoor;
    public bool bothDoor;

    public List<ZombieConfig> zombie;
}
