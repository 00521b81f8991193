/*
 * A scene singleton base that returns the first registered instance of T, or finds one in the
 * scene on first access.
 */
using UnityEngine;

namespace ObroTor
{
    public class BSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance != null)
                {
                    return _instance;
                }
                else
                {
                    // If no T exists in the scene, the result is null and is not cached, so every
                    // later access searches again.
                    _instance = (T)FindObjectOfType(typeof(T));
                    return _instance;
                }
            }
        }

        protected virtual void Awake()
        {
            if (_instance == null)
            {
                // Only the first instance to awaken registers; later ones are kept alive but are
                // never returned.
                _instance = this as T;
            }
        }
    }
}
