/*
 * Places a copy of a prefab under a parent at a given local rotation and position, and destroys
 * every child of a parent.
 */
using UnityEngine;

namespace CytaLor
{
    /// <summary>Scene helpers (also reached as CaKiemUtils): a prefab copy placed under a parent, and emptying a parent.</summary>
    public static class CytaLorUtils
    {
        public static GameObject createGO(GameObject prefab, GameObject parent, Vector3 eulerAngles, Vector3 localPosition)
        {
            GameObject go = Object.Instantiate(prefab);
            // Passing false keeps the copy's local values rather than its world place, so the
            // rotation and position set next are measured from the parent.
            go.transform.SetParent(parent.transform, false);
            go.transform.localEulerAngles = eulerAngles;
            go.transform.localPosition = localPosition;
            // The scale is reset to one whatever the prefab's own scale was.
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            return go;
        }

        public static void cleanAllChilds(GameObject parent)
        {
            // Destroy only takes effect after the current frame, so the children are still counted
            // and reachable right after this call returns.
            for (int i = parent.transform.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(parent.transform.GetChild(i).gameObject);
            }
        }
    }
}
