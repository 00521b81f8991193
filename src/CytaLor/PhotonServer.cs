/*
 * Keeps one persistent Photon peer connection for the game, pumps it every frame, and turns its
 * status changes into loading screens, popups and reconnect attempts. Outgoing game requests go
 * through sendMsg as operation 100, with the request code under parameter key 200. Responses with
 * operation code 100 come back through OnOperationResponse and are handed to ReceiveResponse.
 * Connection state lives in isConnect, which OnStatusChanged sets and its error branches read. A
 * reconnect runs through HandleReconnect, then ReconnectProcess asks GetAipUrlServer for the
 * server and registers a one-shot connected callback that sends the reconnect request once the
 * status becomes Connect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;
using ExitGames.Client.Photon;

namespace CytaLor
{
    public class PhotonServer : Singleton<PhotonServer>, IPhotonPeerListener
    {
        private const string APP_NAME = "BanCaServer";

        /// <summary>
        /// Signature for the one-shot action run when the peer first reports Connect.
        /// </summary>
        public delegate void CALLBACK_CONNECTED();
        /// <summary>
        /// Holds at most one pending callback: OnStatusChanged clears it after invoking it, and
        /// setCallbackConnect will not replace one that is still waiting.
        /// </summary>
        public CALLBACK_CONNECTED callbackConnected;

        /// <summary>
        /// This class keeps its own instance field and Instance property, which hide any members of
        /// the same name in the Singleton base; Awake is what fills them.
        /// </summary>
        private static PhotonServer _instance;

        public static PhotonServer Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Created lazily on the first Connect and then reused, so the protocol chosen on that
        /// first call stays fixed for later connects.
        /// </summary>
        private PhotonPeer PhotonPeer { get; set; }


        /// <summary>
        /// Host and port string passed to PhotonPeer.Connect; Connect picks the protocol from its
        /// contents.
        /// </summary>
        public string CONNECTION_STRING = "203.0.113.10:5055";


        /// <summary>
        /// True between a Connect status and the next Disconnect status.
        /// </summary>
        public bool isConnect;

        void Start()
        {

        }

        /// <summary>
        /// The first instance claims the field and survives scene loads; any later copy destroys
        /// its own GameObject, so one object owns the peer.
        /// </summary>
        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void Connect()
        {
            // The loading screen is given QuitGame as its callback.
            ScreenManager.getInst().ShowLoadingScreen(QuitGame);
            ConnectionProtocol protocol = ConnectionProtocol.Udp;
            if (CONNECTION_STRING.Contains("ws://"))
            {
                protocol = ConnectionProtocol.WebSocket;
            }

            if (this.PhotonPeer == null)
            {
                AppUtils.DebugLog("PhotonPeer = new PhotonPeer " + protocol.ToString());
                this.PhotonPeer = new PhotonPeer(this, protocol);
            }
            AppUtils.DebugLog(CONNECTION_STRING + "    " + APP_NAME);
            // Connect only starts the handshake; the outcome arrives later through
            // OnStatusChanged, which is driven by Service in Update.
            this.PhotonPeer.Connect(CONNECTION_STRING, APP_NAME);

        }

        public void Disconnect()
        {
            // Does nothing if Connect has never created a peer.
            if (this.PhotonPeer != null)
            {
                this.PhotonPeer.Disconnect();
            }
        }
        /// <summary>
        /// Receive response messages from the server
        /// and pass lobby responses on to ReceiveResponse
        /// </summary>
        /// <param name="operationResponse"></param>
        public void OnOperationResponse(OperationResponse operationResponse)
        {
            byte operationCode = operationResponse.OperationCode;
            switch (operationCode)
            {
                // Only operation code 100 is routed, which is the code sendMsg uses for every
                // request; responses with other codes are ignored.
                case 100:
                    ReceiveResponse._instance.handleOperation(operationResponse);
                    break;
            }
        }

        public void OnEvent(EventData eventData)
        {
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            AppUtils.DebugLog("Status Code: " + statusCode.ToString());
            // This first switch answers error statuses with popups; the second switch below still
            // runs for the same status and tracks connect and disconnect.
            switch (statusCode)
            {
                case StatusCode.ExceptionOnReceive:
                    ScreenManager.getInst().ShowOnlinePopup(10, "EXCEPTION_ON_RECEIVE", "BUTTON_YES", ONLINE_POPUP_STATE.NO_CHOOSE, QuitGame, QuitGame, COMMAND_SERVER.OTHER_PLAYER_LOGIN);
                    break;
                case StatusCode.TimeoutDisconnect:
                    // Boot builds do not wait for the player and reconnect at once while the popup
                    // is still shown.
                    ScreenManager.getInst().ShowConfirmPopup("CONTENT_NOT_DOWNLOAD", HandleReconnect, BackToMenu, "BUTTON_ACCEPT_DISCONNECT");
                    if (Config.isBuildBoot)
                        HandleReconnect();
                    break;
                case StatusCode.DisconnectByServerUserLimit:
                    ScreenManager.getInst().ShowCommandPopup("USER_LIMIT", COMMAND_SERVER.NONE);
                    break;
                case StatusCode.DisconnectByServerLogic:
                    ScreenManager.getInst().HiddenLoadingScreen();
                    if (ScreenManager.getInst().GetCurrentScreen() != null)
                    {
                        ScreenManager.getInst().ShowCommandPopup("CONTENT_DISCONNECT", COMMAND_SERVER.BLOCK_USER);
                    }
                    break;
                case StatusCode.SendError:
                    // && binds tighter than ||, so this runs when connected, or when not connected
                    // and not on the in-game screen; it is skipped only while disconnected in
                    // game.
                    if (ScreenManager.getInst().GetCurrentScreenCode() != SCREEN_CODE.IN_GAME_SCREEN && !isConnect || isConnect)
                    {
                        ScreenManager.getInst().HiddenLoadingScreen();
                        ScreenManager.getInst().ShowConfirmPopup("CONTENT_DISCONNECT", HandleReconnect, QuitGame, "BUTTON_ACCEPT");                      
                        if (Config.isBuildBoot)
                        {
                            HandleReconnect();
                        }
                    }
                    break;
            }
            switch (statusCode)
            {
                case StatusCode.Connect:
                    // The callback fires only on a transition from disconnected to connected, and
                    // it is nulled so a later Connect does not run it again.
                    if (!isConnect)
                    {
                        if (callbackConnected != null)
                        {
                            callbackConnected();
                            callbackConnected = null;
                        }
                    }
                    isConnect = true;
                    AppUtils.DebugLog("complete success connect");
                    break;
                case StatusCode.Disconnect:
                    {
                        isConnect = false;
                        // Run as a coroutine so the popup appears one second later instead of
                        // inside the status callback.
                        StartCoroutine(ShowPopupDisconnect());
                    }
                    break;
            }


        }

        /// <summary>
        /// After the delay the loading screen is hidden. The reconnect popup appears only if a
        /// screen is shown and it is the waiting room, or the in-game screen with a game started,
        /// so a disconnect elsewhere shows no popup.
        /// </summary>
        IEnumerator ShowPopupDisconnect()
        {
            yield return new WaitForSeconds(1f);
            ScreenManager.getInst().HiddenLoadingScreen();
            if (ScreenManager.getInst().GetCurrentScreen() != null)
            {
                if (ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN && GameLogic.instance.startGame
                    || ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.WAITING_ROOM_SCREEN)
                {
                    ScreenManager.getInst().ShowConfirmPopup("CONTENT_DISCONNECT", HandleReconnect, QuitGame, "BUTTON_ACCEPT_DISCONNECT");
                    if (Config.isBuildBoot)
                    {
                        HandleReconnect();
                    }
                }
            }
        }

        public void DebugReturn(DebugLevel level, string message)
        {

        }

        /// <summary>
        /// Clears room and player state and returns to the menu without disconnecting, unlike
        /// QuitGame.
        /// </summary>
        public void BackToMenu()
        {
            if (GameLogic.instance != null)
            {
                GameLogic.instance.inGameControl.ClearInfo();
                GameLogic.instance.roomProperty = null;
            }
            MainPlayerInfo._instance.actor = null;
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN);
        }

        void Update()
        {
            if (this.PhotonPeer != null)
            {
                // Service sends queued operations and dispatches received responses and status
                // changes; without this per-frame call none of this class's callbacks would run.
                this.PhotonPeer.Service();
            }
        }

        /// <summary>
        /// Connect must have created the peer first. The request code is written into the caller's
        /// dictionary under key 200, overwriting any value there; ReceiveResponse reads its
        /// response code from that same key.
        /// </summary>
        public void sendMsg(REQUEST_CODE requestCode, Dictionary<byte, object> msgData, bool sendReliable = false)
        {
            msgData[200] = (int)requestCode;
            this.PhotonPeer.OpCustom(100, msgData, sendReliable);
        }

        public void setCallbackConnect(CALLBACK_CONNECTED callback)
        {
            // The first registration wins; a later one is dropped while another is still pending.
            if (callbackConnected == null)
            {
                callbackConnected = callback;
            }
        }

        public void HandleReconnect()
        {
            // If the loading screen's callback fires, ConnectFail resets lobby state and returns
            // to the menu.
            ScreenManager.getInst().ShowLoadingScreen(ConnectFail);
            StartCoroutine(ReconnectProcess());
        }

        IEnumerator ReconnectProcess()
        {
            // Half-second pause before asking for the server address.
            yield return new WaitForSeconds(0.5f);
            GetAipUrlServer._instance.GetUrlServer();
            // SendRequestReconnect runs on the next disconnected-to-connected transition and
            // resumes the session with the stored username, session key and player JSON.
            setCallbackConnect(delegate() {
                SendRequestReconnect();
            });
        }
        void SendRequestReconnect()
        {
            Dictionary<byte, object> parameters = new Dictionary<byte, object>();
            parameters[(byte)ResponseParameterCodes.USERNAME] = MainPlayerInfo._instance.username;
            parameters[(byte)ResponseParameterCodes.SESSION_KEY] = BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie.Value;
            parameters[(byte)ResponseParameterCodes.PLATFORM] = (int)AppUtils.GetCodePlatform();
            parameters[(byte)ResponseParameterCodes.MERCHANT] = Config.Merchant;
            parameters[(byte)ResponseParameterCodes.JSON] = MainPlayerInfo._instance.jsonStr;
            if (Config.isBuildBoot)
            {
                // The boot flag is only added when true; otherwise the key is left out.
                parameters[(byte)ResponseParameterCodes.IS_BOOT] = Config.isBuildBoot;
            }
            SendRequest.getInst().MST_Client_Reconnect(parameters);
        }

        public void SendPing()
        {
            Dictionary<byte, object> parameters = new Dictionary<byte, object>();
            // Client time is sent as a string, and HandlePing reads it back from the response's
            // CLIENT_TIME parameter.
            parameters[(byte)ResponseParameterCodes.CLIENT_TIME_PING] = Time.realtimeSinceStartup.ToString();
            SendRequest.getInst().MST_Client_Ping(parameters);
        }

        /// <summary>
        /// Reached from ReceiveResponse for the ping response code. Both parameters are cast
        /// straight to string, so a missing key throws. The times go to SyncTimeControl only while
        /// the in-game screen is shown; pings on other screens are dropped.
        /// </summary>
        public void HandlePing(OperationResponse opearationResponse)
        {
            string receivePingTime = (string)opearationResponse.Parameters[(byte)ResponseParameterCodes.SERVER_TIME];
            string clientTime = (string)opearationResponse.Parameters[(byte)ResponseParameterCodes.CLIENT_TIME];
            string receiveTime = Time.realtimeSinceStartup.ToString();
            if (ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN)
            {
                SyncTimeControl.instance.SetReceivePingTime(clientTime, receiveTime, receivePingTime);
            }
        }

        public void ChangServer(SERVER_CONNECT isServerTest)
        {
            GetAipUrlServer._instance.SetServer(isServerTest);
        }
        /// <summary>
        /// Like BackToMenu, but it also closes the connection and hides every popup before showing
        /// the menu.
        /// </summary>
        public void QuitGame()
        {
            if (GameLogic.instance != null)
            {
                GameLogic.instance.inGameControl.ClearInfo();
                GameLogic.instance.roomProperty = null;
            }
            MainPlayerInfo._instance.actor = null;
            PhotonServer.Instance.Disconnect();
            ScreenManager.getInst().HideAllPopup();
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN);
        }
        /// <summary>
        /// Loading-screen fallback for a failed reconnect: both lobby selections go back to NONE
        /// and the mark is hidden before the menu screen is shown.
        /// </summary>
        void ConnectFail()
        {
		ScreenManager.getInst().menuPanel.lobbyType = LOBBY_TYPE.NONE;
		ScreenManager.getInst().menuPanel.connectLobbyType = LOBBY_TYPE.NONE;
            ScreenManager.getInst().HideMark();
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN);
        }
    }
}
