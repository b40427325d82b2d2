/*
 * Asset data holding twenty serialized lists of WaveConfig, one per wave slot, stored as a
 * ScriptableObject. GetWaveConfig is the lookup: it maps a wave id string to one of the lists by
 * exact match, so callers ask by id instead of reading the fields.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameWavesConfig: ScriptableObject
{
    /// <summary>
    /// Slot N of train0 to train19 answers the id "waveN"; the lists carry no id of their own, so
    /// the field number is the only link.
    /// </summary>
    public List<WaveConfig> train0;
    public List<WaveConfig> train1;
    public List<WaveConfig> train2;
    public List<WaveConfig> train3;
    public List<WaveConfig> train4;
    public List<WaveConfig> train5;
    public List<WaveConfig> train6;
    public List<WaveConfig> train7;
    public List<WaveConfig> train8;
    public List<WaveConfig> train9;

    public List<WaveConfig> train10;
    public List<WaveConfig> train11;
    public List<WaveConfig> train12;
    public List<WaveConfig> train13;
    public List<WaveConfig> train14;
    public List<WaveConfig> train15;
    public List<WaveConfig> train16;
    public List<WaveConfig> train17;
    public List<WaveConfig> train18;
    public List<WaveConfig> train19;


    /// <summary>
    /// Compares id with each "waveN" string in turn using string equality, which is ordinal and
    /// case-sensitive; for example "wave12" returns train12, while "Wave12" or "wave 12" match
    /// nothing.
    /// </summary>
    public List<WaveConfig> GetWaveConfig(string id)
    {

        if (id == "wave0")
        {
            return train0;

        }
        if (id == "wave1")
        {
            return train1;
        }
        if (id == "wave2")
        {
            return train2;
        }
        if (id == "wave3")
        {
            return train3;
        }
        if (id == "wave4")
        {
            return train4;
        }
        if (id == "wave5")
        {
            return train5;
        }
        if (id == "wave6")
        {
            return train6;
        }
        if (id == "wave7")
        {
            return train7;
        }
        if (id == "wave8")
        {
            return train8;
        }
        if (id == "wave9")
        {
            return train9;
        }
        if (id == "wave10")
        {
            return train10;
        }
        if (id == "wave11")
        {
            return train11;
        }
        if (id == "wave12")
        {
            return train12;
        }
        if (id == "wave13")
        {
            return train13;
        }
        if (id == "wave14")
        {
            return train14;
        }
        if (id == "wave15")
        {
            return train15;
        }
        if (id == "wave16")
        {
            return train16;
        }
        if (id == "wave17")
        {
            return train17;
        }
        if (id == "wave18")
        {
            return train18;
        }
        if (id == "wave19")
        {
            return train19;
        }


        // Reached for any id outside wave0 to wave19, including null, so callers must handle a
        // null result.
        return null;
    }
}
