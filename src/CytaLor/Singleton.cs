namespace CytaLor
{
    /// <summary>The fish game's name for the portal's scene singleton (BSingleton).</summary>
    public class Singleton<T> : BSingleton<T> where T : UnityEngine.MonoBehaviour
    {
    }
}
