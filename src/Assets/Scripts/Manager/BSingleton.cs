using UnityEngine;

/// <summary>
/// The scene singleton used across the portal; ObroTor.BSingleton is the same pattern in the fish game.
/// </summary>
public class BSingleton<T> : MonoBehaviour where T : MonoBehaviour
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
        if (_instance == null)
        {
            _instance = this as T;
        }
    }
}
