/*
 * Drives a button for a game that needs several asset bundles listed in the inspector, and opens
 * MultiSlotScene once none is missing. CheckIsCaching rebuilds one AssetBundleModel per name and
 * counts the uncached ones. A click rechecks, then either loads the scene or runs DownLoadAsset.
 * DownLoadAsset walks the list in order, downloads each uncached bundle and unloads every bundle
 * after its turn. DownloadAssetDone and UpdateProgress share the missing count and accumulated
 * fraction to fill one bar across all downloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.UI;

public class MultiSlotAssetBundle : MonoBehaviour
{
    //--- Params ---
    [SerializeField]
    public int GameId;
    [SerializeField]
    public List<string> AssetBundleName = new List<string>();
    
    //--- Fields ---
    private bool _isDownloading;

    private List<AssetBundleModel> _assetBundle = new List<AssetBundleModel>();

    private Button _btnGame;
    private Image _imgprogress;
    private GameObject _downloadObj, _downloadingObj, _progressObj;
    private int _assetNumber; // So luong file asset chua down
    private int _maxAssetNumber; // So luong file asset khi bat dau click
    private float _progress;

    //--- Method ---

    private void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        // Hides the button only when a config exists and is marked unavailable; with no config, it
        // stays visible.
        var config = GameManager.GameConfig.GamesAvaiable.Find(x => x.GameId == GameId);

        if (config != null && !config.IsAvaiable)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void Init()
    {
        _btnGame = gameObject.GetComponent<Button>();
        _imgprogress = transform.FindChild("Progress/Image").GetComponent<Image>();
        _downloadObj = transform.FindChild("Download").gameObject;
        _downloadingObj = transform.FindChild("Downloading").gameObject;
        _progressObj = transform.FindChild("Progress").gameObject;
        
        _btnGame.onClick.AddListener(OnChooseGame);
        // Runs from Awake, so DomainInfo and GameManager.AssetBundleHash128 must already be set.
        CheckIsCaching();
    }

    private void CheckIsCaching()
    {
        // Recreated on every check, so cache flags from an earlier check are not reused.
        _assetBundle = new List<AssetBundleModel>();
        _assetNumber = 0;
        foreach (var nameAsset in AssetBundleName)
        {
            var bundleUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl +
                        AssetBundleManager.UrlGameAsset() + nameAsset.ToLower();
            Hash128 assetHash;
            // An unknown name leaves the default Hash128 for that bundle.
            GameManager.AssetBundleHash128.TryGetValue(nameAsset.ToLower(), out assetHash);

            bool isCaching = Caching.IsVersionCached(bundleUrl, assetHash);
            if (!isCaching)
            {
                _assetNumber++;
            }
            _assetBundle.Add(new AssetBundleModel(assetHash, bundleUrl, isCaching));
        }
        if (_assetNumber == 0)
        {
            ShowDownLoadDone();
        }
        else
        {
            ShowNotDownLoad();
        }
    }

    void OnChooseGame()
    {
        // Rechecks the cache on every click while no download runs, so bundles downloaded elsewhere are counted.
        if (_isDownloading)
            return;
        CheckIsCaching();
        if(!BDontDestroySingleton<GameManager>.Instance.MenuManager.CheckIsLogin() || _isDownloading)
            return;
        if (_assetNumber == 0)
        {
            BDontDestroySingleton<GameManager>.Instance.LoadScene("MultiSlotScene");
        }
        else
        {
            _imgprogress.fillAmount = 0;
            // Becomes the progress divisor; with three missing bundles, each completed one adds a
            // third.
            _maxAssetNumber = _assetNumber;
            StartCoroutine(DownLoadAsset());
        }
    }

    private void ShowNotDownLoad()
    {
        _downloadObj.SetActive(true);
        _downloadingObj.SetActive(false);
        _progressObj.SetActive(false);
        _imgprogress.fillAmount = 0;
    }

    public void ShowDownLoadDone()
    {
        _downloadObj.SetActive(false);
        _downloadingObj.SetActive(false);
        _progressObj.SetActive(false);
    }

    IEnumerator DownLoadAsset()
    {
        _isDownloading = true;
        _downloadObj.SetActive(false);
        _downloadingObj.SetActive(true);
        _progressObj.SetActive(true);
        foreach (var asset in _assetBundle)
        {
            // A pending request for any listed URL stops the loop and resets to the download
            // state. Bundles handled before it keep their earlier results.
            var www = AssetBundleManager.GetWWW(asset.BundleUrl);
            if (www != null)//nếu đang load game khác
            {
                BDontDestroySingleton<GameManager>.Instance.MessageConfirmer.Show("Bạn đang tải game slot, vui lòng đợi!", null, null);
                _isDownloading = false;
                ShowNotDownLoad();
                break;
            }
            if (!asset.IsCaching)
            {
                yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(asset.BundleUrl, asset.GameAssetHash, UpdateProgress, DownloadAssetDone));
            }
            // Every bundle, cached or just downloaded, is passed to Unload before the next one
            // starts.
            AssetBundleManager.Unload(asset.BundleUrl, true);
        }
    }

    private void DownloadAssetDone()
    {
        _assetNumber--;
        // Example with three missing bundles: after two complete, _progress is 2/3 and one bundle
        // remains.
        _progress += (float)1 / _maxAssetNumber;
        if (_assetNumber == 0)
        {
            ShowDownLoadDone();
            _isDownloading = false;
        }
    }

    private void UpdateProgress(float progress)
    {
        if (_assetNumber <= 0)
        {
            return;
        }
        // Example: with 2/3 done and the last bundle at 0.5, the fill is 2/3 + 0.5/3 ≈ 0.83.
        _imgprogress.fillAmount = _progress + (progress / _maxAssetNumber);
    }
}
