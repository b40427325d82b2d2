// Stand-in for the Mad Level Manager add-on (MadLevelManager): the level configuration the scene sets up.
using System.Collections.Generic;
using UnityEngine;

namespace MadLevelManager
{
    public class MadLevelConfiguration : ScriptableObject
    {
        static MadLevelConfiguration active;
        static MadLevelConfiguration() { Engine.Resetting += () => active = null; }

        public List<Level> levels = new List<Level>();

        public static MadLevelConfiguration GetActive() { return active; }
        public void SetActive() { active = this; }

        public Level FindLevelByName(string levelName) { return levels.Find(l => l.name == levelName); }

        // The next level of that type after the named one, in order (null when none).
        public Level FindNextLevel(string currentLevelName, MadLevel.Type type, bool sameGroupOnly)
        {
            Level current = FindLevelByName(currentLevelName);
            if (current == null) return null;
            for (int i = levels.IndexOf(current) + 1; i < levels.Count; i++)
                if (levels[i].type == type && (!sameGroupOnly || levels[i].group == current.group)) return levels[i];
            return null;
        }

        public class Level
        {
            public string name;
            public MadLevel.Type type = MadLevel.Type.Level;
            public Group group;
        }

        public class Group
        {
            public string name;
        }
    }
}
