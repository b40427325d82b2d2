// Stand-in for the Unity engine's scene objects (UnityEngine): Object, GameObject, components, Transform and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            if (!aliveA || !aliveB)
            {
                // Two different destroyed objects compare equal here; Unity compares their
                // instance ids and gives false.
                return aliveA == aliveB;
            }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Plain reference equality, so a destroyed object's Equals(null) is false, while Unity's
        /// Equals treats it as null like ==.
        /// </summary>
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// The bare name, where Unity adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0)
        {
            if (!obj)
            {
                return;
            }
            if (t > 0)
            {
                Engine.DestroyLater(obj, t);
                return;
            }
            // Destruction happens now, so the object tests false at once; Unity waits until the
            // end of the current frame.
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                go.DestroyTree();
            }
            else if (c != null)
            {
                // Nothing stops a Transform from being removed here, whereas Unity refuses to
                // destroy a Transform.
                c.gameObject.DestroyComponent(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Cloner.Clone(original, null, null, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Cloner.Clone(original, position, rotation, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Cloner.Clone(original, position, rotation, parent); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        private static IEnumerable<Object> FindObjectsOfType(Type type)
        {
            // Only components are searched, so a GameObject or ScriptableObject type finds
            // nothing, where Unity would return them.
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .Where(c => type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)).Cast<Object>().ToList();
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs; Unity's CreateInstance also calls Awake and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AttachComponent(new Transform(), true);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return activeFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeFlag != value)
            {
                Engine.ChangeActivation(this, () => activeFlag = value);
            }
        }

        /// <summary>
        /// Any string is compared, while Unity reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1 })
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            return AttachComponent((Component)Activator.CreateInstance(type, true), false);
        }

        internal Component AttachComponent(Component c, bool silent)
        {
            c.owner = this;
            components.Add(c);
            if (!silent && activeInHierarchy && c is MonoBehaviour)
            {
                Engine.Activate((MonoBehaviour)c);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched too, while Unity by default looks only on active
            // GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // options is never read, so a missing receiver passes silently even with
            // RequireReceiver, where Unity logs an error.
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Call(b, methodName, value);
                }
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Transform t in transform.SelfAndDescendants().ToList())
            {
                t.gameObject.SendMessage(methodName, value, options);
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        /// <summary>The first active GameObject with that name.</summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

        internal void DestroyTree()
        {
            if (activeInHierarchy)
            {
                SetActive(false);
            }
            foreach (Transform child in transform.SelfAndDescendants().Reverse().ToList())
            {
                foreach (MonoBehaviour b in child.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.awoken)
                    {
                        Engine.Call(b, "OnDestroy", null);
                    }
                }
                foreach (Component c in child.gameObject.components)
                {
                    c.destroyed = true;
                }
                child.gameObject.destroyed = true;
                Engine.objects.Remove(child.gameObject);
            }
            if (transform.parent != null)
            {
                transform.parent.children.Remove(transform);
            }
        }

        internal void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled)
            {
                b.enabled = false;
            }
            if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
            {
                Engine.Call((MonoBehaviour)c, "OnDestroy", null);
            }
            c.destroyed = true;
            components.Remove(c);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public bool CompareTag(string t) { return owner.CompareTag(t); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.BroadcastMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour script = this as MonoBehaviour;
                if (script != null && !destroyed && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Engine.Activate(script);
                    }
                    else
                    {
                        Engine.Call(script, "OnDisable", null);
                    }
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // No check for an inactive GameObject: Unity refuses to start a coroutine there and
            // logs an error, this starts it.
            Coroutine c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.owner == this && c.routine == routine && c.Stop()); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.Stop(); Engine.coroutines.Remove(routine); } }
        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this && c.Stop()); }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        private Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private Func<bool> waiting;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal bool Stop() { done = true; return true; }

        internal bool Ready { get { return waiting == null || waiting(); } }

        /// <summary>Runs the routine up to its next yield; false once it has ended.</summary>
        internal bool Advance()
        {
            waiting = null;
            frame = Time.frameCount;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds)
                {
                    double until = Time.timeExact + ((WaitForSeconds)y).seconds - 1e-6;
                    waiting = () => Time.timeExact >= until;
                }
                else if (y is Coroutine)
                {
                    Coroutine other = (Coroutine)y;
                    waiting = () => other.done;
                }
                return true;
            }
            done = true;
            return false;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, ignoring parent rotation
            // and scale, which Unity applies; rotation is a world value that does not follow the
            // parent.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// A root always gives 0 here; Unity gives its index among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }

        public void SetAsLastSibling()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Add(this);
            }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Engine.ChangeActivation(gameObject, () =>
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = newParent;
                if (newParent != null)
                {
                    newParent.children.Add(this);
                }
            });
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

        /// <summary>
        /// Only direct children by exact name; Unity also accepts slash-separated paths.
        /// </summary>
        public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in children.ToList())
            {
                foreach (Transform t in child.SelfAndDescendants())
                {
                    yield return t;
                }
            }
        }
    }

    /// <summary>Instantiate as the engine does it: serialized fields copied, references into the copied hierarchy remapped.</summary>
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original is Component ? ((Component)(Object)original).gameObject : original as GameObject;
            if (source == null)
            {
                // Copying stops above Object, so such a clone has no name here; Unity gives it the
                // original's name with (Clone) added.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>());
                return (T)copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = Build(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            Transform t = clone.transform;
            t.localPosition = position.HasValue ? position.Value : source.transform.localPosition;
            t.rotation = rotation.HasValue ? rotation.Value : source.transform.rotation;
            if (parent != null)
            {
                clone.activeFlag = false;
                t.SetParent(parent, position.HasValue);
                clone.activeFlag = source.activeSelf;
            }
            if (clone.activeInHierarchy)
            {
                Engine.ActivateTree(clone);
            }
            return (T)map[original];
        }

        private static GameObject Build(GameObject source, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.activeFlag = source.activeFlag;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.rotation = source.transform.rotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                map[c] = clone.AttachComponent((Component)Activator.CreateInstance(c.GetType(), true), true);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = Build(child.gameObject, map);
                childClone.transform.parentTransform = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != null && type != typeof(Component) && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized;
                    if (serialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            if (value is Array)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CopyValue(source.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // Any other class with a parameterless constructor is recreated and its public or
            // [SerializeField] fields copied, [Serializable] or not; Unity copies only
            // serializable types and leaves other fields as the new instance's initializers set
            // them.
            if (value.GetType().GetConstructor(Type.EmptyTypes) == null)
            {
                return value;
            }
            object fresh = Activator.CreateInstance(value.GetType());
            CopyFields(value, fresh, map);
            return fresh;
        }
    }
}
