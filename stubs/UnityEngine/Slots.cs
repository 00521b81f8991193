// Stand-in for the Unity members the slot games add: TextAsset (a text file of the scene; it holds what a
// test gives it), Sprite.textureRect, Rect.size, Mathf.Asin, Animator.isInitialized, Debug.isDebugBuild,
// Canvas.sortingLayerName and SystemInfo.deviceUniqueIdentifier (one made-up id for this machine).
namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text = string.Empty;
    }

    public partial class Sprite
    {
        public Rect textureRect { get { return rect; } }
    }

    public partial struct Rect
    {
        public Vector2 size { get { return new Vector2(width, height); } }
    }

    public static partial class Mathf
    {
        public static float Asin(float f) { return (float)System.Math.Asin(f); }
    }

    public partial class Animator
    {
        public bool isInitialized { get { return true; } }
    }

    public static partial class Debug
    {
        public static bool isDebugBuild { get { return false; } }
    }

    public partial class Canvas
    {
        public string sortingLayerName = "Default";
    }

    public static partial class SystemInfo
    {
        public static readonly string deviceUniqueIdentifier = System.Guid.NewGuid().ToString("N");
    }
}
