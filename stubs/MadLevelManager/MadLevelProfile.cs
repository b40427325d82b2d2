// Stand-in for the Mad Level Manager add-on (MadLevelManager): the player's saved level progress.
using System.Collections.Generic;
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevelProfile
    {
        /// <summary>
        /// Progress is kept only in memory and cleared on Engine.Resetting, while the real profile
        /// is saved between sessions.
        /// </summary>
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        static readonly HashSet<string> unlocked = new HashSet<string>(), completed = new HashSet<string>();
        public static string recentLevelSelected;

        static MadLevelProfile()
        {
            Engine.Resetting += () => { strings.Clear(); unlocked.Clear(); completed.Clear(); recentLevelSelected = null; };
        }

        public static string GetProfileString(string key) { string s; strings.TryGetValue(key, out s); return s; }
        public static void SetProfileString(string key, string value) { strings[key] = value; }

        // Levels are locked until unlocked.
        public static bool IsLocked(string levelName) { return !unlocked.Contains(levelName); }
        public static void SetLocked(string levelName, bool locked) { if (locked) unlocked.Remove(levelName); else unlocked.Add(levelName); }

        public static bool IsCompleted(string levelName) { return completed.Contains(levelName); }
        public static void SetCompleted(string levelName, bool isCompleted) { if (isCompleted) completed.Add(levelName); else completed.Remove(levelName); }
    }
}
