/*
 * Connects the client to a Photon server over UDP and carries its request and response traffic.
 * Connect creates the peer once and reuses it. Update must call Service on every frame so that
 * queued sends go out and the status and response callbacks fire. Every outgoing message uses
 * custom operation 100 with the request code stored under key 200, and only responses with
 * operation code 100 are passed on to ReceiveResponse. A disconnect clears the peer, so the next
 * Connect builds a new one. Error statuses hide the loading indicator and show a disconnect popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

namespace ObroTor
{
    public class ObroTorPhotonServer : MonoBehaviour, IPhotonPeerListener, IMyNetwork
    {
        private string CONNECTION_STRING = "203.0.113.10:5055";
        private string APP_NAME = "BaseLogic";
        private PhotonPeer PhotonPeer { get; set; }

        public Action callbackConnected;

        public bool isConnect = false;

        void Awake()
        {
        }

        /// <summary>
        /// Only takes effect on the next call to Connect, because the address is read when the
        /// connection opens.
        /// </summary>
        public void ChangeConnectString(string connectString)
        {
            CONNECTION_STRING = connectString;
        }

        public void DebugReturn(DebugLevel level, string message)
        {
            Debug.Log(message);
        }

        public void OnEvent(EventData eventData)
        {
        }

        /// <summary>
        /// Operation codes other than 100 are ignored.
        /// </summary>
        public void OnOperationResponse(OperationResponse operationResponse)
        {
            byte responseCode = operationResponse.OperationCode;
            switch (responseCode)
            {
                case 100:
                    Singleton<ReceiveResponse>.Instance.handleOperation(operationResponse);
                    break;
            }
        }

        public void Connect()
        {
            var connectionProtocol = ConnectionProtocol.Udp;
            // The peer is cleared on Disconnect status, so a reconnect after a drop creates a
            // fresh peer bound to this listener.
            if (PhotonPeer == null)
            {
                AppUtils.DebugLog("PhotonPeer = new PhotonPeer " + connectionProtocol.ToString());
                PhotonPeer = new PhotonPeer(this, connectionProtocol);
            }

            AppUtils.DebugLog(CONNECTION_STRING + "    " + APP_NAME);
            PhotonPeer.Connect(CONNECTION_STRING, APP_NAME);
        }

        public void Disconnect()
        {
            if (PhotonPeer != null)
            {
                PhotonPeer.Disconnect();
            }
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            AppUtils.DebugLog("Status Code: " + statusCode);
            switch (statusCode)
            {
                case StatusCode.Connect:
                    // The pending callback runs only on the first connect after it is set and is
                    // then cleared, so it fires once.
                    if (!isConnect && callbackConnected != null)
                    {
                        callbackConnected.Invoke();
                        callbackConnected = null;
                    }

                    isConnect = true;
                    AppUtils.DebugLog("complete success connect");
                    break;
                case StatusCode.Disconnect:
                    isConnect = false;
                    // Clearing the peer stops Update from servicing it and makes SendMsg show the
                    // disconnect popup rather than send.
                    PhotonPeer = null;
                    HandleReDisconnect();
                    AppUtils.DebugLog("Disconnect");
                    break;
                case StatusCode.SendError:
                    Singleton<UIManager>.Instance.PopupPanel.HideLoading();
                    Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("DISCONNECT"),
                        COMMAND_SERVER.DISCONNECT_FROM_CLIENT, POPUP_LEVEL_PRIORITY.LEVEL_3);
                    break;
                case StatusCode.TimeoutDisconnect:
                    Singleton<UIManager>.Instance.PopupPanel.HideLoading();
                    Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(
                        TextManager.GetText("TIMEOUT_DISCONNECT"), COMMAND_SERVER.DISCONNECT_FROM_CLIENT,
                        POPUP_LEVEL_PRIORITY.LEVEL_3);
                    break;
                case StatusCode.ExceptionOnReceive:
                    Singleton<UIManager>.Instance.PopupPanel.HideLoading();
                    Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("DISCONNECT"),
                        COMMAND_SERVER.DISCONNECT_FROM_CLIENT, POPUP_LEVEL_PRIORITY.LEVEL_3);
                    break;
                // These server disconnects show no popup here; the Disconnect status handles the
                // follow-up.
                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerUserLimit:
                    break;
                case StatusCode.DisconnectByServerLogic:
                    Singleton<UIManager>.Instance.PopupPanel.HideLoading();
                    Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("SERVER_DISCONNECT"), 
                        COMMAND_SERVER.DISCONNECT_FROM_CLIENT, POPUP_LEVEL_PRIORITY.LEVEL_3);
                    break;
            }
        }

        /// <summary>
        /// A callback that is already pending is kept, and later ones are dropped until it fires.
        /// </summary>
        public void SetConnectCallback(Action callback)
        {
            if (callbackConnected == null)
            {
                callbackConnected = callback;
            }
        }

        /// <summary>
        /// Writes the request code into the caller's dictionary under key 200, so that key must not
        /// carry payload. By default the send is unreliable.
        /// </summary>
        public void SendMsg(REQUEST_CODE requestCode, Dictionary<byte, object> msgData, bool sendReliable = false)
        {
            msgData[200] = (int) requestCode;
            if (PhotonPeer == null)
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("DISCONNECT"),
                    COMMAND_SERVER.DISCONNECT_FROM_CLIENT, POPUP_LEVEL_PRIORITY.LEVEL_3);
                return;
            }

            PhotonPeer.OpCustom(100, msgData, sendReliable);
        }

        public void HandleConnect()
        {
            Connect();
        }

        public void HandleDisconnect()
        {
            Disconnect();
        }

        public void HandleReDisconnect()
        {
            StartCoroutine(DisconnectProgress());
        }

        public void HandleCancle()
        {
            Singleton<ScreenManager>.Instance.ShowScreen(SCREEN_CODE.LOGIN);
        }
        
        /// <summary>
        /// Waits one second after a drop, then shows the disconnect popup only while the in-game
        /// screen is open and no command popup is already visible.
        /// </summary>
        private IEnumerator DisconnectProgress() 
        {
            yield return new WaitForSeconds(1f);
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                if (!Singleton<UIManager>.Instance.PopupPanel.CheckStatusShowCommandPopup())
                {
                    Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("DISCONNECT"),
                        COMMAND_SERVER.DISCONNECT_FROM_CLIENT, POPUP_LEVEL_PRIORITY.LEVEL_3);
                }
            }
        }

        /// <summary>
        /// Builds the reconnect payload: key 1 holds the user name, key 2 the auth cookie value,
        /// key 3 the platform id and key 4 the merchant config as an int.
        /// </summary>
        private void SendRequestReconnect()
        {
            Dictionary<byte, object> msgData = new Dictionary<byte, object>();
            msgData[1] = ObroTorMainPlayerInfo.Instance.UserName;
            msgData[2] = BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie.Value;
            msgData[3] = AppUtils.GetPlatformId();
            msgData[4] = (int) CONFIG.Merchant;
            SendRequest.MST_Client_Reconnect(msgData);
        }

        void Update()
        {
            if (PhotonPeer != null)
            {
                PhotonPeer.Service();
            }
        }

        public bool IsConnecting()
        {
            return isConnect;
        }
    }
}
