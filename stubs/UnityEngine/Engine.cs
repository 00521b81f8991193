// Stand-in for the Unity engine's services: Debug (to the console), Time, Application, PlayerPrefs (in memory),
// Screen, Input (nothing pressed), Resources and the asset types (blank placeholders), SceneManager.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static partial class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context argument is dropped here; Unity uses it to point at the object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0) { }
    }

    public static partial class Time
    {
        static readonly DateTime start = DateTime.UtcNow;
        public static float time;
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static int frameCount;
        /// <summary>
        /// timeScale changes nothing here: Host adds deltaTime to time unscaled each frame, so the
        /// unscaled values equal the scaled ones.
        /// </summary>
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float unscaledTime { get { return time; } }
        public static float realtimeSinceStartup { get { return (float)(DateTime.UtcNow - start).TotalSeconds; } }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static partial class Application
    {
        public static string version = "1.0.0";
        public static string productName = "Portal";
        public static string identifier = "com.portal.client";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor;
        public static bool isPlaying = true;
        public static bool isMobilePlatform;
        public static bool runInBackground;
        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "portal-data");
        public static string temporaryCachePath = Path.GetTempPath();
        public static string dataPath = AppContext.BaseDirectory;
        public static string streamingAssetsPath = AppContext.BaseDirectory;
        /// <summary>The last URL the program asked to open (there is no browser here).</summary>
        public static string lastOpenedURL;
        public static bool quitRequested;
        public static void OpenURL(string url) { lastOpenedURL = url; }
        /// <summary>
        /// Nothing exits: Quit only sets quitRequested, whereas Unity's player closes.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static partial class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, and Save writes
        /// nothing, where Unity keeps them on disk across runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public static partial class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 96;
        public static bool fullScreen;
        public static int sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static partial class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public enum KeyCode { None, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, KeypadEnter = 271, RightControl = 305, LeftControl = 306, RightCommand = 309, LeftCommand = 310, Mouse0 = 323 }

    public static partial class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount { get { return 0; } }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public static partial class Resources
    {
        /// <summary>There are no asset files: assets load as blank placeholders, prefabs as empty objects.</summary>
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        /// <summary>
        /// Every path yields a new object, where Unity gives null for a path with no asset.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject))
            {
                var g = new GameObject(Path.GetFileName(path));
                g.SetActive(false);
                Object.DontDestroyOnLoad(g);
                return g;
            }
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = Path.GetFileName(path);
            return o;
        }
        /// <summary>
        /// Always empty, where Unity returns the assets found under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static void UnloadUnusedAssets() { }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public partial class Texture : Object
    {
        public int width;
        public int height;
        public FilterMode filterMode;
    }

    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public byte[] data;

        /// <summary>Keeps the bytes and takes the size from a PNG header; the pixels are not decoded.</summary>
        public bool LoadImage(byte[] bytes)
        {
            data = bytes;
            if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return false;
            width = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
            height = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
            return true;
        }
        /// <summary>
        /// Returns the bytes last given to LoadImage (null for a texture only constructed), not an
        /// encoding of its pixels as in Unity.
        /// </summary>
        public byte[] EncodeToPNG() { return data; }
        public void Apply() { }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// Pivot and pixelsPerUnit are ignored; only texture and rect are kept.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public partial class AudioClip : Object { public float length; }
    public partial class Material : Object { public Color color = Color.white; }
    public partial class Font : Object { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public partial struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
        public bool IsValid() { return !string.IsNullOrEmpty(name); }
    }

    public static partial class SceneManager
    {
        internal static Scene active = new Scene("");
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return active; }

        /// <summary>No scene files here: loading a scene unloads the objects not kept by DontDestroyOnLoad, records the name and raises sceneLoaded.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single) Host.UnloadScene();
            active = new Scene(sceneName);
            sceneLoaded?.Invoke(active, mode);
        }
        /// <summary>
        /// The build index is used as a scene name, where Unity looks the scene up in the build
        /// list.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // The load is done at once and the returned operation is already complete, where Unity
            // loads over later frames.
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine
{
    public partial class AsyncOperation : YieldInstruction
    {
        public bool isDone = true;
        public float progress = 1;
        public bool allowSceneActivation = true;
    }
}
