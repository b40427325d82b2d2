// Stand-in for the EasyTouch add-on (HedgehogTeam.EasyTouch): the touch screen's events, raised by the host.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
        public GameObject pickedObject;
    }

    public static class EasyTouch
    {
        public static event System.Action<Gesture> On_TouchStart;
        public static event System.Action<Gesture> On_TouchUp;

        /// <summary>
        /// Every subscriber is dropped when Engine resets, unlike EasyTouch, where handlers stay
        /// until removed.
        /// </summary>
        static EasyTouch() { Engine.Resetting += () => { On_TouchStart = null; On_TouchUp = null; }; }

        public static void RaiseTouchStart(Gesture gesture) { if (On_TouchStart != null) On_TouchStart(gesture); }
        public static void RaiseTouchUp(Gesture gesture) { if (On_TouchUp != null) On_TouchUp(gesture); }
    }
}
