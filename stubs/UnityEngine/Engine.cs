// Stand-in for the Unity engine's player loop (UnityEngine): the host driver that steps frames, plus Time, Random,
// Debug, Application, Screen and Input. No renderer, no physics, no device: what the project asks of one is recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>The host driver: the scene's objects, the frame loop and the engine's messages to scripts.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        private static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>Raised by Reset, so that stand-ins holding static state clear it.</summary>
        public static event Action Resetting;

        /// <summary>A clean scene: every object gone without messages, time back to 0, recordings cleared.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Time.Reset();
            Random.seed = 0;
            Debug.errors.Clear();
            Application.openedURLs.Clear();
            Application.quitCalled = false;
            Screen.dpi = 0;
            Input.multiTouchEnabled = true;
            if (Resetting != null)
            {
                Resetting();
            }
        }

        /// <summary>One frame: time advances, new scripts Start, every script Updates, then coroutines resume.</summary>
        public static void Step(float seconds = 0.02f)
        {
            Time.Advance(seconds);
            List<MonoBehaviour> scripts = objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).ToList();
            foreach (MonoBehaviour s in scripts)
            {
                if (s.isActiveAndEnabled && !s.started)
                {
                    s.started = true;
                    Call(s, "Start", null);
                }
            }
            foreach (MonoBehaviour s in scripts)
            {
                if (s.isActiveAndEnabled)
                {
                    Call(s, "Update", null);
                }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (!c.done && c.frame != Time.frameCount && c.Ready)
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (KeyValuePair<Object, double> pending in destroyQueue.Where(p => p.Value <= Time.timeExact + 1e-6).ToList())
            {
                destroyQueue.Remove(pending);
                Object.Destroy(pending.Key);
            }
        }

        /// <summary>Frames of 0.02 s until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / 0.02f - 1e-4); i > 0; i--)
            {
                Step();
            }
        }

        /// <summary>Sends an engine message (OnApplicationFocus, OnApplicationPause) to every script of the active objects.</summary>
        public static void SendToAll(string message, object value)
        {
            foreach (GameObject o in objects.ToList())
            {
                o.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeExact + t));
        }

        /// <summary>Runs Awake on a script's first activation, then OnEnable when it is enabled.</summary>
        internal static void Activate(MonoBehaviour s)
        {
            if (!s.awoken)
            {
                s.awoken = true;
                Call(s, "Awake", null);
            }
            if (s.enabled && !s.destroyed && s.gameObject.activeInHierarchy)
            {
                Call(s, "OnEnable", null);
            }
        }

        internal static void ActivateTree(GameObject root)
        {
            foreach (MonoBehaviour s in Scripts(root))
            {
                if (s.gameObject.activeInHierarchy)
                {
                    Activate(s);
                }
            }
        }

        /// <summary>Applies a change to a hierarchy and sends OnEnable/OnDisable to the scripts whose activity it changed.</summary>
        internal static void ChangeActivation(GameObject root, Action change)
        {
            List<MonoBehaviour> scripts = Scripts(root);
            List<bool> before = scripts.Select(s => s.gameObject.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < scripts.Count; i++)
            {
                MonoBehaviour s = scripts[i];
                bool after = s.gameObject.activeInHierarchy;
                if (!before[i] && after)
                {
                    Activate(s);
                }
                else if (before[i] && !after)
                {
                    if (s.enabled)
                    {
                        Call(s, "OnDisable", null);
                    }
                    coroutines.RemoveAll(c => c.owner == s && c.Stop());
                }
            }
        }

        private static List<MonoBehaviour> Scripts(GameObject root)
        {
            return root.transform.SelfAndDescendants().SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Calls a message by name on a script, public or private, as the engine does.</summary>
        internal static void Call(MonoBehaviour s, string name, object value)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(s.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = s.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            object result;
            try
            {
                result = method.Invoke(s, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator)
            {
                s.StartCoroutine((IEnumerator)result);
            }
        }
    }

    public static class Time
    {
        internal static double timeExact;

        public static float time { get { return (float)timeExact; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; }
        public static int frameCount { get; private set; }

        static Time() { Reset(); }

        internal static void Reset()
        {
            timeExact = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
            frameCount = 0;
        }

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            timeExact += deltaTime;
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random(0);

        public static int seed { set { generator = new System.Random(value); } }

        /// <summary>An int from min up to but not including max (min when the range is empty).</summary>
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * (generator.Next(0, int.MaxValue) / (float)(int.MaxValue - 1)); }
    }

    public static class Debug
    {
        /// <summary>The errors logged since the last reset, for the host to read.</summary>
        public static List<string> errors = new List<string>();

        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message)
        {
            errors.Add(Convert.ToString(message));
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>Every URL the project asked the device to open.</summary>
        public static List<string> openedURLs = new List<string>();
        public static bool quitCalled;

        public static void OpenURL(string url) { openedURLs.Add(url); }
        public static void Quit() { quitCalled = true; }
    }

    public static class Screen
    {
        public static float dpi { get; set; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; }
    }
}
