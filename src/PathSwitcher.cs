/*
 * Points a splineMove at a waypoint path chosen from one of three Transform lists. Each path is
 * spawned from the pool and registered with WaypointManager on first use, then reused by name.
 */
using System.Collections.Generic;
using UnityEngine;
using SWS;
using DarkTonic.CoreGameKit;

public class PathSwitcher : MonoBehaviour
{
    [SerializeField]
    public List<Transform> allDoorsPath;
    [SerializeField]
    public List<Transform> firstDoorPath;
    [SerializeField]
    public List<Transform> secondDoorPath;
    [SerializeField]
    public splineMove move;

    [SerializeField]
    private bool preload;
    /// <summary>
    /// idx must be a valid index into t; the chosen Transform's name is the registry key.
    /// </summary>
    public void SwitchPath(int idx, List<Transform> t)
    {
        string pathName = t[idx].name;

        if (WaypointManager.Paths.ContainsKey(pathName))
        {
            PathManager path = WaypointManager.Paths[pathName];

            move.SetPath(path);
        }
        else
        {
            PathManager segment = PoolBoss
            .SpawnInPool(t[idx].transform, t[idx].position, t[idx].rotation)
            .GetComponent<PathManager>();
            // Renamed to the source name so the key matches and later calls take the lookup
            // branch.
            segment.name = pathName;
            WaypointManager.AddPath(segment.gameObject);
            move.SetPath(segment);



        }




    }
    public void AllDoordsPath(int index)
    {

        SwitchPath(index, allDoorsPath);
    }
    public void FirstDoorPath(int index)
    {

        SwitchPath(index, firstDoorPath);
    }
    public void SecondDoorPath(int index)
    {
        SwitchPath(index, secondDoorPath);
    }


}
