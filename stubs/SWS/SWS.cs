// Stand-in for the Simple Waypoint System add-on (SWS): named waypoint paths and a mover that walks them in game time.
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
    /// <summary>A path; its waypoints are its child transforms, in order.</summary>
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints
        {
            get
            {
                var points = new Transform[transform.childCount];
                for (int i = 0; i < points.Length; i++) points[i] = transform.GetChild(i);
                return points;
            }
        }
    }

    public static class WaypointManager
    {
        public static readonly Dictionary<string, PathManager> Paths = new Dictionary<string, PathManager>();
        static WaypointManager() { Engine.Resetting += Paths.Clear; }

        public static void AddPath(GameObject path)
        {
            Paths[path.name] = path.GetComponent<PathManager>();
        }
    }

    /// <summary>Moves its transform along a path at speed units per second, from its own Update.</summary>
    public class splineMove : MonoBehaviour
    {
        public float speed;
        Transform[] points;
        int next;
        bool paused;

        public void SetPath(PathManager path)
        {
            points = path.waypoints;
            next = 1;
            paused = false;
            if (points.Length > 0) transform.position = points[0].position;
        }

        public void Pause() { paused = true; }
        public void Resume() { paused = false; }

        void Update()
        {
            float step = speed * Time.deltaTime;
            while (points != null && !paused && next < points.Length && step > 0)
            {
                Vector3 to = points[next].position, d = to - transform.position;
                float dist = d.magnitude;
                if (dist <= step) { transform.position = to; next++; step -= dist; }
                else { transform.position = transform.position + d / dist * step; step = 0; }
            }
        }
    }
}
