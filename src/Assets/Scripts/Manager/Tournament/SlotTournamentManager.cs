/*
 * Puts the tournament canvas for the current tournament game into the scene. Start sets up the
 * quick-link bar and resets the chat hub. It then builds each canvas's bundle URL from the
 * domain's asset-bundle base, the game-asset path and the bundle name, looks up each bundle's
 * hash, and starts LoadAsset. LoadAsset checks CurTourGame on GameManager. If the matching field
 * already holds a prefab, a copy is added at once; otherwise the bundle is downloaded, the
 * GameObject of the same name is loaded and cached in that field, and a copy is added under the
 * main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Manager.Tournament
{
    public class SlotTournamentManager : BSingleton<SlotTournamentManager>
    {
        public GameObject PopupConfirm;
        [SerializeField]
        public GameObject MainCamera;
        public GameObject TourStCanvas;
        public GameObject TourVqrCanvas;
        
        /// <summary>
        /// Each name is the last segment of its bundle URL, the asset name loaded from that bundle,
        /// and, lowercased, the key into the hash table.
        /// </summary>
        private const string VqrName = "vqrtourcanvas";
        private const string StName = "olympiatourcanvas";
        private string _bundleVqrUrl;
        private string _bundleStUrl;
        private Hash128 _vqrAssetHash;
        private Hash128 _stAssetHash;

        private void Start()
        {
            BDontDestroySingleton<QuickLinkLoader>.Instance.InitQuickLink((int)ELobbyTab.Tournament,"QuickLinkCanvas",LIST_JACKPOT_TYPE.SLOT);
            BDontDestroySingleton<GameManager>.Instance.ChatHub.Reset();
            _bundleVqrUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlGameAsset() + VqrName;
            _bundleStUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlGameAsset() + StName;
            // If a name has no entry, TryGetValue leaves the default Hash128 in the field.
            GameManager.AssetBundleHash128.TryGetValue(VqrName.ToLower(),out _vqrAssetHash);
            GameManager.AssetBundleHash128.TryGetValue(StName.ToLower(),out _stAssetHash);
            StartCoroutine(LoadAsset());
        }

        /// <summary>
        /// The prefab itself is never placed in the scene; a copy is parented to the camera, put on
        /// its layer, given the camera as its canvas camera and drawn on the "Slot" sorting layer,
        /// so the prefab needs a Canvas component.
        /// </summary>
        private void AddCanvasToScene(GameObject obj)
        {
            var instanceObj = Instantiate(obj);
            instanceObj.SetActive(true);
            instanceObj.transform.SetParent(MainCamera.transform);
            instanceObj.layer = MainCamera.layer;
            var objCanvas = instanceObj.GetComponent<Canvas>();
            objCanvas.worldCamera = MainCamera.GetComponent<Camera>();
            objCanvas.sortingLayerName = "Slot";
        }

        IEnumerator LoadAsset()
        {
            if (BDontDestroySingleton<GameManager>.Instance.CurTourGame == ETourGame.Vqr)
            {
                if (TourVqrCanvas!=null)
                {
                    AddCanvasToScene(TourVqrCanvas);
                    yield break;
                }
                // Waiting on the nested coroutine makes sure the download has finished before
                // GetAssetBundle looks the bundle up by the same URL.
                yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(_bundleVqrUrl, _vqrAssetHash));
                UnityEngine.AssetBundle ab = AssetBundleManager.GetAssetBundle(_bundleVqrUrl);
                var abRequest = ab.LoadAssetAsync(VqrName, typeof(GameObject));
                yield return abRequest;
                GameObject obj = abRequest.asset as GameObject;
  
                // If the bundle holds no GameObject under that name, the field stays empty and no
                // canvas is added.
                if (obj != null)
                {
                    TourVqrCanvas = obj;
                    AddCanvasToScene(TourVqrCanvas);
                }
            }

            if (BDontDestroySingleton<GameManager>.Instance.CurTourGame == ETourGame.St)
            {
                if (TourStCanvas)
                {
                    AddCanvasToScene(TourStCanvas);
                    yield break;
                }
                    yield return StartCoroutine(AssetBundleManager.DownloadAssetBundle(_bundleStUrl, _stAssetHash));
                UnityEngine.AssetBundle ab = AssetBundleManager.GetAssetBundle(_bundleStUrl);
                var abRequest = ab.LoadAssetAsync(StName, typeof(GameObject));
                yield return abRequest;
                GameObject obj = abRequest.asset as GameObject;

                if (obj != null)
                {
                    TourStCanvas = obj;
                    AddCanvasToScene(TourStCanvas);
                }
            }
        }
    }
}
