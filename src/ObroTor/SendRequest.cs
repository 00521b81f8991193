/*
 * Holds static senders, one for each client request. Each sender hands its dictionary to
 * MyNetworkManager.Inst.SendMessage with a fixed REQUEST_CODE, and some also write a debug log. No
 * sender checks or adds keys, so the caller builds the whole payload and must leave room for
 * whatever the network layer adds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObroTor
{
    public class SendRequest
    {
        /// <summary>
        /// Logs the request name and then hands the caller's dictionary on unchanged.
        /// </summary>
        public static void MST_Client_Login(Dictionary<byte, object> msg)
        {
            AppUtils.DebugLog("MST_CLIENT_LOGIN");
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_LOGIN, msg);
        }
        
        public static void MST_Client_JoinRoom(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_Client_JoinRoom");
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_JOIN_ROOM, msgData);
        }
        
        /// <summary>
        /// Sends without logging, so each shot adds no debug output.
        /// </summary>
        public static void MST_Client_Shot(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_SHOOTING_INFO, msg);
        }

        /// <summary>
        /// Sends with no debug log, like the other shooting requests.
        /// </summary>
        public static void MST_Client_Fish_Headshot(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_FISH_HEAD_SHOOT, msg);
        }

        /// <summary>
        /// Takes no arguments and sends a new empty dictionary as the payload, so the network layer
        /// always gets a writable dictionary.
        /// </summary>
        public static void MST_Client_Leave_Room()
        {
            AppUtils.DebugLog("MST_CLIENT_LEAVE");
            var msg = new Dictionary<byte, object>();
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_LEAVE_ROOM, msg);
        }
        
        public static void MST_Client_Change_Type_Gun(Dictionary<byte, object> msg)
        {
            AppUtils.DebugLog("MST_CHANGE_TYPE_GUN");
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_CHANGE_TYPE_GUN, msg);
        }
        
        /// <summary>
        /// Sends without logging, so each ping adds no debug output.
        /// </summary>
        public static void MST_Client_Ping(Dictionary<byte, object> msgData)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_PING, msgData);
        }

        /// <summary>
        /// Logs the request name and sends the reconnect payload as built by the caller.
        /// </summary>
        public static void MST_Client_Reconnect(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_CLIENT_RECONNECT");
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_RECONNECT, msgData);
        }
        
        /// <summary>
        /// Sends under the MST_CLIENT_UPDATE_INFO code, which is named differently from this
        /// method.
        /// </summary>
        public static void MST_Client_Update_Info_Reconnect(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_CLIENT_UPDATE_INFO_RECONNECT");
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_UPDATE_INFO, msgData);
        }

        public static void MST_Clinet_Quit_Game(Dictionary<byte, object> msgData)
        {
            AppUtils.DebugLog("MST_CLIENT_QUIT_GAME");
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_QUIT_GAME, msgData);
        }

        /// <summary>
        /// Sends the jackpot shot with no debug log.
        /// </summary>
        public static void MST_Client_Shooting_Jackpot(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_SHOOTING_JACKPOT, msg);
        }

        public static void MST_Client_Join_Normal_Game(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_JOIN_NORMAL_GAME, msg);
        }

        /// <summary>
        /// Sends under the MST_CLIENT_VIEWER_JOINBOARD_REQUEST code, which is named differently
        /// from this method.
        /// </summary>
        public static void MST_Client_Viewer_Join_Board(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_VIEWER_JOINBOARD_REQUEST, msg);
        }

        /// <summary>
        /// Logs only after the message has been handed to the network manager.
        /// </summary>
        public static void MST_Client_Fast_Join_Board(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_FAST_JOIN_ROOM, msg);
            AppUtils.DebugLog("MST_CLIENT_FAST_JOIN_ROOM");
        }

        public static void MST_Client_Chat_In_Room(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_CHAT_IN_ROOM, msg);
        }
        
        /// <summary>
        /// Sends the electric-fish shot with no debug log.
        /// </summary>
        public static void MST_Client_Shooting_Electric_Fish(Dictionary<byte, object> msg) {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_SHOOTING_ELECTRIC_FISH, msg);
        }

        /// <summary>
        /// Asks to use a target item and logs after the send.
        /// </summary>
        public static void MST_Client_Request_Use_Target_Item(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_REQUEST_USE_TARGET_ITEM, msg);
            AppUtils.DebugLog("MST_CLIENT_REQUEST_USE_TARGET_ITEM");
        }

        public static void MST_Client_Request_Shooting_Double_Fish(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_SHOOTING_DOUBLE_FISH, msg);
        }

        /// <summary>
        /// Sends under the MST_CLIENT_REQUEST_DOUBLE_MONEY_POPUP code and logs after the send.
        /// </summary>
        public static void MST_Client_Request_Double_Money_Popup(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_REQUEST_DOUBLE_MONEY_POPUP, msg);
            AppUtils.DebugLog("MST_CLIENT_REQUEST_DOUBLE_MONEY_POPUP");
        }

        /// <summary>
        /// Logs after the send, with the payload built entirely by the caller.
        /// </summary>
        public static void MST_Client_Request_Double_Money(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_REQUEST_DOUBLE_MONEY, msg);
            AppUtils.DebugLog("MST_CLIENT_REQUEST_DOUBLE_MONEY");
        }

        /// <summary>
        /// Logs after the send; the method name matches the request code.
        /// </summary>
        public static void MST_Client_Exchange_Gem_To_Normelor(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_EXCHANGE_GEM_TO_NORMELOR, msg);
            AppUtils.DebugLog("MST_CLIENT_EXCHANGE_GEM_TO_NORMELOR");
        }

        /// <summary>
        /// Sends the exchange in the reverse direction of the method above, again logging after the
        /// send.
        /// </summary>
        public static void MST_Client_Exchange_Normelor_To_Gem(Dictionary<byte, object> msg)
        {
            MyNetworkManager.Inst.SendMessage(REQUEST_CODE.MST_CLIENT_EXCHANGE_NORMELOR_TO_GEM, msg);
            AppUtils.DebugLog("MST_CLIENT_EXCHANGE_NORMELOR_TO_GEM");
        }
    }
}
