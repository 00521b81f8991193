/*
 * Wraps a SignalR hub for a card game: each public method sends a named server call, and the
 * connection callbacks drive the loading, reconnect and message UI through GameManager. When the
 * hub's init completes, it hides the loading screen, starts a 30-second PingPong timer and enters
 * the lobby; closing the connection stops that timer. Most fire-and-forget calls share
 * OnMethodError for failures, while BuyChips and LeaveGame hand results to caller callbacks.
 */
using System;
using System.Reflection;
using BestHTTP.SignalR;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using DraleTiaPlugin;
using DraleTiaPlugin.Hubs;
using UnityEngine;

namespace Assets.Scripts.Server
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class CardGameHub : BaseHub
    {
        public CardGameHub(string hubName) : base(hubName) { }

        public override void InitDone()
        {
            GameManager.Instance.HideLoading();
            // Starts at once and repeats every 30 seconds by method name, so the string must match
            // PingPong and the name in CancelInvoke.
            InvokeRepeating("PingPong", 0, 30);
            EnterLobby();
        }

        public override void OnClosed()
        {
            base.OnClosed();
            CancelInvoke("PingPong");
            GameManager.Instance.HideLoading();
        }

        public override void OnStateChanged(ConnectionStates oldState, ConnectionStates newState)
        {
            // Reconnect is disabled on every state change, before the state checks below.
            DisableReconnect();
            Debug.Log(string.Format(Name + " State Changed: {0} --> {1}", oldState, newState));

            // A close that does not come straight from Connected is treated as the game ending and
            // reported to GameManager.
            if (newState == ConnectionStates.Closed && oldState != ConnectionStates.Connected)
            {
                GameManager.Instance.HideLoading();
                GameManager.Instance.OnGameClosed();
            }

            if (newState == ConnectionStates.Connected)
            {
                GameManager.Instance.HideLoading();
                GameManager.Instance.HideReconnect();
            }
        }

        public override void OnReconnected()
        {
            GameManager.Instance.OnGameReconnected();
        }

        public override void OnReconnecting()
        {
            // The hub is reset and initialised again before GameManager hears about the reconnect
            // attempt.
            Reset();
            Init();
            GameManager.Instance.OnGameReconnecting();
        }

        public override void OnMessageServer(MessageObj messageObj, int timeOut = 3)
        {
            GameManager.Instance.HideLoading();
            // The server's code, parameters and content are mapped to display text, shown for
            // timeOut seconds (3 by default).
            GameManager.Instance.ShowMessage(Utils.MappingMessage(messageObj.Code, messageObj.Prms, messageObj.Content), timeOut);
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        public void PingPong()
        {
            Call("PingPong", (hub, originalMessage, result) => { }, OnMethodError);
        }

        public void PlayNow(int minBet, byte moneyType)
        {
            Call("PlayNow", (hub, originalMessage, result) => { }, OnMethodError, minBet, moneyType);
        }

        /// <summary>
        /// Calls the same server method as the two-argument overload, adding buyin and an auto
        /// flag.
        /// </summary>
        public void PlayNow(int minBet, byte moneyType, long buyin, bool isAuto = false)
        {
            Call("PlayNow", (hub, originalMessage, result) => { }, OnMethodError, minBet, moneyType, buyin, isAuto);
        }

        public void BuyChips(long chips, bool auto, Action callBack)
        {
            // The result is ignored; callBack only signals that BuyIn answered.
            Call("BuyIn", (hub, originalMessage, result) =>
            {
                callBack();
            }, chips, auto);
        }

        public void BuyChips(int minBet, byte moneyType, long buyin, bool isAuto, Action callBack)
        {
            Call("BuyIn", (hub, originalMessage, result) =>
            {
                callBack();
            }, minBet, moneyType, buyin, isAuto);
        }

        public void EnterLobby()
        {
            Call("EnterLobby", (hub, originalMessage, result) => { }, OnMethodError);
        }

        public void ExitLobby()
        {
            Call("ExitLobby", (hub, originalMessage, result) => { }, OnMethodError);
        }

        public void CreateRoom(int minBet, byte moneyType, byte gameRule, string password, bool solo = false)
        {
            Call("CreateRoom", (hub, originalMessage, result) => { }, OnMethodError, minBet, moneyType, gameRule, password, solo);
        }

        public void JoinRoom(string roomName, string password)
        {
            Call("JoinRoom", (hub, originalMessage, result) => { }, OnMethodError, roomName, password);
        }

        public void LeaveGame(Action<bool> callBack)
        {
            Call("LeaveGame", (hub, originalMessage, result) =>
            {
                // The server's return value must print as "True" or "False", or bool.Parse throws
                // before callBack runs.
                callBack(bool.Parse(result.ReturnValue.ToString()));
            }, OnMethodError);
        }

        public void UnregisterLeaveRoom()
        {
            Call("UnregisterLeaveRoom", (hub, originalMessage, result) => { }, OnMethodError);
        }

        public void SendMessage(string message)
        {
            Call("SendMessage", (hub, originalMessage, result) => { }, OnMethodError, message);
        }

        private void OnMethodError(Hub hub, ClientMessage originalMessage, FailureMessage error)
        {
            // Logs the failed method's name directly followed by the error text.
            Debug.LogError(originalMessage.Method + error.ErrorMessage);
        }
    }
}
