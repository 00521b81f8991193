using UnityEngine;

namespace ObroTor
{
    /// <summary>
    /// Helpers to build panels from prefabs and find their parts by path.
    /// </summary>
    public static class MiniDragonUtils
    {
        /// <summary>
        /// The part at path ("A/B/C") under parent. A part the prefab lacks is added as a blank
        /// child, and a component it lacks is added to it.
        /// </summary>
        public static T FindChildByName<T>(this GameObject parent, string path) where T : Component
        {
            Transform current = parent.transform;
            foreach (string name in path.Split('/'))
            {
                Transform child = current.Find(name);
                if (child == null)
                {
                    GameObject part = CreateGameObjectNonPrefab(current.gameObject);
                    part.name = name;
                    child = part.transform;
                }
                current = child;
            }
            T component = current.GetComponent<T>();
            if (component == null)
            {
                component = current.gameObject.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// An active copy of prefab under parent, at its origin.
        /// </summary>
        public static GameObject createGO(GameObject prefab, GameObject parent)
        {
            GameObject go = Object.Instantiate(prefab, parent.transform);
            go.name = prefab.name;
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// An active copy of prefab under parent, at localPosition and turned by eulerAngles.
        /// </summary>
        public static GameObject createGO(GameObject prefab, GameObject parent, Vector3 localPosition, Vector3 eulerAngles)
        {
            GameObject go = createGO(prefab, parent);
            go.transform.localPosition = localPosition;
            go.transform.localEulerAngles = eulerAngles;
            return go;
        }

        public static void cleanAllChilds(GameObject parent)
        {
            foreach (Transform child in parent.transform)
            {
                Object.DestroyImmediate(child.gameObject);
            }
        }

        /// <summary>
        /// An empty active object under parent, at its origin.
        /// </summary>
        public static GameObject CreateGameObjectNonPrefab(GameObject parent)
        {
            GameObject go = new GameObject("GameObject");
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            return go;
        }
    }
}
