/*
 * Shows one banner, picked by Type from the game config, downloading its sprite through
 * AssetBundleManager and opening its link when clicked. OnEnable uses the config at once if it is
 * loaded; otherwise it subscribes to GameManager.OnGetConfigDone. OnDisable unsubscribes and stops
 * downloads.
 */
using System.Collections.Generic;
using System.Collections;
using Assets.Scripts.Config;
using UnityEngine;
using UnityEngine.UI;

public class BannerManager : MonoBehaviour
{
    public EBannerType Type;
    private BannerConfig _config;
    private Hash128 _hash128;

    private void OnDisable()
    {
        StopAllCoroutines();
        GameManager.OnGetConfigDone -= OnGetConfigDone;
    }
    private void OnGetConfigDone()
    {
        // A Type missing from the map leaves _config null, so the banner gets no image and no
        // click handler.
        GameManager.GameConfig.JackpotConfigs.BannerConfigs.TryGetValue(Type, out _config);
        if (_config == null || !_config.IsShow) return;
        StartCoroutine(DownLoadImage(_config.BannerName));
        Utils.ClickListener(GetComponent<Button>(), ShowBanner);
    }

    private void OnEnable()
    {
        if (GameManager.GameConfig == null || GameManager.GameConfig.JackpotConfigs == null)
        {
            GameManager.OnGetConfigDone += OnGetConfigDone;
            return;
        }
        OnGetConfigDone();
    }

    private void ShowBanner()
    {
        // During review, a message is shown instead of opening the link.
        if (GameManager.GameConfig.InReview > 0)
        {
            BDontDestroySingleton<GameManager>.Instance.ShowMessage("Coming soon!", 3f);
            return;
        }
        if (!string.IsNullOrEmpty(_config.BannerUrl))
        {
            Application.OpenURL(_config.BannerUrl);
        }
    }

    IEnumerator DownLoadImage(string imgName)
    {
        var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlAds() + imgName;
        // A name missing from the map leaves _hash128 at its default value.
        GameManager.AssetBundleHash128.TryGetValue(imgName, out _hash128);
        // The bundle must finish downloading before GetAssetBundle can return it by url.
        yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(url, _hash128, null, null, null));
        var ab = AssetBundleManager.GetAssetBundle(url);
        var abRequest = ab.LoadAssetAsync(imgName, typeof (Sprite));
        yield return abRequest;
        var sp = abRequest.asset as Sprite;
        var img = GetComponent<Image>();
        // The image is made opaque only once the sprite has arrived.
        img.color = Color.white;
        img.sprite = sp;
        img.SetNativeSize();
    }
}
