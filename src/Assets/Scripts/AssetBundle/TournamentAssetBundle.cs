/*
 * Drives a tournament button that needs two asset bundles, one per name constant, and shows a
 * download, downloading or ready state for them. CheckStatusTour builds both bundle URLs from the
 * domain info, then CheckIsCaching reads each bundle's hash, counts the bundles missing from
 * Unity's cache and picks the widget state. BtnClick depends on those URLs and hashes. When both
 * bundles are cached, a click loads them behind the loading screen and opens the slot tournament
 * menu. Otherwise it starts ShowDownloading, whose per-bundle callbacks lower the missing count
 * and add to a shared progress fraction.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.AssetBundle
{
    public class TournamentAssetBundle : MonoBehaviour
    {

        /// <summary>
        /// When false, a click opens the tournament menu directly and CheckIsCaching shows the
        /// ready state without touching the cache.
        /// </summary>
        public bool IsUseAb;
        public Image ProgressImage;
        public GameObject Download, Downloading, ProgressBar;
        /// <summary>
        /// Both hashes are filled by CheckIsCaching from GameManager.AssetBundleHash128 and paired
        /// with their URLs in every Caching.IsVersionCached call.
        /// </summary>
        private Hash128 _vqrAssetHash;
        private Hash128 _stAssetHash;
        /// <summary>
        /// Handle of the ShowDownloading coroutine that CancelDownload stops; it is set back to
        /// null once stopped.
        /// </summary>
        private Coroutine _downloadingAsset;
        /// <summary>
        /// The caching flags are refreshed on each click and in CheckIsCaching. _isDownloading is
        /// set by ShowDownloading and cleared on completion, failure or cancel.
        /// </summary>
        private bool _isVqrCaching, _isStCaching, _isDownloading;

        private string _bundleVqrUrl, _bundleStUrl;

        private const string VqrName = "vqrtourcanvas";
        private const string StName = "olympiatourcanvas";

        private Button _btnGame;
        private int _assetNumber; // So luong file asset chua down
        private int _maxAssetNumber; // So luong file asset khi bat dau click
        /// <summary>
        /// Sum of finished-bundle fractions: each completed bundle adds 1/_maxAssetNumber, so two
        /// missing bundles give 0.5 per bundle.
        /// </summary>
        private float _progress;

        void Start()
        {
            _btnGame = gameObject.GetComponent<Button>();
            _btnGame.onClick.AddListener(BtnClick);

            // A logged-out user sees the ready state with every download indicator hidden.
            if (!BDontDestroySingleton<GameManager>.Instance.Connector.IsLogin)
            {
                ShowDownloadDone();
            }
        }
        void OnEnable()
        {
            // Skipped until domain info exists, because both URLs are built from it.
            if (BDontDestroySingleton<GameManager>.Instance.DomainInfo != null)
            {
                CheckStatusTour();
            }
        }

        public void CheckStatusTour() //Được call khi login hoặc logout
        {
            _bundleVqrUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl +
                            AssetBundleManager.UrlGameAsset() + VqrName;
            _bundleStUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl +
                            AssetBundleManager.UrlGameAsset() + StName;
            CheckIsCaching();
        }

        public void BtnClick()//Nut tournament
        {
            if (BDontDestroySingleton<GameManager>.Instance.UserState == GameManager.EUserState.NOT_SIGN_IN)
            {
                BDontDestroySingleton<GameManager>.Instance.ShowMessage("Bạn chưa đăng nhập, mời bạn thử lại");
                return;
            }
            // Nếu chưa có bundle url thì check khi click vào tournament (TH login)
            if (string.IsNullOrEmpty(_bundleVqrUrl) && BDontDestroySingleton<GameManager>.Instance.DomainInfo != null)
            {
                CheckStatusTour();
            }
            if(GameManager.GameConfig.InReview > 0)
            {
                BDontDestroySingleton<GameManager>.Instance.ShowMessage("Coming soon!");
                return;
            }
            if (!IsUseAb)
            {
                BDontDestroySingleton<GameManager>.Instance.MenuManager.ShowSlotTour();
                return;
            }
            // The cache is re-read at click time, so bundles cached since the last check do not
            // trigger a download.
            _isVqrCaching = Caching.IsVersionCached(_bundleVqrUrl, _vqrAssetHash);
            _isStCaching = Caching.IsVersionCached(_bundleStUrl, _stAssetHash);
            if (_isVqrCaching && _isStCaching)
            {
                StartCoroutine(IeLoadAsset());
            }
            else
            {
                ProgressImage.fillAmount = 0;
                // Freezes the missing count from the last CheckIsCaching as the progress divisor.
                // With both bundles missing it is 2, so each bundle fills half the bar.
                _maxAssetNumber = _assetNumber;
                // A click while downloading keeps the running download's handle for cancel.
                if (!_isDownloading)
                    _downloadingAsset = StartCoroutine(ShowDownloading()); 
            }
        }
        
        /// <summary>
        /// Opens the menu only after LoadAsset has finished with both bundles.
        /// </summary>
        IEnumerator IeLoadAsset()
        {
            //Show connecting
            yield return LoadAsset();
            
            //Dóng connecing
            BDontDestroySingleton<GameManager>.Instance.MenuManager.ShowSlotTour();
        }

        public void ShowDownloadDone()
        {
            // Unity objects compare as false when unassigned or destroyed, so such references are
            // skipped here.
            if (Download)
                Download.gameObject.SetActive(false);
            if (Downloading)
                Downloading.gameObject.SetActive(false);
            if (ProgressBar)
                ProgressBar.SetActive(false);
            // The widget's own object is reactivated as well.
            gameObject.SetActive(true);
        }

        
        private void DownloadAssetDone()
        {
            // Runs once per finished bundle. When the count hits zero, the flag is cleared and the
            // widget switches to ready.
            _assetNumber--;
            _progress += (float)1 / _maxAssetNumber;
            if (_assetNumber == 0)
            {
                _isDownloading = false;
                ShowDownloadDone();
            }
        }

        private void DownloadAssetFail()
        {
            // The flag is cleared before ShowNotDownload, so that call only resets the widget and
            // cancels nothing.
            _isDownloading = false;
            ShowNotDownload();
        }

        IEnumerator LoadAsset()
        {
            //Show connecting
            BDontDestroySingleton<GameManager>.Instance.ShowLoading();

            // The bundles load one after the other, without progress callbacks, while the loading
            // screen is up.
            yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(_bundleVqrUrl, _vqrAssetHash));
            yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(_bundleStUrl, _stAssetHash));

            //Dóng connecing
            BDontDestroySingleton<GameManager>.Instance.HideLoading();
        }

        public void ShowNotDownload() //Call khi chưa down hoặc tải chưa hoàn tất, chưa hoàn tất thì tải lại từ đầu
        {
            // Cancels only a running download. It stops the coroutine and unloads both bundle URLs
            // before resetting the indicators.
            if (_isDownloading)
            {
                _isDownloading = false;
                CancelDownload(_bundleStUrl);
                CancelDownload(_bundleVqrUrl);
            }
            Download.SetActive(true);
            Downloading.SetActive(false);
            ProgressBar.SetActive(false);
            ProgressImage.fillAmount = 0;
            gameObject.SetActive(true);
        }
        /*
         * Để gọi lần đầu tiên
         */
        public IEnumerator ShowDownloading()
        {
            // Guards against a second download starting while one runs.
            if (!_isDownloading)
            {
                Download.gameObject.SetActive(false);
                Downloading.gameObject.SetActive(true);
                ProgressBar.SetActive(true);
                
                _isDownloading = true;
                // If both bundles are missing, they download in sequence. If only the first is
                // missing, only it downloads. The final branch downloads the second bundle.
                if (!_isVqrCaching && !_isStCaching)
                {
                    yield return AssetBundleManager.DownloadAssetBundle(_bundleVqrUrl, _vqrAssetHash, UpdateProgress, DownloadAssetDone, DownloadAssetFail);
                    yield return AssetBundleManager.DownloadAssetBundle(_bundleStUrl, _stAssetHash, UpdateProgress, DownloadAssetDone, DownloadAssetFail);
                }
                else if (!_isVqrCaching)
                {
                    yield return AssetBundleManager.DownloadAssetBundle(_bundleVqrUrl, _vqrAssetHash, UpdateProgress, DownloadAssetDone, DownloadAssetFail);
                }
                else
                {
                    yield return AssetBundleManager.DownloadAssetBundle(_bundleStUrl, _stAssetHash, UpdateProgress, DownloadAssetDone, DownloadAssetFail);
                }
            }
        }

        public void CheckIsCaching()
        {
            // In review, or when bundles are off, no cache or hash is checked.
            if (GameManager.GameConfig.InReview > 0 || !IsUseAb)
            {
                ShowDownloadDone();
                return;
            }
            // The count is reset before recounting, so it equals the bundles missing right now.
            _assetNumber = 0;
            // With no hash table, the widget keeps its current state.
            if (GameManager.AssetBundleHash128 != null)
            {

                // If either name has no hash, the download state is shown and the missing count
                // stays 0.
                if (!GameManager.AssetBundleHash128.TryGetValue(VqrName, out _vqrAssetHash) ||
                    !GameManager.AssetBundleHash128.TryGetValue(StName, out _stAssetHash))
                {
                    ShowNotDownload();

                    return;
                }

                _isVqrCaching = Caching.IsVersionCached(_bundleVqrUrl, _vqrAssetHash);
                if (!_isVqrCaching)
                {
                    _assetNumber++;
                }

                _isStCaching = Caching.IsVersionCached(_bundleStUrl, _stAssetHash);
                if (!_isStCaching)
                {
                    _assetNumber++;
                }

                if (_isVqrCaching && _isStCaching)
                {
                    ShowDownloadDone();
                }
                else
                {
                    ShowNotDownload();
                }
            }
        }

        private void CancelDownload(string bundleUrl)
        {
            // Called for each URL in turn. The second call finds the handle already null and only
            // unloads its bundle.
            _isDownloading = false;
            if (_downloadingAsset != null)
            {
                StopCoroutine(_downloadingAsset);
                _downloadingAsset = null;
            }
            AssetBundleManager.Unload(bundleUrl, true);
        }

        private void UpdateProgress(float progress)
        {
            // Ignores reports when the missing count has reached zero.
            if (_assetNumber <= 0)
            {
                return;
            }
            // Example with two missing bundles: after the first is done (_progress 0.5), a report
            // of 0.4 fills 0.5 + 0.4/2 = 0.7.
            ProgressImage.fillAmount = _progress + (progress / _maxAssetNumber);
        }
    }
}
