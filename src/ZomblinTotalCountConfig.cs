/*
 * Data asset that only holds one serialized, inspector-editable integer array.
 */
using UnityEngine;

public class ZomblinTotalCountConfig : ScriptableObject
{
    [SerializeField] public int[] TotalNumberOfZombiesPerWave;
}
