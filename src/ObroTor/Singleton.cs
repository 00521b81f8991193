using UnityEngine;

namespace ObroTor
{
    /// <summary>
    /// A scene singleton that is never missing: Instance finds the component in the scene as
    /// BSingleton does, or creates an object holding it (again after that object is destroyed).
    /// </summary>
    public class Singleton<T> : BSingleton<T> where T : MonoBehaviour
    {
        public new static T Instance
        {
            get
            {
                T instance = BSingleton<T>.Instance;
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
