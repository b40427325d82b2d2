// Stand-in for Core GameKit's PoolBoss (DarkTonic.CoreGameKit): pools of prefab instances kept under the scene's "PoolBoss" object.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.CoreGameKit
{
	public class PoolBoss : MonoBehaviour
	{
		static PoolBoss boss;

		readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
		readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();
		readonly Dictionary<Transform, string> itemOf = new Dictionary<Transform, string>();

		static PoolBoss Boss {
			get {
				if (!boss) boss = GameObject.Find("PoolBoss").GetComponent<PoolBoss>();
				return boss;
			}
		}

		// Host call: registers a pool item (an inactive prefab the scene keeps aside).
		public void AddItem(string itemName, Transform prefab)
		{
			prefabs[itemName] = prefab;
			despawned[itemName] = new List<Transform>();
		}

		public static Transform Spawn(string itemName, Vector3 position, Quaternion rotation, Transform parent)
		{
			Transform trans = Boss.Take(itemName);
			if (!trans) {
				return null;
			}
			trans.SetParent(parent);
			trans.position = position;
			trans.rotation = rotation;
			trans.gameObject.SetActive(true);
			trans.BroadcastMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
			return trans;
		}

		public static Transform SpawnInPool(string itemName, Vector3 position, Quaternion rotation)
		{
			return Spawn(itemName, position, rotation, Boss.transform);
		}

		public static Transform SpawnInPool(Transform prefab, Vector3 position, Quaternion rotation)
		{
			foreach (var item in Boss.prefabs) {
				if (item.Value == prefab) {
					return SpawnInPool(item.Key, position, rotation);
				}
			}
			Debug.LogError("PoolBoss has no item for prefab '" + (prefab ? prefab.name : "null") + "'.");
			return null;
		}

		public static void Despawn(Transform trans)
		{
			trans.BroadcastMessage("OnDespawned", null, SendMessageOptions.DontRequireReceiver);
			trans.gameObject.SetActive(false);
			trans.SetParent(Boss.transform);
			string itemName;
			if (Boss.itemOf.TryGetValue(trans, out itemName) && !Boss.despawned[itemName].Contains(trans)) {
				Boss.despawned[itemName].Add(trans);
			}
		}

		Transform Take(string itemName)
		{
			if (!prefabs.ContainsKey(itemName)) {
				Debug.LogError("PoolBoss has no item named '" + itemName + "'.");
				return null;
			}
			List<Transform> free = despawned[itemName];
			free.RemoveAll(t => !t);
			if (free.Count > 0) {
				Transform reused = free[0];
				free.RemoveAt(0);
				return reused;
			}
			// A fresh clone is made here whenever none is free, with no limit; Core GameKit's
			// PoolBoss preloads each item's set quantity and makes more only when that item allows
			// it.
			Transform trans = Instantiate(prefabs[itemName].gameObject, transform).transform;
			trans.gameObject.SetActive(false);
			itemOf[trans] = itemName;
			return trans;
		}
	}
}
