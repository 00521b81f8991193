/*
 * Drives one game button whose game lives in a single asset bundle named in the inspector. Init
 * finds the child indicators by path. CheckIsCaching lowercases the bundle name, takes its hash
 * from GameManager.AssetBundleHash128, builds the URL and shows the ready or download state;
 * BtnClick relies on that URL and hash. A click opens the game directly when bundles are off, runs
 * LoadAsset through the room chooser when cached, or starts a download whose callbacks drive the
 * progress image. Separately, while enabled it listens for jackpot info and runs a once-per-second
 * countdown for this GameId's active or waiting jackpot.
 */
using System;
using System.Collections;
using Assets.Scripts.Model.CardGameJackpot;
using UnityEngine;
using UnityEngine.UI;
using AssetBundle = UnityEngine.AssetBundle;

public class GameAssetBundle : MonoBehaviour
{
	//--- Params ---
	[SerializeField] 
	public bool IsUseAb;

	/// <summary>
	/// Matched against each jackpot config's GameTypeID and cast to GameManager.EGame when opening
	/// the game.
	/// </summary>
	[SerializeField]
	public int GameId;

	//--- Fields ---
	private string _gameAssetName;
    private Hash128 _gameAssetHash;
    private string _bundleUrl;
    private bool _isCaching;
    private bool _isDownloading;
    /// <summary>
    /// The single countdown coroutine, replaced on each jackpot event that starts a new one.
    /// </summary>
    private Coroutine _corCountDown;

    private Button _btnGame; 
    private Image _imgprogress;
    /// <summary>
    /// The jackpot objects stay null when their children are absent, which disables the jackpot
    /// display.
    /// </summary>
    private GameObject _download, _downloading, _progress, _jackpotCurrent, _jackpotWaiting;
    private Text _txtTimeCurr, _txtTimeWait;

    /// <summary>
    /// Lowercased before being used as both the hash key and the URL suffix.
    /// </summary>
    [SerializeField]
    public string AssetBundleName = string.Empty;
    
    //--- Method ---

    private void Awake()
    {
        // Init also runs from ShowGameDisable and CheckIsCaching when _download is still null,
        // because an object that was never active has not had Awake.
        Init();
    }

    private void Init()
    {
        // These four children are required; a missing one fails on the member access.
        _imgprogress = transform.FindChild("Progress/Image").GetComponent<Image>();
        _download = transform.FindChild("Download").gameObject;
        _downloading = transform.FindChild("Downloading").gameObject;
        _progress = transform.FindChild("Progress").gameObject;

        var tfJackpotCurr = transform.FindChild("JackpotCurrent");
        if (tfJackpotCurr != null)
        {
            _jackpotCurrent = tfJackpotCurr.gameObject;
        }

        var tfJackpotWait = transform.FindChild("JackpotWaiting");
        if (tfJackpotWait != null)
        {
            _jackpotWaiting = tfJackpotWait.gameObject;
        }

        
        if (_jackpotCurrent != null)
        {
            _txtTimeCurr = _jackpotCurrent.transform.FindChild("TxtTime").GetComponent<Text>();
        }
        if (_jackpotWaiting != null)
        {
            _txtTimeWait = _jackpotWaiting.transform.FindChild("TxtTime").GetComponent<Text>();
        }
    }

    void Start()
    {
        _btnGame = gameObject.GetComponent<Button>();
        _btnGame.onClick.AddListener(BtnClick);
        
        if (!BDontDestroySingleton<GameManager>.Instance.Connector.IsLogin)
        {
            ShowDownloadDone();
        }
    }

    private void OnEnable()
    {
        // The handler is added here and removed in OnDisable, so a disabled button receives no
        // jackpot events.
        GameManager.OnGetJackpotSuccess+= OnGetJackpotSuccess;
    }

    private void OnDisable()
    {
        GameManager.OnGetJackpotSuccess -= OnGetJackpotSuccess;
    }

    private void OnGetJackpotSuccess(JackpotInfo jackpot)
    {
        // Both jackpot objects are needed; with either missing, the event is ignored.
        if (_jackpotCurrent == null || _jackpotWaiting == null)
        {
            return;
        }
        // Both objects are hidden first, so a null jackpot, missing config, non-positive time or
        // other status leaves nothing shown.
        _jackpotCurrent.SetActive(false);
        _jackpotWaiting.SetActive(false);
        if (jackpot == null)
        {
            return;
        }
        var config = jackpot.Config.Find(x => x.GameTypeID == GameId);
        if (config == null)
        {
            return;
        }
        // Status 1 counts down RemainTime on the current display, status 0 counts down WaitingTime
        // on the waiting display, and any other status shows neither.
        if (config.Status == 1)
        {
            if (config.RemainTime <= 0)//Reset remain time =0
            {
                return;
            }
            _jackpotCurrent.SetActive(true);
            _jackpotWaiting.SetActive(false);
            // The previous countdown is stopped so only one coroutine writes the time text.
            if (_corCountDown != null)
            {
                StopCoroutine(_corCountDown);
            }
            _corCountDown = StartCoroutine(IeCountDown(config.RemainTime, config.Status));
        }
        else if (config.Status == 0)
        {
            if (config.WaitingTime <= 0) //Reset remain time =0
            {
                return;
            }
            _jackpotCurrent.SetActive(false);
            _jackpotWaiting.SetActive(true);
            if (_corCountDown != null)
            {
                StopCoroutine(_corCountDown);
            }
            _corCountDown = StartCoroutine(IeCountDown(config.WaitingTime, config.Status));
        }
    }

    /// <summary>
    /// Writes the formatted time, then decrements it and waits a second. Starting at 3, it shows 3,
    /// 2 and 1, and the text stays at 1 when the loop ends.
    /// </summary>
    private IEnumerator IeCountDown(long time, int status)
    {
        while (time > 0)
        {
            if (status == 1)
            {
                _txtTimeCurr.text = Utils.SecondToDateTime(time);
            }
            else if (status == 0)
            {
                _txtTimeWait.text = Utils.SecondToDateTime(time);
            }
            time--;
            yield return new WaitForSeconds(1);
        }
    }

    private void BtnClick()
    {
        // nếu không có setting asset hoặc không sử dụng asset bundle
        if (GameManager.AssetBundleHash128 == null || !IsUseAb)
        {
            BDontDestroySingleton<GameManager>.Instance.MenuManager.ChooseGame((GameManager.EGame)GameId);
            return;
        } 
        else
        {
            // A click requires login and is ignored while this button is downloading.
            if(!BDontDestroySingleton<GameManager>.Instance.MenuManager.CheckIsLogin() || _isDownloading)
                return;
        }

        _isCaching = Caching.IsVersionCached(_bundleUrl, _gameAssetHash);
        if (_isCaching)
        {
            StartCoroutine(BDontDestroySingleton<GameManager>.Instance.MenuManager.ShowChooseRoom(LoadAsset(), this));
        }
        else
        {
            // A non-null request for this URL shows a message and resets the indicators instead of
            // starting another download.
            var www = AssetBundleManager.GetWWW(_bundleUrl);
            if(www != null)//nếu đang load game khác
            {
                BDontDestroySingleton<GameManager>.Instance.MessageConfirmer.Show("Bạn đang tải Multi-Slot, vui lòng đợi!", null, null);
                ShowDownloadDone();
                return;
            }
            ShowDownloading(); 
        }
    }

    public void ShowGameDisable() //Call lan dau neu game bi tat cau hinh
    {
        // The object is deactivated before Init may run, which matters when Awake never ran for
        // it.
        gameObject.SetActive(false);

        if (_download == null)
        {
            Init();
        }

        ShowDownloadDone();
    }

    public void ShowNotDownload() //Call khi cancle download hoac không thể down đc
    {
        // Clearing the flag lets the next click start a fresh download.
        _isDownloading = false;
        _download.SetActive(true);
        _downloading.SetActive(false);
        _progress.SetActive(false);
        _imgprogress.fillAmount = 0;
    }

    public void ShowDownloading()
    {
        _download.SetActive(false);
        _downloading.SetActive(true);
        _progress.SetActive(true);

        // The indicators switch on every call, but a download starts only if none is running.
        if (!_isDownloading)
        {
            _isDownloading = true;
            StartCoroutine(AssetBundleManager.DownloadAssetBundle(_bundleUrl, _gameAssetHash, UpdateProgress, DownloadAssetDone, DownloadAssetFail));
        }
    }

    public void ShowDownloadDone() //Show là asset đã có trong cache
    {
        _download.SetActive(false);
        _downloading.SetActive(false);
        _progress.SetActive(false);
    }

    public void UnloadAsset()
    {
        AssetBundleManager.Unload(_bundleUrl, true);
    }

    private void DownloadAssetDone()
    {
        _isDownloading = false;
        ShowDownloadDone();
    }

    private void DownloadAssetFail()
    {
        _isDownloading = false;
        ShowNotDownload();
    }

    IEnumerator LoadAsset()
    {
        //Show connecting
        BDontDestroySingleton<GameManager>.Instance.ShowLoading();
        // The loading overlay is shown before the bundle call and hidden after it completes.
        yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(_bundleUrl, _gameAssetHash));
        //Dóng connecing
        BDontDestroySingleton<GameManager>.Instance.HideLoading();
    }

    public void CheckIsCaching() //Call khi reset game
    {
        if (_download == null)
        {
            Init();
        }
        
        if (!IsUseAb)//Không sử dụng assetbundle
        {
            ShowDownloadDone();
            return;
        }
        if (GameManager.AssetBundleHash128 != null)
        {
			_gameAssetName = AssetBundleName.ToLower();

            // An empty name stops with a warning, leaving the URL unset and the indicators
            // unchanged.
            if (string.IsNullOrEmpty(_gameAssetName)) {
                Debug.LogWarning("AssetName cannot null");
                return;
            }

            // The lookup result is ignored, so an unknown name leaves the default Hash128 in
            // _gameAssetHash.
            GameManager.AssetBundleHash128.TryGetValue(_gameAssetName, out _gameAssetHash);
            _bundleUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl + 
                AssetBundleManager.UrlGameAsset() + _gameAssetName;

            _isCaching = Caching.IsVersionCached(_bundleUrl, _gameAssetHash);
            if (_isCaching)
            {
                ShowDownloadDone();
            }
            else
            {
                ShowNotDownload();
            }
        }
    }

    private void UpdateProgress(float progress)
    {
        // A single bundle, so the reported fraction is the bar fill itself.
        _imgprogress.fillAmount = progress;
    }
}

/// <summary>
/// Holds one bundle's hash, URL and cache flag as read by MultiSlotAssetBundle.CheckIsCaching.
/// </summary>
public class AssetBundleModel
{
    public AssetBundleModel(Hash128 gameAssetHash, string bundleUrl, bool isCaching)
    {
        GameAssetHash = gameAssetHash;
        BundleUrl = bundleUrl;
        IsCaching = isCaching;
    }
    public Hash128 GameAssetHash { get; set; }
    public string BundleUrl { get; set; }
    public bool IsCaching { get; set; }
}
