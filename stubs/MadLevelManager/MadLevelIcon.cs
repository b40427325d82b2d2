// Stand-in for the Mad Level Manager add-on (MadLevelManager): the icon a layout shows for a level.
using UnityEngine;

namespace MadLevelManager
{
    public class MadLevelIcon : MonoBehaviour
    {
        public string levelName;
    }
}
