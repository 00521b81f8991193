/*
 * Central point through which client code sends operation requests to the server. One instance
 * survives scene loads. Each public method passes its byte-keyed dictionary unchanged to
 * PhotonServer.Instance.sendMsg under a fixed REQUEST_CODE, and some also log a name through
 * AppUtils.DebugLog. None of the methods reads or checks the keys, and all return void, so any
 * reply has to be handled by other code.
 */
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

namespace CytaLor
{
    public class SendRequest : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance that runs Awake.
        /// </summary>
        private static SendRequest _instance = null;

        /// <summary>
        /// Returns null until an instance has run Awake, so calls made earlier, for example from
        /// another component's Awake that runs first, get null.
        /// </summary>
        public static SendRequest getInst()
        {
            return _instance;
        }

        void Awake()
        {
            // The first instance is kept. Any later copy, such as one in a scene loaded again,
            // destroys its whole GameObject along with any other components on it.
            if (_instance == null)
            {
                _instance = this;
                // Unity applies this only to root GameObjects.
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        #region Send_Response
        public void MST_Client_Login(Dictionary<byte, object> msg)
        {
            AppUtils.DebugLog("MST_CLIENT_LOGIN");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_LOGIN, msg);
        }

        /// <summary>
        /// ConfirmMessageController.GoChallenge calls this with keys 1 to 3 set.
        /// </summary>
        public void MST_Client_JoinRoom(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_Client_JoinRoom");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_JOIN_ROOM, msgData);
        }

        /// <summary>
        /// This method and MST_Client_Leave_Room send the same code and differ only in the log
        /// text.
        /// </summary>
        public void MST_Client_LeaveRoom(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_Client_LeaveRoom");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_LEAVE_ROOM, msgData);
        }

        public void MST_Client_Register(Dictionary<byte, object> msg)
        {
            AppUtils.DebugLog("MST_CLIENT_REGIStER");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_REGISTER, msg);
        }

        /// <summary>
        /// Sends without logging, as the ping, headshot, AI and jackpot senders also do.
        /// </summary>
        public void MST_Client_Shot(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_SHOOTING_INFO, msg);
        }

        /// <summary>
        /// Sends under MST_CLIENT_SHOOTING_INFO, the same code MST_Client_Shot uses, so the server
        /// receives the same operation; only the log line differs.
        /// </summary>
        public void MST_Client_Update_Time(Dictionary<byte, object> msg)
        {
            AppUtils.DebugLog("MST_CLIENT_UPDATE_TIME");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_SHOOTING_INFO, msg);
        }

        public void MST_Client_Fish_Headshot(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_FISH_HEAD_SHOOT, msg);
        }

        public void MST_Client_Leave_Room(Dictionary<byte, object> msg)
        {
            AppUtils.DebugLog("MST_CLIENT_LEAVE");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_LEAVE_ROOM, msg);
        }

        public void MST_Client_Change_Type_Gun(Dictionary<byte, object> msg)
        {
            AppUtils.DebugLog("MST_CHANGE_TYPE_GUN");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_CHANGE_TYPE_GUN, msg);
        }

        public void MST_Client_Ping(Dictionary<byte, object> msgData)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_PING, msgData);
        }

        public void MST_Client_Reconnect(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_CLIENT_RECONNECT");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_RECONNECT, msgData);

        }

        public void MST_Client_Receive_Gift(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_CLIENT_RECEIVE_GIFT");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_RECEIVE_GIFT, msgData);
        }

        /// <summary>
        /// Goes out under the MST_CLIENT_UPDATE_INFO code.
        /// </summary>
        public void MST_Client_Update_Info_Reconnect(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_CLIENT_UPDATE_INFO_RECONNECT");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_UPDATE_INFO, msgData);
        }

        public void MST_Clinet_Quit_Game(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_CLIENT_QUIT_GAME");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_QUIT_GAME, msgData);
        }

        public void MST_Client_AI_Shotting(Dictionary<byte, object> msgData)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_AI_SHOOTING, msgData);
        }

        public void MST_Client_AI_Fish_Headshoot(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_AI_FISH_HEADSHOOT, msg);
        }

        public void MST_CLIENT_DEATH_FISH_STORE(Dictionary<byte, object> msg)
        {
            AppUtils.DebugLog("MST_CLIENT_DEATH_FISH_STORE");
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_DEATH_FISH_STORE, msg);
        }

        public void MST_Client_Shooting_Jackpot(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_SHOOTING_JACKPOT, msg);
        }
        public void MST_Client_AI_Shooting_Jackpot(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_AI_SHOOTING_JACKPOT, msg);
        }

        public void MST_Client_Join_Normal_Game(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_JOIN_NORMAL_GAME, msg);
        }

        public void MST_Client_Exchange_Normelor_To_Gem(Dictionary<byte, object> msg)
        {
            // From here on the log line follows the send, so if sendMsg throws, nothing is logged.
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_EXCHANGE_NORMELOR_TO_GEM, msg);
            AppUtils.DebugLog("MST_CLIENT_EXCHANGE_NORMELOR_TO_GEM");
        }

        public void MST_Client_Exchange_Gem_To_Normelor(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_EXCHANGE_GEM_TO_NORMELOR, msg);
            AppUtils.DebugLog("MST_CLIENT_EXCHANGE_GEM_TO_NORMELOR");
        }

        public void MST_Client_Create_Bot(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_CREATE_BOT, msg);
            AppUtils.DebugLog("MST_CLIENT_CREATE_BOT");
        }

        public void MST_Client_Join_Bot(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_JOIN_BOT, msg);
            AppUtils.DebugLog("MST_CLIENT_JOIN_BOT");
        }

        public void MST_Client_Fast_Join_Board(Dictionary<byte, object> msg)
        {
            // Despite the Board in the method name, this sends the FAST_JOIN_ROOM code.
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_FAST_JOIN_ROOM, msg);
            AppUtils.DebugLog("MST_CLIENT_FAST_JOIN_ROOM");
        }

        public void MST_Client_Chat_In_Room(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_CHAT_IN_ROOM, msg);
            AppUtils.DebugLog("MST_CLIENT_CHAT_IN_ROOM");
        }

        public void MST_Client_Viewer_Join_Board(Dictionary<byte, object> msg)
        {
            // ConfirmMessageController.AcceptJoinBoard calls this with an empty dictionary.
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_VIEWER_JOINBOARD_REQUEST, msg);
            AppUtils.DebugLog("MST_CLIENT_VIEWER_JOINBOARD_REQUEST");
        }

        public void MST_Client_Update_Info_Minigame(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_UPDATE_INFO_FOR_MINIGAME, msg);
            AppUtils.DebugLog("MST_CLIENT_UPDATE_INFO_FOR_MINIGAME");
        }
        
        public void MST_Client_Open_Lucky_Box(Dictionary<byte, object> msg)
        {
            PhotonServer.Instance.sendMsg(REQUEST_CODE.MST_CLIENT_REQUEST_OPEN_LUCKY_BOX, msg);
            AppUtils.DebugLog("MST_CLIENT_REQUEST_OPEN_LUCKY_BOX");
        }
        #endregion

    }
}
