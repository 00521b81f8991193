/*
 * Connects to one of two Poker hub addresses, chosen by table type, and routes the server's
 * messages to a PokerManager. Init(EPokerType) records the type before running the plain Init,
 * which reads _type to choose PokerHubUrl or PokerHub10KUrl. ClientListener stores the manager,
 * and each server message calls one of its methods. Bet, RegisterAuto and FlipCards send requests
 * whose return values are ignored, so their effects arrive later as server messages.
 * ClientListener must be called before messages arrive, because the handlers call through
 * _manager.
 */
using System.Collections.Generic;
using Assets.Scripts.Manager.Poker;
using Assets.Scripts.Model.Poker;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using UnityEngine;

namespace Assets.Scripts.Server
{
    /// <summary>
    /// The cash Poker hub. Normelor tables of 100, 1000 and 10000 play on PokerHubUrl, the others on
    /// PokerHub10KUrl; Init(EPokerType) picks the address before connecting.
    /// </summary>
    public class PokerHub : CardGameHub
    {
        private PokerManager _manager;
        /// <summary>
        /// Starts as PokerNormal. A plain Init() with no earlier Init(EPokerType) therefore
        /// connects to PokerHubUrl.
        /// </summary>
        private EPokerType _type = EPokerType.PokerNormal;

        public PokerHub() : base("pokerHub")
        {
        }

        /// <summary>
        /// Example: the hub is live on PokerNormal and Init(another type) is called. Reset runs,
        /// _type is switched, and Init picks PokerHub10KUrl. Calling with the same type while live
        /// skips Reset, and Init returns early.
        /// </summary>
        public void Init(EPokerType type)
        {
            // Reset is called only when both conditions hold, so a hub that is not yet initialised
            // or is already on this type is left alone.
            if (IsInit && type != _type) Reset();
            // Must be assigned before Init() below, because Init reads it to build the URL.
            _type = type;
            Init();
        }

        public override void Init()
        {
            if (IsInit) return;
            GameManager.Instance.ShowLoading();
            // Every type other than PokerNormal goes to PokerHub10KUrl.
            var url = _type == EPokerType.PokerNormal ? GameManager.Instance.DomainInfo.PokerHubUrl : GameManager.Instance.DomainInfo.PokerHub10KUrl;
            InitClient(Name, url, GameManager.Instance.Connector.AuthenCookie, this);
        }

        /// <summary>
        /// The handlers look up _manager at delivery time, so the manager passed last receives all
        /// messages.
        /// </summary>
        public void ClientListener(PokerManager manager)
        {
            _manager = manager;
            On<GameSession, TimerPoker>("joinGame", (session, timer) => _manager.JoinGame(session, timer));
            On<PlayerModel>("playerJoin", player => _manager.PlayerJoin(player));
            On<long, string>("playerLeave", (accountId, reason) => _manager.PlayerLeave(accountId, reason));
            On<long, int>("updateConnectionStatus", (accountId, status) => _manager.UpdateConnectionStatus(accountId, status));
            // The server sends time first and then session. The manager method takes them in the
            // opposite order, and the lambda swaps them.
            On<int, GameSession>("ChangePhrase", (time, session) => _manager.NotifyChangePhrase(session, time));
            On<int, PokerState>("StartActions", (time, state) => _manager.NotifyStartActions(time, state));
            // The pot arrives as an int, while "refund" below carries the pot as a long.
            On<long, PokerRoundDetail, int, PlayerModel>("FinishActions", (accountId, detail, pot, player) => _manager.NotifyFinishActions(accountId, detail, pot, player));
            On<long, long, long, long>("refund", (accountId, amount, chips, pot) => _manager.Refund(accountId, amount, chips, pot));
            On<AccountModel, int, int>("updateAccount", (account, currentChip, chipBuy) => _manager.UpdateAccount(account, currentChip, chipBuy));
            On<PokerAuto>("PlayerCheckAuto", auto => _manager.PlayerCheckAuto(auto));
            On<long, List<Card>>("playerFlipCards", (accountId, cards) => _manager.PlayerFlipCards(accountId, cards));
            On<string, int>("message", (message, timeout) => _manager.Message(message, timeout));
            On<int, string, string>("recieveMessage", (accountId, accountName, message) => _manager.RecieveMessage(accountId, accountName, message));
            On<string, int, int>("error", (message, remain, timeout) => _manager.Error(message, remain, timeout));
            On<string>("stopHub", message => _manager.StopHub(message));
            On<string>("forceLogout", message => _manager.ForceLogout(message));
        }

        public void Bet(long amount, PokerActions action)
        {
            Call("Bet", (hub, originalMessage, result) => { }, OnError, amount, action);
        }

        public void RegisterAuto(PokerAuto action)
        {
            Call("RegisterAuto", (hub, originalMessage, result) => { }, OnError, action);
        }

        /// <summary>
        /// Sends no arguments. The flipped cards come back through the "playerFlipCards" message.
        /// </summary>
        public void FlipCards()
        {
            Call("FlipCards", (hub, originalMessage, result) => { }, OnError);
        }

        /// <summary>
        /// Logs the failing hub method name followed by the server's error text. Callers are not
        /// notified.
        /// </summary>
        private void OnError(Hub hub, ClientMessage originalMessage, FailureMessage error)
        {
            Debug.LogError(originalMessage.Method + error.ErrorMessage);
        }
    }
}
