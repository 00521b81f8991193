/*
 * Keeps loaded bundles in Bundles and downloads in progress in Downloading, both keyed by URL.
 * DownloadAssetBundle is a coroutine that the caller must start. It finishes at once for a URL
 * that is already loaded. Otherwise it polls the WWW each frame, drops the URL from Downloading
 * when the download is done, and stores only a bundle that was produced. Unload releases a bundle
 * and forgets it, so the next download of that URL fetches it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloads the game, ad and mini-game bundles from DomainConfig.AssetBundleUrl and keeps them by URL.
/// </summary>
public static class AssetBundleManager
{
    private static readonly Dictionary<string, AssetBundle> Bundles = new Dictionary<string, AssetBundle>();
    private static readonly Dictionary<string, WWW> Downloading = new Dictionary<string, WWW>();

    public static string UrlGameAsset()
    {
        return Platform() + "/GameAsset/";
    }

    public static string UrlAds()
    {
        return Platform() + "/Ads/";
    }

    public static string UrlMiniGame()
    {
        return Platform() + "/MiniGame/";
    }

    /// <summary>
    /// Any platform other than iPhone, including the editor, uses the Android folder.
    /// </summary>
    private static string Platform()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? "iOS" : "Android";
    }

    /// <summary>
    /// Downloads a bundle once (a loaded one is kept); progress goes to onProgress, then onDone or onFail runs.
    /// </summary>
    public static IEnumerator DownloadAssetBundle(string url, Hash128 hash, Action<float> onProgress = null, Action onDone = null, Action onFail = null)
    {
        if (Bundles.ContainsKey(url))
        {
            if (onDone != null) onDone();
            yield break;
        }
        // Unity's cache is keyed by URL and hash, so a new hash downloads again even for a URL
        // seen before.
        var www = WWW.LoadFromCacheOrDownload(url, hash);
        Downloading[url] = www;
        while (!www.isDone)
        {
            if (onProgress != null) onProgress(www.progress);
            yield return null;
        }
        Downloading.Remove(url);
        // Progress is reported as 1 at the end, so listeners reach full even if the last poll was
        // lower.
        if (onProgress != null) onProgress(1);
        // A failed bundle is not stored, so calling again retries the download.
        if (www.assetBundle == null)
        {
            Debug.Log("Asset bundle failed: " + url + " " + www.error);
            if (onFail != null) onFail();
            yield break;
        }
        Bundles[url] = www.assetBundle;
        if (onDone != null) onDone();
    }

    public static AssetBundle GetAssetBundle(string url)
    {
        AssetBundle bundle;
        return Bundles.TryGetValue(url, out bundle) ? bundle : null;
    }

    /// <summary>The download under way for url, or null.</summary>
    public static WWW GetWWW(string url)
    {
        WWW www;
        return Downloading.TryGetValue(url, out www) ? www : null;
    }

    public static void Unload(string url, bool unloadAllLoadedObjects)
    {
        AssetBundle bundle;
        if (!Bundles.TryGetValue(url, out bundle)) return;
        // When unloadAllLoadedObjects is true, the objects already loaded from the bundle are
        // destroyed as well.
        bundle.Unload(unloadAllLoadedObjects);
        Bundles.Remove(url);
    }
}
