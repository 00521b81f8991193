/*
 * Keeps one application object alive across scenes. The first instance is kept; later copies set
 * up the quick links again and destroy themselves. Awake keeps the screen awake and caps the frame
 * rate at 45. Start places the jackpot and quick-link buttons using the canvas reference
 * resolution. Escape goes to the current screen's OnBack, and resuming inside a game or waiting
 * room while connected sends reconnect info. Quitting disconnects from the server.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

namespace CytaLor
{
    public class MainApplication : MonoBehaviour
    {
        private static MainApplication _instance;
        public static MainApplication getInst()
        {
            return _instance;
        }
        
        string versionBuild = "2.1";

        void Awake()
        {
            // vSync is turned off because Unity ignores targetFrameRate while vSyncCount is above
            // 0.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 45;
            QualitySettings.vSyncCount = 0;

            if (_instance == null)
            {

                _instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // A later copy sets up the quick links for the scene that created it, then removes
                // itself so only the first instance stays.
                if (this != _instance)
                {
                    BDontDestroySingleton<QuickLinkLoader>.Instance.InitQuickLink(5, "PopupCanvas", LIST_JACKPOT_TYPE.FISHING);
                    Destroy(gameObject);
                    return;
                }
            }
        }

        void Start()
        {
            BDontDestroySingleton<QuickLinkLoader>.Instance.InitQuickLink(5, "PopupCanvas", LIST_JACKPOT_TYPE.FISHING);
            SetPositionQuickLink();
        }

        /// <summary>
        /// Uses PopupCanvas if it exists, otherwise any Canvas, and returns if there is none. With
        /// a 1920×1080 reference resolution, the jackpot button goes to (−900, 390) and the
        /// quick-link button to (−900, 300).
        /// </summary>
        private void SetPositionQuickLink()
        {
            GameObject popupCanvas = GameObject.Find("PopupCanvas");
            var canvasScaler = popupCanvas != null ? popupCanvas.GetComponent<Canvas>() : GameObject.FindObjectOfType<Canvas>();
            if (canvasScaler == null)
            {
                return;
            }
            BDontDestroySingleton<QuickLinkLoader>.Instance.SetBtnListJackpotPosition(new Vector3(-canvasScaler.GetComponent<CanvasScaler>().referenceResolution.x / 2 + 60, canvasScaler.GetComponent<CanvasScaler>().referenceResolution.y / 2 - 150, 0));
            BDontDestroySingleton<QuickLinkLoader>.Instance.SetBtnQuickLinkPosition(new Vector3(-canvasScaler.GetComponent<CanvasScaler>().referenceResolution.x / 2 + 60, canvasScaler.GetComponent<CanvasScaler>().referenceResolution.y / 2 - 240, 0));
        }

        void Update()
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                HandleClickBackButton();
            }
        }

        public void HandleClickBackButton()
        {
            ScreenManager.getInst().GetCurrentScreen().OnBack();
        }

        /// <summary>
        /// Only resuming is handled. It sends an empty request dictionary, and only when the
        /// current screen is a game or waiting room and Photon is connected.
        /// </summary>
        public void OnApplicationPause(bool pauseState)
        {
            if (pauseState)
            {
            }
            else
            {
                if(ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN 
                        || ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.WAITING_ROOM_SCREEN)
                {
                    if(PhotonServer.Instance != null && PhotonServer.Instance.isConnect)
                    {
                        Dictionary<byte, object> dicRequestData = new Dictionary<byte, object>();
                        SendRequest.getInst().MST_Client_Update_Info_Reconnect(dicRequestData);
                    }
                }
            }
        }

        private void OnApplicationQuit() {
            if (PhotonServer.Instance != null && PhotonServer.Instance.isConnect)
            {
                PhotonServer.Instance.Disconnect();
            }
        }

        /// <summary>
        /// Returns the build string set in the field above.
        /// </summary>
        public string GetVersionCode()
        {
            return versionBuild;
        }
    }
}
