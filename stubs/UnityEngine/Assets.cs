// Stand-in for Unity's asset-bundle and animation types (Hash128, Caching, WWW, AssetBundle, AssetBundleManifest,
// Animator) and the UI event interfaces (UnityEngine.EventSystems): bundles are fetched only from the stand-in servers
// on this machine; nothing is cached or animated here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public partial struct Hash128
    {
        readonly string value;
        Hash128(string value) { this.value = value; }
        public static Hash128 Parse(string hashString) { return new Hash128(hashString); }
        public bool isValid { get { return !string.IsNullOrEmpty(value); } }
        public override string ToString() { return value ?? "00000000000000000000000000000000"; }
    }

    /// <summary>No bundle is ever cached here.</summary>
    public static partial class Caching
    {
        public static bool IsVersionCached(string url, Hash128 hash) { return false; }
        public static bool ClearCache() { return true; }
    }

    public partial class AssetBundle : Object
    {
        /// <summary>The bundle's own assets by name (a test puts a scene's prefabs here); other names load as blank placeholders.</summary>
        public readonly System.Collections.Generic.Dictionary<string, Object> Content = new System.Collections.Generic.Dictionary<string, Object>();
        /// <summary>
        /// A name the bundle lacks falls back to Resources.Load here. Unity's AssetBundle.LoadAsset
        /// looks only inside the bundle and returns null for a missing name.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object { return Content.TryGetValue(name, out var a) && a is T t ? t : Resources.Load<T>(name); }
        public Object LoadAsset(string name) { return Content.TryGetValue(name, out var a) ? a : Resources.Load(name); }
        /// <summary>
        /// Does nothing here, so the bundle and its Content stay readable. Unity frees the bundle's
        /// data, and with true also destroys the objects already loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { asset = Content.TryGetValue(name, out var a) && type.IsInstanceOfType(a) ? a : Resources.Load(name, type) }; }

        /// <summary>A downloaded bundle: the server stand-in's manifest ("AssetBundleManifest", then a "name hash" line a bundle), or a blank bundle.</summary>
        internal static AssetBundle Read(byte[] data)
        {
            var bundle = new AssetBundle();
            var lines = Encoding.UTF8.GetString(data).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            if (lines.Count > 0 && lines[0] == "AssetBundleManifest")
                bundle.Content["AssetBundleManifest"] = new AssetBundleManifest(lines.Skip(1).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => Hash128.Parse(p[1])));
            return bundle;
        }
    }

    public partial class AssetBundleManifest : Object
    {
        readonly Dictionary<string, Hash128> hashes;
        AssetBundleManifest() : this(new Dictionary<string, Hash128>()) { }
        internal AssetBundleManifest(Dictionary<string, Hash128> hashes) { this.hashes = hashes; }
        public string[] GetAllAssetBundles() { return hashes.Keys.ToArray(); }
        public Hash128 GetAssetBundleHash(string assetBundleName) { Hash128 hash; hashes.TryGetValue(assetBundleName, out hash); return hash; }
    }

    public partial class AssetBundleRequest : AsyncOperation
    {
        public Object asset;
    }

    /// <summary>A download that finishes at once: a bundle a test serves, or what a stand-in server on this machine answers.</summary>
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] data;

        public WWW(string url)
        {
            this.url = url;
            Uri uri;
            if (Served.ContainsKey(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.IsLoopback) return;
            try
            {
                // The request blocks this thread until the reply or the ten-second timeout. Any
                // failure leaves data null, so error reports no content. Unity's WWW downloads in
                // the background instead.
                var response = client.GetAsync(uri).Result;
                if (response.IsSuccessStatusCode) data = response.Content.ReadAsByteArrayAsync().Result;
            }
            catch (Exception) { }
        }
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public readonly string url;
        public bool isDone { get { return true; } }
        public float progress { get { return 1; } }
        public string error { get { return data != null || Served.ContainsKey(url) ? null : "No content at " + url; } }
        public byte[] bytes { get { return data ?? new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Always a new blank 2x2 texture, whatever was downloaded. Unity decodes the downloaded
        /// image data into the texture.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public AssetBundle assetBundle { get { AssetBundle b; return Served.TryGetValue(url, out b) ? b : data != null ? AssetBundle.Read(data) : null; } }
        /// <summary>Bundles served by URL (a test serves a game's bundle, as the content server would).</summary>
        public static readonly System.Collections.Generic.Dictionary<string, AssetBundle> Served = new System.Collections.Generic.Dictionary<string, AssetBundle>();
        public override bool keepWaiting { get { return false; } }
        public void Dispose() { }
    }

    public partial class AnimationClip : Object { public float length; }
    public partial class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }

    public partial class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        public float speed = 1;
        public string lastPlayed;
        public void Play(string stateName) { lastPlayed = stateName; }
        public void Play(string stateName, int layer, float normalizedTime = 0) { lastPlayed = stateName; }
        public void SetTrigger(string name) { lastPlayed = name; }
        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
        public void SetFloat(string name, float value) { }
        public void StopPlayback() { }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static partial class Cursor
    {
        public static Texture2D texture;
        public static void SetCursor(Texture2D cursor, Vector2 hotspot, CursorMode mode) { texture = cursor; }
    }

    public static partial class QualitySettings
    {
        public static int vSyncCount;
    }
}

namespace UnityEngine.EventSystems
{
    public partial class BaseEventData { }

    public partial class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public Vector2 pressPosition;
        public GameObject pointerPress;
        public GameObject pointerEnter;
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public partial class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get { return Object.FindObjectOfType<EventSystem>(); } }
        public GameObject currentSelectedGameObject;
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { bool authenticated { get; } }
}
