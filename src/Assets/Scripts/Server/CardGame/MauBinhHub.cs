/*
 * Connects to the Mau Binh hub and links it both ways with a MauBinhNewManager. Init connects
 * once, guarded by IsInit, behind the loading overlay. ClientListener stores the manager and maps
 * each named server message to one manager method. The generic type arguments decide how each
 * incoming argument is converted. CheckChi and KetThuc send the player's card list to the server
 * and ignore the return value. Results come back later as the "checkSortChi" and "ketThuc"
 * messages. ClientListener must run before server messages arrive, because every handler calls
 * through _manager.
 */
using System.Collections.Generic;
using Assets.Scripts.Manager.MauBinh;
using Assets.Scripts.Model.MauBinh;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using UnityEngine;

namespace Assets.Scripts.Server
{
    /// <summary>
    /// The Mau Binh hub: the player's arrangement is checked (CheckChi) and submitted (KetThuc); the server's
    /// messages go to MauBinhNewManager.
    /// </summary>
    public class MauBinhHub : CardGameHub
    {
        /// <summary>
        /// Target of every server-message handler. It is null until ClientListener sets it.
        /// </summary>
        private MauBinhNewManager _manager;

        public MauBinhHub() : base("mauBinhHub")
        {
        }

        public override void Init()
        {
            if (IsInit) return;
            GameManager.Instance.ShowLoading();
            InitClient(Name, GameManager.Instance.DomainInfo.MauBinhHubUrl, GameManager.Instance.Connector.AuthenCookie, this);
        }

        /// <summary>
        /// The lambdas read _manager when a message arrives, not when they are registered, so
        /// messages go to the manager passed in the latest call. Each type list must match the
        /// server's argument order. For example, "checkSortChi" delivers account id, hand names,
        /// results, a binh-lung int and cards, in that order.
        /// </summary>
        public void ClientListener(MauBinhNewManager manager)
        {
            _manager = manager;
            On<GameSession, TimerGame>("joinGame", (session, timer) => _manager.JoinGame(session, timer));
            On<PlayerModel>("playerJoin", player => _manager.PlayerJoin(player));
            On<long, string>("playerLeave", (accountId, reason) => _manager.PlayerLeave(accountId, reason));
            On<long, int>("updateConnectionStatus", (accountId, status) => _manager.UpdateConnectionStatus(accountId, status));
            On<GameSession>("startGame", session => _manager.StartGame(session));
            On<GameSession>("haBai", session => _manager.HaBai(session));
            On<long, int, List<MauBinhActionName>>("startActionTimer", (accountId, timer, actions) => _manager.StartActionTimer(accountId, timer, actions));
            On<GameSession>("showAllResult", session => _manager.ShowAllResult(session));
            On("stopActionTimer", () => _manager.StopActionTimer());
            // Five arguments are forwarded unchanged, in the same order the server sends them.
            On<long, List<string>, List<int>, int, List<Card>>("checkSortChi", (accountId, names, result, binhLung, cards) => _manager.CheckSortChi(accountId, names, result, binhLung, cards));
            On<long, GameSession>("ketThuc", (accountId, session) => _manager.KetThuc(accountId, session));
            On<long, GameSession>("updateGameSession", (accountId, session) => _manager.UpdateGameSession(accountId, session));
            On<AccountModel>("updateAccount", account => _manager.UpdateAccount(account));
            On<string, int>("message", (message, code) => _manager.Message(message, code));
            On<int, string, string>("recieveMessage", (accountId, accountName, message) => _manager.ReceiveMessage(accountId, accountName, message));
            On<string, int, int>("error", (message, par1, par2) => _manager.Error(message, par1, par2));
            On<string>("stopHub", message => _manager.StopHub(message));
            On<string>("forceLogout", message => _manager.ForceLogout(message));
        }

        /// <summary>
        /// The server's verdict does not come from this call's result. It arrives through the
        /// "checkSortChi" handler.
        /// </summary>
        public void CheckChi(List<int> cards)
        {
            Call("CheckChi", (hub, originalMessage, result) => { }, OnError, cards);
        }

        /// <summary>
        /// Submits the final arrangement. The outcome is delivered by the "ketThuc" message, not by
        /// this callback.
        /// </summary>
        public void KetThuc(List<int> cards)
        {
            Call("KetThuc", (hub, originalMessage, result) => { }, OnError, cards);
        }

        /// <summary>
        /// Shared failure handler for both calls. It logs the hub method name together with the
        /// server's error text.
        /// </summary>
        private void OnError(Hub hub, ClientMessage originalMessage, FailureMessage error)
        {
            Debug.LogError(originalMessage.Method + error.ErrorMessage);
        }
    }
}
