// Stand-in for the Mad Level Manager add-on (MadLevelManager): level types and level loading, recorded (there are no scenes).
using System.Collections.Generic;
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevel
    {
        public enum Type { Other, Level, Extra }

        public static string currentLevelName;
        public static readonly List<string> loadedLevels = new List<string>();

        static MadLevel() { Engine.Resetting += () => { currentLevelName = null; loadedLevels.Clear(); }; }

        public static void LoadLevelByName(string levelName)
        {
            currentLevelName = levelName;
            loadedLevels.Add(levelName);
        }
    }
}
