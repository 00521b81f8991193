/*
 * Keeps, for each prefab, a list of inactive copies in pooled, and maps each handed-out copy back
 * to its prefab in spawned, so Recycle knows which list takes it back. Spawn reuses the last
 * pooled copy or instantiates a new one. Recycle deactivates the copy, unparents it and stores it.
 * ClearPool only sets a time. The destroying is done by RunDelayedClear, which runs first in
 * IsSpawned, CreatePool and Spawn and in ClearPool itself, so an expired clear takes effect on the
 * next of these calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObroTor
{
    /// <summary>
    /// Pools of inactive copies of a prefab: Spawn hands out a copy (making a new one when the
    /// pool is empty) and Recycle takes it back.
    /// </summary>
    public static class ObjectPool
    {
        /// <summary>
        /// Prefab to its idle copies; an empty list means every copy made so far is out.
        /// </summary>
        private static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
        /// <summary>
        /// Handed-out copy to the prefab it came from; only copies listed here are put back into a
        /// pool.
        /// </summary>
        private static readonly Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();
        /// <summary>
        /// Negative means no clear is pending; otherwise the Time.time at which everything is
        /// destroyed.
        /// </summary>
        private static float clearTime = -1;

        public static bool IsSpawned(GameObject prefab)
        {
            RunDelayedClear();
            // True once any list exists for the prefab, made by CreatePool or by any Spawn, even
            // when it is empty.
            return pooled.ContainsKey(prefab);
        }

        public static void CreatePool(GameObject prefab, int amount)
        {
            RunDelayedClear();
            // A second CreatePool for the same prefab does nothing, even with a larger amount.
            if (pooled.ContainsKey(prefab))
            {
                return;
            }
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < amount; i++)
            {
                GameObject go = Object.Instantiate(prefab);
                go.SetActive(false);
                // Only these pre-made copies are kept across scene loads; copies made later in
                // Spawn are not.
                Object.DontDestroyOnLoad(go);
                list.Add(go);
            }
            pooled[prefab] = list;
        }

        public static GameObject Spawn(GameObject prefab, Transform parent)
        {
            return Spawn(prefab, parent, Vector3.zero);
        }

        public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position)
        {
            RunDelayedClear();
            List<GameObject> list;
            if (!pooled.TryGetValue(prefab, out list))
            {
                list = new List<GameObject>();
                pooled[prefab] = list;
            }
            GameObject go;
            if (list.Count > 0)
            {
                // Takes from the end, so the removal shifts nothing in the list.
                go = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
            else
            {
                // Spawn never calls SetActive, so a reused copy comes back inactive and a new one
                // keeps the prefab's active state. The caller must activate it.
                go = Object.Instantiate(prefab);
            }
            // SetParent with false keeps the copy's local values, then the local position is set
            // to the given one.
            go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            spawned[go] = prefab;
            return go;
        }

        public static void Recycle<T>(T component) where T : Component
        {
            Recycle(component.gameObject);
        }

        /// <summary>
        /// An object no pool handed out is destroyed.
        /// </summary>
        public static void Recycle(GameObject go)
        {
            GameObject prefab;
            if (go == null)
            {
                return;
            }
            // An object not found in spawned is destroyed instead of pooled.
            if (!spawned.TryGetValue(go, out prefab))
            {
                Object.Destroy(go);
                return;
            }
            spawned.Remove(go);
            go.SetActive(false);
            // Unparenting keeps an idle copy from being destroyed along with its former parent.
            go.transform.SetParent(null, false);
            pooled[prefab].Add(go);
        }

        public static void RecycleAll(GameObject prefab)
        {
            // Loops over a copy of the map, because Recycle removes entries from spawned.
            foreach (KeyValuePair<GameObject, GameObject> pair in new List<KeyValuePair<GameObject, GameObject>>(spawned))
            {
                if (pair.Value == prefab)
                {
                    Recycle(pair.Key);
                }
            }
        }

        public static void RecycleAll()
        {
            foreach (GameObject go in new List<GameObject>(spawned.Keys))
            {
                Recycle(go);
            }
        }

        /// <summary>
        /// Destroys every pool and every copy after delaySecond seconds, unless
        /// ClearAllRemoveDelay cancels it first.
        /// </summary>
        public static void ClearPool(int delaySecond)
        {
            // With delaySecond 0, clearTime equals Time.time and the call below clears at once.
            // With 5, the first pool call at least 5 seconds later clears.
            clearTime = Time.time + delaySecond;
            RunDelayedClear();
        }

        public static void ClearAllRemoveDelay()
        {
            clearTime = -1;
        }

        private static void RunDelayedClear()
        {
            if (clearTime < 0 || Time.time < clearTime)
            {
                return;
            }
            // Reset before destroying, so one ClearPool clears only once.
            clearTime = -1;
            foreach (List<GameObject> list in pooled.Values)
            {
                foreach (GameObject go in list)
                {
                    Object.Destroy(go);
                }
            }
            foreach (GameObject go in spawned.Keys)
            {
                Object.Destroy(go);
            }
            pooled.Clear();
            spawned.Clear();
        }
    }
}
