/*
 * A static prefab pool. pooled maps each prefab to its inactive copies, and spawned maps each live
 * copy back to its prefab so Recycle can find the right list. Spawn takes the last pooled copy, or
 * instantiates one when there is none, and records it in spawned. Recycle reverses this. Pools
 * fill through CreatePool or lazily on the first Recycle of a prefab's copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// Keeps copies of a prefab for reuse: Spawn takes a pooled copy (or makes one) and Recycle puts
    /// it back, inactive.
    /// </summary>
    public static class ObjectPool
    {
        static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
        static readonly Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

        public static void CreatePool(GameObject prefab, int initialPoolSize)
        {
            // A null prefab or one that is already pooled is ignored, so calling this again never
            // adds more copies.
            if (prefab == null || pooled.ContainsKey(prefab))
            {
                return;
            }
            List<GameObject> list = new List<GameObject>();
            pooled.Add(prefab, list);
            for (int i = 0; i < initialPoolSize; i++)
            {
                GameObject obj = Object.Instantiate(prefab);
                obj.SetActive(false);
                list.Add(obj);
            }
        }

        public static int CountPooled(GameObject prefab)
        {
            List<GameObject> list;
            // Counts only the inactive copies waiting in the pool, not live ones; it is 0 for null
            // or an unknown prefab.
            return prefab != null && pooled.TryGetValue(prefab, out list) ? list.Count : 0;
        }

        public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
        {
            List<GameObject> list;
            GameObject obj = null;
            if (pooled.TryGetValue(prefab, out list))
            {
                // A Unity object destroyed while pooled compares equal to null, so such entries
                // are dropped and the next one is tried.
                while (obj == null && list.Count > 0)
                {
                    obj = list[list.Count - 1];
                    list.RemoveAt(list.Count - 1);
                }
            }
            if (obj == null)
            {
                obj = Object.Instantiate(prefab);
            }
            // Position and rotation are set as local values after parenting, so they are relative
            // to the parent; the two-argument overload puts the copy at the parent's origin.
            obj.transform.SetParent(parent);
            obj.transform.localPosition = position;
            obj.transform.localRotation = rotation;
            obj.SetActive(true);
            spawned[obj] = prefab;
            return obj;
        }

        public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position)
        {
            return Spawn(prefab, parent, position, Quaternion.identity);
        }

        public static GameObject Spawn(GameObject prefab, Transform parent)
        {
            return Spawn(prefab, parent, Vector3.zero, Quaternion.identity);
        }

        public static T Spawn<T>(T prefab, Transform parent, Vector3 position, Quaternion rotation) where T : Component
        {
            return Spawn(prefab.gameObject, parent, position, rotation).GetComponent<T>();
        }

        /// <summary>Puts a spawned object back in its pool; an object from no pool is destroyed.</summary>
        public static void Recycle(GameObject obj)
        {
            GameObject prefab;
            // Only copies recorded by Spawn return to a pool. Any other object is destroyed,
            // including one recycled a second time, because the first call removed it from
            // spawned.
            if (spawned.TryGetValue(obj, out prefab))
            {
                spawned.Remove(obj);
                List<GameObject> list;
                if (!pooled.TryGetValue(prefab, out list))
                {
                    // A prefab spawned without CreatePool has no list yet, so its list is made
                    // here on the first return.
                    pooled[prefab] = list = new List<GameObject>();
                }
                list.Add(obj);
                obj.SetActive(false);
            }
            else
            {
                Object.Destroy(obj);
            }
        }

        public static void Recycle(Transform obj)
        {
            Recycle(obj.gameObject);
        }
    }
}
