/*
 * Runs a lobby promotion panel: when enabled, it may load the "vqmm" mini-game from a cached asset
 * bundle and place it under QuickLinkManager, and it either hides its two buttons or lets the
 * popup button open a configured URL. Awake resolves the buttons, the bundle URL and its hash,
 * which OnEnable, ShowVqmn and LoadAsset all rely on, so Awake must run before them. Both buttons,
 * and a successful load while the popup is disabled, end by deactivating this whole GameObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Lobby
{
    public class PromotionGameManager : MonoBehaviour
    {
        /// <summary>
        /// Serves as the last part of the bundle URL, as the key into the hash table and as the
        /// asset name loaded from the bundle.
        /// </summary>
        private const string GameName = "vqmm";

        private Button _btnPopup;
        private Button _btnClose;
        
        private string _bundleUrl;
        private Hash128 _gameAssetHash;

        void Awake()
        {
            _btnPopup = transform.FindChild("BtnPopup").gameObject.GetComponent<Button>();
            _btnClose = transform.FindChild("BtnClose").gameObject.GetComponent<Button>();

            _btnPopup.onClick.AddListener(ShowPromotion);
            _btnClose.onClick.AddListener(ClosePopup);

            _bundleUrl = GameManager.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlMiniGame() + GameName;
            GameManager.AssetBundleHash128.TryGetValue(GameName, out _gameAssetHash);
        }

        void OnEnable()
        {
            if(GameManager.GameConfig.JackpotConfigs.PromotionGameConfig.IsShowVqmm)
                ShowVqmn();

            // With the popup disabled, only the buttons are hidden here; LoadAsset closes the
            // panel later, once the mini-game is shown.
            if(!GameManager.GameConfig.JackpotConfigs.PromotionGameConfig.IsShowPromotionPopup)
            {
                _btnPopup.gameObject.SetActive(false);
                _btnClose.gameObject.SetActive(false);
            }
        }

        void ShowPromotion()
        {
            if (!string.IsNullOrEmpty(GameManager.GameConfig.JackpotConfigs.PromotionGameConfig.PromotionPopupUrl))
            {
                Application.OpenURL(GameManager.GameConfig.JackpotConfigs.PromotionGameConfig.PromotionPopupUrl);
            }
            
            // The panel closes whether or not a URL was configured.
            ClosePopup();
        }

        void ClosePopup()
        {
            gameObject.SetActive(false);
        }

        public void ShowVqmn()
        {
		    // Nothing loads until the hash table exists and the connector reports a login.
		    if(GameManager.AssetBundleHash128 == null || !GameManager.Instance.Connector.IsLogin)
			    return;

            // Only a version already cached under this URL and hash is loaded; otherwise this call
            // does nothing.
            var isCached = Caching.IsVersionCached(_bundleUrl, _gameAssetHash);
            if(isCached)
            {
                StartCoroutine(LoadAsset());
            }
        }

        IEnumerator LoadAsset()
        {
            // Waits for the download coroutine to finish before fetching the bundle by the same
            // URL.
            yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(_bundleUrl, _gameAssetHash));
            var ab = AssetBundleManager.GetAssetBundle(_bundleUrl);
            var abRequest = ab.LoadAssetAsync(GameName, typeof(GameObject));
            yield return abRequest;

            GameObject obj = abRequest.asset as GameObject;

            if (obj != null)
            {
                GameObject miniGame = Instantiate(obj);

                // Parents the instance under QuickLinkManager and resets its local position and
                // scale.
                miniGame.transform.SetParent(QuickLinkManager.Instance.transform);
                miniGame.transform.localPosition = Vector3.zero;
                miniGame.transform.localScale = Vector3.one;

                // Registers the instance as the VQMM mini-game, activates it, and moves it last
                // among its siblings so it is drawn on top of them.
                QuickLinkManager.Instance.SetMiniGame(miniGame, GameManager.EMiniGame.VQMM);
                miniGame.SetActive(true);

                miniGame.transform.SetAsLastSibling();

                // When the promotion popup is disabled, the panel closes only after the mini-game
                // has appeared.
                if(!GameManager.GameConfig.JackpotConfigs.PromotionGameConfig.IsShowPromotionPopup)
                    ClosePopup();
            }
        }
    }
}
