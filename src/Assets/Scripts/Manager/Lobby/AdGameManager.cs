/*
 * Rotates downloaded advertisement sprites on a clickable UI image, fading each in and out and
 * opening its configured link when clicked. Init and OnEnable read the ad config list from the
 * shared game config. If the cached sprite list already holds at least as many sprites as there
 * are configs, they start Show directly; otherwise DownloadImageAll fetches each bundle in turn
 * through DownLoadImage and then starts Show. Disabling the object stops every running coroutine,
 * and hovering swaps the cursor to CursorTexture.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Assets.Scripts.Config;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Lobby
{
    public class AdGameManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private List<AdGameConfig> _adConfigs;
        private Button _btnAd;
        private Image _imgAd;
        public Texture2D CursorTexture;
        /// <summary>
        /// Filled by DownLoadImage and not cleared on disable, so a later enable can skip
        /// downloading when its count covers the configs.
        /// </summary>
        private List<Sprite> _listSprites = new List<Sprite>();

        void Awake()
        {
            _btnAd = GetComponent<Button>();
            _imgAd = GetComponent<Image>();
        }

        public void Init()
        {
            _adConfigs = GameManager.GameConfig.JackpotConfigs.AdGameConfigs;
            // Makes the same choice as OnEnable but without its null and InReview guard, so
            // GameConfig must already be loaded.
            StartCoroutine(_listSprites.Count >= _adConfigs.Count ? Show() : DownloadImageAll());
        }

        private void OnEnable()
        {
            // Nothing is loaded or shown until the config exists and InReview is zero.
            if (GameManager.GameConfig == null || GameManager.GameConfig.InReview != 0) return;
            _adConfigs = GameManager.GameConfig.JackpotConfigs.AdGameConfigs;
            StartCoroutine(_listSprites.Count >= _adConfigs.Count ? Show() : DownloadImageAll());
        }

        private void OnDisable()
        {
            // Ends Show's loop and any download in progress; the next OnEnable starts again.
            StopAllCoroutines();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // A null texture restores the default cursor.
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Cursor.SetCursor(CursorTexture, Vector2.zero, CursorMode.Auto);
        }

        IEnumerator Show()
        {
            _imgAd.color = Color.white;
            // Next(Count + 1) gives 0 to Count, and Count is folded into 0 below; with 3 sprites,
            // index 0 gets two of the four outcomes.
            var index = new System.Random().Next(_listSprites.Count + 1);
            while (gameObject.activeInHierarchy)
            {
                if (index == _listSprites.Count)
                {
                    index = 0;
                }
                _imgAd.sprite = _listSprites[index];
                _imgAd.SetNativeSize();
                // Copy taken so the click handler keeps this ad's index rather than the value
                // after index++.
                var temp = index;
                Utils.ClickListener(_btnAd, () =>
                {
                    if (!string.IsNullOrEmpty(_adConfigs[temp].EventUrl))
                    {
                        Application.OpenURL(_adConfigs[temp].EventUrl);
                    }
                });
                // Each fade takes a fifth of TimeOut; for example, TimeOut 10 gives a 2 s fade in,
                // a 10 s hold and a 2 s fade out.
                yield return Utils.FadeIn(_imgAd, _adConfigs[index].TimeOut/5f);
                yield return new WaitForSeconds(_adConfigs[index].TimeOut);
                yield return Utils.FadeOut(_imgAd, _adConfigs[index].TimeOut/5f);
                index++;
            }
        }

        IEnumerator DownloadImageAll()
        {
            // Fully transparent until Show sets the colour to white.
            _imgAd.color = new Color(1, 1, 1, 0);
            _listSprites.Clear();
            foreach (var config in _adConfigs)
            {
                // Waits for each download, so sprites are added in config order.
                yield return StartCoroutine(DownLoadImage(config.ImgName));
            }
            // When every download fails, no rotation starts.
            if (_listSprites.Count > 0)
            {
                StartCoroutine(Show());
            }
        }

        IEnumerator DownLoadImage(string imgName)
        {
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlAds() + imgName;
            Hash128 hash128;
            GameManager.AssetBundleHash128.TryGetValue(imgName, out hash128);
            using (var www = WWW.LoadFromCacheOrDownload(url, hash128))
            {
                // Polls once per frame until the request finishes.
                while (!www.isDone) { yield return 0; }
                if (www.error != null)
                {
                    Debug.LogError(www.error);
                }
                else
                {
                    _listSprites.Add(www.assetBundle.LoadAsset<Sprite>(imgName));
                    // Unload(false) releases the bundle but keeps the sprite already loaded from
                    // it.
                    www.assetBundle.Unload(false);
                }
            }
        }
    }
}
