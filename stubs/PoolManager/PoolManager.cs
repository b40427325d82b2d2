// Stand-in for the PoolManager add-on (PathologicalGames): named pools that spawn, reuse and despawn instances.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
        static PoolManager() { Engine.Resetting += Pools.all.Clear; }
    }

    public class SpawnPoolsDict
    {
        internal readonly List<SpawnPool> all = new List<SpawnPool>();
        public SpawnPool this[string poolName]
        {
            get { return all.Find(p => p && p.poolName == poolName) ?? throw new KeyNotFoundException(poolName); }
        }
    }

    /// <summary>Instances live and spare under this transform; prefabs are the ones the scene gave it.</summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        public List<Transform> prefabs = new List<Transform>();
        readonly List<Transform> live = new List<Transform>(), spare = new List<Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        void Awake() { PoolManager.Pools.all.Add(this); }
        void OnDestroy() { PoolManager.Pools.all.Remove(this); }

        public Transform Spawn(Transform prefab)
        {
            if (!prefabs.Contains(prefab)) prefabs.Add(prefab);
            return Spawn(prefab, prefab.position, prefab.rotation);
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            Transform prefab = prefabs.Find(p => p.name == prefabName);
            if (prefab == null) throw new KeyNotFoundException(poolName + " has no prefab " + prefabName);
            return Spawn(prefab, pos, rot);
        }

        Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            spare.RemoveAll(s => !s);
            Transform t = spare.Find(s => prefabOf[s] == prefab);
            if (t != null) spare.Remove(t);
            else prefabOf[t = Instantiate(prefab.gameObject, transform).transform] = prefab;
            t.position = pos;
            t.rotation = rot;
            live.Add(t);
            t.gameObject.SetActive(true);
            // The messages carry null here, while the real pool sends itself as the argument, so
            // OnSpawned(SpawnPool) and OnDespawned handlers receive null.
            t.gameObject.BroadcastMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
            return t;
        }

        public void Despawn(Transform t, float delay)
        {
            if (delay > 0) StartCoroutine(DespawnLater(t, delay));
            else DespawnNow(t);
        }

        IEnumerator DespawnLater(Transform t, float delay)
        {
            yield return new WaitForSeconds(delay);
            DespawnNow(t);
        }

        public void DespawnAll()
        {
            foreach (Transform t in live.ToArray()) DespawnNow(t);
        }

        void DespawnNow(Transform t)
        {
            if (!live.Remove(t) || !t) return;
            t.gameObject.BroadcastMessage("OnDespawned", null, SendMessageOptions.DontRequireReceiver);
            t.gameObject.SetActive(false);
            t.SetParent(transform);
            spare.Add(t);
        }
    }
}
