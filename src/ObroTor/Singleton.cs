using UnityEngine;

namespace ObroTor
{
    /// <summary>
    /// Scene singleton: Instance finds the component in the scene, or creates an object holding
    /// it; after the object is destroyed the next read finds or creates it again.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    if (_instance == null)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return _instance;
            }
        }
    }
}
