/*
 * Bootstraps the game scene around a persistent first instance. Start sets the frame and sleep
 * settings, loads the game's asset bundle into GameAssetBundle for LoadResource to read, opens the
 * lobby and places the quick-link buttons. On quit it disconnects the socket. On resume in game it
 * sends a reconnect-info request. The Escape key triggers the screen manager's back action.
 */
namespace ObroTor
{
    using System.Collections.Generic;
    using CytaLor;
    using UnityEngine;
    using UnityEngine.UI;


    public class ObroTorMainApplication : MonoBehaviour
    {
        public AssetBundle GameAssetBundle;
       
        private string _bundleUrl;

        [SerializeField] public string BundleName = "ObroTor";

        private static ObroTorMainApplication _instance;
        public static ObroTorMainApplication getInst()
        {
            return _instance;
        }
        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (this != _instance)
            {
                // A later duplicate does not replace _instance; it only sets up quick links on
                // PopupCanvas.
                BDontDestroySingleton<QuickLinkLoader>.Instance.InitQuickLink(5, "PopupCanvas", LIST_JACKPOT_TYPE.FISHING);
            }
        }    

        private void Start()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 40;
            // vSync is turned off so that the 40 fps target takes effect.
            QualitySettings.vSyncCount = 0;

            // The bundle name is lowercased, as Unity stores bundle names, e.g. "ObroTor"
            // becomes "obrotor".
            _bundleUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.AssetBundleUrl + AssetBundleManager.UrlGameAsset() + BundleName.ToLower();
            GameAssetBundle = AssetBundleManager.GetAssetBundle(_bundleUrl);
            // The bundle is assigned before SetupGame shows the UI and lobby, so any LoadResource
            // call made during that setup finds it.
            SetupGame();
            
            BDontDestroySingleton<QuickLinkLoader>.Instance.InitQuickLink(5, "ROOT/CameraUI/UICanvas", LIST_JACKPOT_TYPE.FISHING);
            SetPositionQuickLink();
        }

        private void SetPositionQuickLink()
        {
            var CanvasObj = GameObject.Find("ROOT/CameraUI/UICanvas");
            // If the named path is missing, the first Canvas found is used; if there is no canvas
            // at all, the buttons keep their positions.
            Canvas Cavas = (CanvasObj != null) ? CanvasObj.GetComponent<Canvas>() : FindObjectOfType<Canvas>();
            if (!Cavas)
            {
                return;
            }
     
            // Positions come from the reference resolution, not the screen size; for example,
            // 1920×1080 puts the jackpot button at (-900, 400) and the quick-link button at (900,
            // 400).
            BDontDestroySingleton<QuickLinkLoader>.Instance.SetBtnListJackpotPosition(new Vector3(-Cavas.GetComponent<CanvasScaler>().referenceResolution.x / 2 + 60f, Cavas.GetComponent<CanvasScaler>().referenceResolution.y / 2 - 140f, 0));
            BDontDestroySingleton<QuickLinkLoader>.Instance.SetBtnQuickLinkPosition(new Vector3(Cavas.GetComponent<CanvasScaler>().referenceResolution.x / 2 - 60f, Cavas.GetComponent<CanvasScaler>().referenceResolution.y / 2 - 140f, 0));
        }

        private void SetupGame()
        {
            Singleton<ProgressUI>.Instance.LoadAllSuccess();
            Singleton<UIManager>.Instance.Show();
            Singleton<ScreenManager>.Instance.ShowScreen(SCREEN_CODE.LOBBY);

        }
        private void OnApplicationQuit()
        {
            if (MyNetworkManager.Inst.IsConnecting)
            {
                MyNetworkManager.Inst.Disconnect();
            }
        }
        private void OnApplicationPause(bool pauseState)
        {
            if (pauseState)
            {
            }
            else
            {
                // The reconnect-info request, with an empty parameter map, is sent only when the
                // INGAME screen is shown and a socket is connecting.
                if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
                {
                    if (MyNetworkManager.Inst.IsConnecting)
                    {
                        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
                        SendRequest.MST_Client_Update_Info_Reconnect(parameters);
                    }
                }
            }
        }
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Singleton<ScreenManager>.Instance.OnBack();
            }
        }
    }
}
