/// <summary>
/// A singleton that survives scene loads. The first instance to wake registers itself and is kept by
/// DontDestroyOnLoad; a later duplicate (the same object in a scene loaded again) destroys itself.
/// </summary>
public class BDontDestroySingleton<T> : BSingleton<T> where T : UnityEngine.MonoBehaviour
{
    protected override void Awake()
    {
        base.Awake();
        if (Instance == this)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
