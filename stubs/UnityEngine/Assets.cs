// Stand-in for Unity's asset-bundle and animation types (Hash128, Caching, WWW, AssetBundle, Animator) and the
// UI event interfaces (UnityEngine.EventSystems): nothing is downloaded, cached or animated here.
using System;
using System.Collections;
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
        public T LoadAsset<T>(string name) where T : Object { return Content.TryGetValue(name, out var a) && a is T t ? t : Resources.Load<T>(name); }
        public Object LoadAsset(string name) { return Content.TryGetValue(name, out var a) ? a : Resources.Load(name); }
        public void Unload(bool unloadAllLoadedObjects) { }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { asset = Resources.Load(name, type) }; }
    }

    public partial class AssetBundleRequest : AsyncOperation
    {
        public Object asset;
    }

    /// <summary>A download that finishes at once with nothing: there is no content server for bundles and images.</summary>
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; }
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public readonly string url;
        public bool isDone { get { return true; } }
        public float progress { get { return 1; } }
        public string error { get { return "No content at " + url; } }
        public byte[] bytes { get { return new byte[0]; } }
        public string text { get { return string.Empty; } }
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public AssetBundle assetBundle { get { AssetBundle b; return Served.TryGetValue(url, out b) ? b : null; } }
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
