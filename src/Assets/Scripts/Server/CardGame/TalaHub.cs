/*
 * Connects to the Tala hub, chosen as the solo or normal address from GameManager.CurGame at the
 * first Init, and links it both ways with a TalaNewManager. ClientListener stores the manager and
 * maps each named server message to one manager method. The move methods send the player's
 * actions. DanhBai, HaBai, HaBaiInHand and KyGui turn the server's return value into a bool
 * through Taken and report it to a matching manager confirm method. The other moves ignore the
 * return value. ClientListener must run before any confirming move, because those callbacks call
 * _manager directly.
 */
using System.Collections.Generic;
using Assets.Scripts.Manager.Tala;
using Assets.Scripts.Model.Tala;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using UnityEngine;

namespace Assets.Scripts.Server
{
    /// <summary>
    /// The Tala hub (TalaHubUrl, or TalaSoloHubUrl for the two-player game): the table's moves and the
    /// server's messages to TalaNewManager. The confirming moves answer whether they were taken.
    /// </summary>
    public class TalaHub : CardGameHub
    {
        /// <summary>
        /// Shared by the message handlers and by the confirm callbacks of the move methods. It is
        /// null until ClientListener sets it.
        /// </summary>
        private TalaNewManager _manager;

        public TalaHub() : base("talaHub")
        {
        }

        public override void Init()
        {
            if (IsInit) return;
            GameManager.Instance.ShowLoading();
            var url = GameManager.Instance.CurGame == GameManager.EGame.TalaSolo ? GameManager.Instance.DomainInfo.TalaSoloHubUrl : GameManager.Instance.DomainInfo.TalaHubUrl;
            InitClient(Name, url, GameManager.Instance.Connector.AuthenCookie, this);
        }

        /// <summary>
        /// Lambdas read _manager when a message arrives, so the manager from the latest call
        /// receives everything. Each type list must match the server's argument order.
        /// </summary>
        public void ClientListener(TalaNewManager manager)
        {
            _manager = manager;
            On<TalaGameSession, TimerGame>("joinGame", (session, timer) => _manager.JoinGame(session, timer));
            On<TalaPlayerModel>("playerJoin", player => _manager.PlayerJoin(player));
            On<long, string>("playerLeave", (accountId, message) => _manager.PlayerLeave(accountId, message));
            On<long, int>("updateConnectionStatus", (accountId, status) => _manager.UpdateConnectionStatus(accountId, status));
            On<TalaGameSession>("startGame", session => _manager.StartGame(session));
            On<TalaGameSession, int, long>("danhBai", (session, card, accountId) => _manager.DanhBai(session, card, accountId));
            On<TalaGameSession, long>("bocBai", (session, accountId) => _manager.BocBai(session, accountId));
            // The arguments are the session, the card taken, the account that took it, and a
            // second account id, forwarded in that order.
            On<TalaGameSession, int, long, long>("anBai", (session, card, accountId, lastAccountId) => _manager.AnBai(session, card, accountId, lastAccountId));
            On<TalaGameSession, long>("haBai", (session, accountId) => _manager.HaBai(session, accountId));
            On<TalaGameSession, long>("kyGui", (session, accountId) => _manager.KyGui(session, accountId));
            On<long>("changeHaDau", accountId => _manager.ChangeHaDau(accountId));
            On<long>("taiLuot", accountId => _manager.TaiLuot(accountId));
            // Here the allowed actions arrive as a list of ints, not as an enum list.
            On<long, int, List<int>>("startActionTimer", (accountId, time, actions) => _manager.StartActionTimer(accountId, time, actions));
            On<TalaGameSession>("showResult", session => _manager.ShowResult(session));
            On<AccountModel, int>("updateAccount", (account, amount) => _manager.UpdateAccount(account, amount));
            // Delivers the reordered hand that answers SortHandCards.
            On<List<TalaCard>>("sortingCard", cards => _manager.SortingCard(cards));
            On<string, int>("message", (message, timeout) => _manager.Message(message, timeout));
            On<string>("playerMessage", message => _manager.PlayerMessage(message));
            On<int, string, string>("recieveMessage", (accountId, accountName, message) => _manager.ReceiveMessage(accountId, accountName, message));
            On<string, int, int>("error", (message, remain, timeout) => _manager.Error(message, remain, timeout));
        }

        /// <summary>
        /// The return value is ignored, and the sorted cards arrive through the "sortingCard"
        /// message.
        /// </summary>
        public void SortHandCards()
        {
            Call("SortHandCards", (hub, originalMessage, result) => { }, OnError);
        }

        /// <summary>
        /// Example: a boolean true result reaches DanhBaiConfirm(true). A null result reaches
        /// DanhBaiConfirm(false).
        /// </summary>
        public void DanhBai(int card)
        {
            Call("DanhBai", (hub, originalMessage, result) => _manager.DanhBaiConfirm(Taken(result)), OnError, card);
        }

        public void BocBai()
        {
            Call("BocBai", (hub, originalMessage, result) => { }, OnError);
        }

        public void AnBai()
        {
            Call("AnBai", (hub, originalMessage, result) => { }, OnError);
        }

        /// <summary>
        /// HaBai and HaBaiInHand both report to HaBaiConfirm. The manager cannot tell from the
        /// confirm which of the two calls produced it.
        /// </summary>
        public void HaBai()
        {
            Call("HaBai", (hub, originalMessage, result) => _manager.HaBaiConfirm(Taken(result)), OnError);
        }

        /// <summary>
        /// The server's answer goes to KyGuiConfirm as a bool through Taken.
        /// </summary>
        public void KyGui(List<int> cards)
        {
            Call("KyGui", (hub, originalMessage, result) => _manager.KyGuiConfirm(Taken(result)), OnError, cards);
        }

        public void HaBaiInHand(List<int> cards)
        {
            Call("HaBaiInHand", (hub, originalMessage, result) => _manager.HaBaiConfirm(Taken(result)), OnError, cards);
        }

        public void UThuong()
        {
            Call("UThuong", (hub, originalMessage, result) => { }, OnError);
        }

        /// <summary>
        /// A null ReturnValue counts as not taken. Otherwise its text is parsed. A boolean true
        /// prints as "True" and false as "False", and bool.Parse accepts both, ignoring case.
        /// </summary>
        private static bool Taken(ResultMessage result)
        {
            return result.ReturnValue != null && bool.Parse(result.ReturnValue.ToString());
        }

        /// <summary>
        /// Logs the failing hub method name with the server's error text. Confirm callbacks are not
        /// invoked on failure.
        /// </summary>
        private void OnError(Hub hub, ClientMessage originalMessage, FailureMessage error)
        {
            Debug.LogError(originalMessage.Method + error.ErrorMessage);
        }
    }
}
