using UnityEngine;

/// <summary>
/// A singleton that survives scene loads. The first instance to wake registers itself and is kept by
/// DontDestroyOnLoad; a later duplicate (the same object in a scene loaded again) destroys itself.
/// </summary>
public class BDontDestroySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null || _instance == this)
        {
            _instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
