/*
 * Runs the lobby menu screen. It switches between the middle lobby view and the normal or battle
 * room lists, and starts a server connect and login first when no live connection exists.
 * lobbyType tracks what is on screen, and connectLobbyType is set to the requested lobby before
 * any connect attempt; both go back to NONE on failure or back. In bundle builds, battle and
 * offline modes load asset bundles first, and completion callbacks either re-enter the click
 * handler or wait until both loads have finished. The back and exit paths drop the server
 * connection and return to the middle lobby or the login scene.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;
using UnityEngine.UI;
using System.Collections.Generic;

namespace CytaLor
{
    public class MenuPanel : BaseScreen
    {
        /// <summary>
        /// NONE means the middle lobby is showing. OnBack uses this value to choose between asking
        /// to exit and returning from a room list.
        /// </summary>
        public LOBBY_TYPE lobbyType = LOBBY_TYPE.NONE;
        /// <summary>
        /// Set to the requested lobby before any connect attempt, even when already connected, and
        /// reset to NONE on connect failure and on back.
        /// </summary>
        public LOBBY_TYPE connectLobbyType = LOBBY_TYPE.NONE;

        public SelectChallengePopup selectChallengePopup;

        // CẬP NHẬT ĐÁNH THƯỜNG 
        public GameObject listRoomPlay;
        public GameObject btnBack;
        public SellectNomalRoomPopup sellectNomalRoomPopup;

        public GameObject midLobbyObject;

        public RawImage bgInGame;
        public ScaleBackGround scaleBackround;

        //Cursor
        public CursorMode cursorMode = CursorMode.ForceSoftware;
        public Vector2 hotSpot = Vector2.zero;
        public Texture2D cursorTexture;

        #region Load Asset Bundle
        public LoadMultiAssest loadEffectAndFish;
        public LoadMultiAssest loadOffline;
        public LoadMultiAssest loadInGame;
        public LoadMultiAssest loadWaiting;

        /// <summary>
        /// The two offline flags are cleared before each offline load. isLoadWaitingSuccess stays
        /// true once set, so later battle clicks skip the load.
        /// </summary>
        private bool isLoadEffectAndFishSuccess;
        private bool isLoadOfflineSuccess;
        private bool isLoadWaitingSuccess;
        #endregion

        void Start()
        {
            // Constant.instance must exist here; HandleClickYesPopup sets it to null when leaving
            // for the login scene.
            Constant.instance.Init();

            // RESIZE EN BG 
            scaleBackround.ScaleBg();

            listRoomPlay.SetActive(false);
            lobbyType = LOBBY_TYPE.NONE;
            connectLobbyType = LOBBY_TYPE.NONE;

            // Boot builds reset the saved test room choices to NONE each time this screen starts.
            if (Config.isBuildBoot)
            {
                selectChallengePopup.saveValueTest = BATTLE_ROOM_TYPE.NONE;
                sellectNomalRoomPopup.saveValueTestNormal = TYPE_ROOM.NONE;
            }
        }

        public void HideMidObject()
        {
            midLobbyObject.SetActive(false);
        }

        public void ShowMidObject()
        {
            midLobbyObject.SetActive(true);
        }

        public virtual void ShowListRoom()
        {
            // Returns without changing any state when the normal mode is not enabled.
            if (!AppUtils.CheckFunction(FUNCTION_NAME.NORMAL))
                return;

            connectLobbyType = LOBBY_TYPE.NORMAL;
            // With no live connection, the list is not shown now; ConnectToServerLogic starts the
            // connect and login instead.
            if (PhotonServer.Instance == null || !PhotonServer.Instance.isConnect)
            {
                ConnectToServerLogic();
            }
            else
            {
                lobbyType = LOBBY_TYPE.NORMAL;
                listRoomPlay.SetActive(true);
                HideMidObject();
                sellectNomalRoomPopup.Show();
                sellectNomalRoomPopup.GetComponent<ScaleBtnBattle>().PlayCheckPoint();
                selectChallengePopup.Hide();

                if (Config.isBuildBoot)
                {
                    // Boot builds automatically rejoin a normal room through the popup 0.5 s after
                    // the list opens.
                    StartCoroutine(WaitJointNormalTest());
                }
            }
        }

        IEnumerator WaitJointNormalTest()
        {
            yield return new WaitForSeconds(0.5f);

            sellectNomalRoomPopup.ReconnectNormalGame();
        }

        IEnumerator WaitJointBattleTest()
        {
            yield return new WaitForSeconds(0.5f);

            selectChallengePopup.ReconectBattle();
        }

        public void requestLogin(string name, string pass)
        {
            // Builds the login payload keyed by PARAM_NAME byte codes: the platform code is sent
            // as an int and the player's JSON string is passed as stored.
            Dictionary<byte, object> data = new Dictionary<byte, object>();
            data[(byte)PARAM_NAME.NICK_NAME] = name;
            data[(byte)PARAM_NAME.PASSWORD] = pass;
            data[(byte)PARAM_NAME.PLATFORM] = (int)AppUtils.GetCodePlatform();
            data[(byte)PARAM_NAME.MERCHANT] = Config.Merchant;
            data[(byte)PARAM_NAME.EXPAND_INFO] = MainPlayerInfo._instance.jsonStr;
            SendRequest.getInst().MST_Client_Login(data);
        }

        public void ClickBattleBtn()
        {
            if (AppUtils.CheckFunction(FUNCTION_NAME.BATTLE))
            {
                // Simplifies to "not a bundle build, or the waiting bundle is loaded". Otherwise
                // the bundle loads, and LoadWaitingSuccess sets the flag and calls this method
                // again, which then gets past this check.
                if (!Config.isBuildBundle || (Config.isBuildBundle && isLoadWaitingSuccess))
                {
                    connectLobbyType = LOBBY_TYPE.BATTLE;
                    if (PhotonServer.Instance == null || !PhotonServer.Instance.isConnect)
                    {
                        ConnectToServerLogic();
                    }
                    else
                    {
                        lobbyType = LOBBY_TYPE.BATTLE;
                        listRoomPlay.SetActive(true);
                        HideMidObject();
                        sellectNomalRoomPopup.Hide();

                        selectChallengePopup.Show();
                        selectChallengePopup.GetComponent<ScaleBtnBattle>().PlayCheckPoint();
                        selectChallengePopup.GetComponent<ScaleBtnBattle>().ShowLightEffect();

                        if (Config.isBuildBoot)
                        {
                            StartCoroutine(WaitJointBattleTest());
                        }
                    }
                }
                else
                {
                    loadWaiting.StartLoad(LoadWaitingSuccess);
                }
            }
        }

        private void LoadWaitingSuccess()
        {
            isLoadWaitingSuccess = true;
            ClickBattleBtn();
        }

        private void ConnectToServerLogic()
        {
            // Gives ModeController ConnectFail plus two actions, and ModeController decides when
            // each runs. One action logs in with the stored username and the connector's auth
            // cookie value as the password; the other requests a bot.
            ModeController.instance.ConnectToServerLogic(ConnectFail, () =>
            {
                requestLogin(MainPlayerInfo._instance.username, GameManager.Instance.Connector.AuthenCookie.Value);
            }, () =>
            {
                RequestBot();
            });
        }
        private void ConnectFail()
        {
            // DESTROY SOME THING
            lobbyType = LOBBY_TYPE.NONE;
            // Clears both lobby types before switching back to the plain menu screen, so the
            // screen opens on the middle lobby.
            connectLobbyType = LOBBY_TYPE.NONE;

            // CLOSE THIS SCREEN 
            ScreenManager.getInst().HideMark();
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN, LOBBY_TYPE.NONE);
        }

        public void Show(LOBBY_TYPE type = LOBBY_TYPE.NONE)
        {
            gameObject.SetActive(true);
            lobbyType = type;
            connectLobbyType = type;

            // NONE drops any server connection and shows the middle lobby. NORMAL and any other
            // type show the back button and reuse the click handlers, which connect first if
            // needed.
            if (type == LOBBY_TYPE.NONE)
            {
                ModeController.instance.DisconnectServerLogic();
                midLobbyObject.SetActive(true);
                listRoomPlay.SetActive(false);
            }
            else if (type == LOBBY_TYPE.NORMAL)
            {
                btnBack.SetActive(true);
                ShowListRoom();
            }
            else
            {
                btnBack.SetActive(true);
                ClickBattleBtn();
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            selectChallengePopup.Hide();
            sellectNomalRoomPopup.Hide();
        }

        public void SendRequestTransation()
        {
            ScreenManager.getInst().ShowHistoryPopup();
        }

        public void ClickRank()
        {
            ScreenManager.getInst().ShowRankPopup();
        }

        public void ClickRate()
        {
            Application.OpenURL("market://details?id=" + FishHunterApiConfig.Instance.apiUrlConfig.GOOGLE_LINK);
        }

        public void ClickHelp()
        {
            ScreenManager.getInst().ShowHelpPopup();
        }

        public void ClickPower()
        {
            // On confirm this only quits through PhotonServer; it does not send the quit request,
            // disconnect or change scene as HandleClickYesPopup does.
            ScreenManager.getInst().ShowConfirmPopup("CONTENT_EXIT_GAME", () =>
            {
                HandleClickYesPopupExitGame();
            }, null, "BUTTON_ACCEPT");
        }
        public void HandleClickYesPopupExitGame()
        {
            PhotonServer.Instance.QuitGame();
        }

        public void ClickPlayHistory()
        {
            ScreenManager.getInst().ShowHistoryPopup();
        }

        public void ClickQuestBtn()
        {
            ScreenManager.getInst().ShowCommandPopup("COMMING_SOON", COMMAND_SERVER.COMMING_SOON);
        }

        public void StartGameOff()
        {
            if (AppUtils.CheckFunction(FUNCTION_NAME.OFFLINE))
            {
                if (!Config.isBuildBundle)
                {
                    ScreenManager.getInst().ShowLoadingScreen();

                    ScreenManager.getInst().ShowScreen(SCREEN_CODE.OFFLINE, LOBBY_TYPE.NONE);
                }
                else
                {
                    // Both flags are cleared and both loads start together. Each completion calls
                    // OnLoadSucess, which opens the offline screen only once both have reported,
                    // in either order.
                    isLoadEffectAndFishSuccess = false;
                    isLoadOfflineSuccess = false;

                    loadEffectAndFish.StartLoad(LoadEffectAndFishSuccess);
                    loadOffline.StartLoad(LoadOfflineSuccess);
                }
            }
        }

        public void LoadEffectAndFishSuccess()
        {
            isLoadEffectAndFishSuccess = true;
            OnLoadSucess();
        }

        public void LoadOfflineSuccess()
        {
            isLoadOfflineSuccess = true;
            OnLoadSucess();
        }

        public void OnLoadSucess()
        {
            // If the offline load finishes first, its call sees isLoadEffectAndFishSuccess as
            // false and does nothing. The effect-and-fish callback then finds both flags true and
            // opens the screen.
            if (isLoadOfflineSuccess && isLoadEffectAndFishSuccess)
            {
                ScreenManager.getInst().ShowLoadingScreen();
                ScreenManager.getInst().ShowScreen(SCREEN_CODE.OFFLINE, LOBBY_TYPE.NONE);
            }
        }

        #region Transition
        public override void OnBack()
        {
            base.OnBack();

            // An open command popup takes priority: back acts as its accept button and nothing
            // else happens.
            if (ScreenManager.getInst().commandPopup != null && ScreenManager.getInst().commandPopup.isShowPopup)
            {
                ScreenManager.getInst().commandPopup.ClickAccept();
                return;
            }

            if (ScreenManager.getInst().invitePopup != null)
            {
                ScreenManager.getInst().HideInvitePopup();
            }

            // Open popups close first. Only when none are open does back act on the lobby: from
            // the middle lobby it asks to exit, and from a room list it returns to the middle
            // lobby.
            if (ScreenManager.getInst().isShowPopup)
                ScreenManager.getInst().HideAllPopup();
            else if (lobbyType == LOBBY_TYPE.NONE)
            {
                // QUAY LẠI LOGIN SCENE
                ScreenManager.getInst().ShowConfirmPopup("CONTENT_EXIT_GAME", () =>
                {
                    HandleClickYesPopup();
                }, null, "BUTTON_ACCEPT");
            }
            else
            {
                // Returning from a room list clears both lobby types, hides both popups, restores
                // the menu music and disconnects from the server.
                lobbyType = LOBBY_TYPE.NONE;
                connectLobbyType = LOBBY_TYPE.NONE;
                selectChallengePopup.Hide();
                sellectNomalRoomPopup.Hide();

                listRoomPlay.SetActive(false);
                AudioManager.getInst().PlayMenuGameAudio();

                ShowMidObject();

                ModeController.instance.DisconnectServerLogic();
            }
        }

        public override void HandleClickYesPopup()
        {
            // Clears the Constant singleton and resets the cursor to the system default before
            // leaving the menu.
            Constant.instance = null;
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

            Dictionary<byte, object> data = new Dictionary<byte, object>();
            // The quit request and disconnect happen only with a live connection; the login scene
            // loads either way.
            if (PhotonServer.Instance != null && PhotonServer.Instance.isConnect)
            {
                SendRequest.getInst().MST_Clinet_Quit_Game(data);
                PhotonServer.Instance.Disconnect();
            }

            SceneControl._instance.LoadScene(SCENE_TYPE.LOGIN_SCENE);
        }
        #endregion

        public void CallBackGetApiUrlServerWebGl(string content)
        {
            ScreenManager.getInst().HiddenLoadingScreen();

            // The content must be JSON matching IpServerResponse; its Ip becomes the connection
            // string before Connect runs.
            IpServerResponse URLResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<IpServerResponse>(content);

            PhotonServer.Instance.CONNECTION_STRING = URLResponse.Ip;

            PhotonServer.Instance.Connect();
        }

        public void ClickButtonBot()
        {
            PhotonServer.Instance.CONNECTION_STRING = FishHunterApiConfig.Instance.apiUrlConfig.IP_SERVER_TEST;
            PhotonServer.Instance.Connect();

            // Registers RequestBot as the connect callback, so the create-bot request follows the
            // connection to the test server.
            PhotonServer.Instance.setCallbackConnect(() =>
            {
                RequestBot();
            });
        }

        private void RequestBot()
        {
            PhotonServer.Instance.Connect();

            Dictionary<byte, object> data = new Dictionary<byte, object>();
            SendRequest.getInst().MST_Client_Create_Bot(data);
        }

        public void ClickShopButton()
        {
            ScreenManager.getInst().ShowShopPopup(STATE_SHOP.UNLOCK);
        }
    }
}
