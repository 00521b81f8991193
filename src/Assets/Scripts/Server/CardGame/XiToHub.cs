/*
 * Connects to the Xi To hub once, behind the loading overlay, and sends the player's bets,
 * automatic-action choices and the card to open. Each call passes its argument as the hub method's
 * parameter and discards the server's return value. Failures are only logged through OnError.
 */
using Assets.Scripts.Model.XiTo;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using UnityEngine;

namespace Assets.Scripts.Server.CardGame
{
    /// <summary>The Xi To hub: bets, automatic actions and the card a player opens.</summary>
    public class XiToHub : CardGameHub
    {
        public XiToHub() : base("xitoHub")
        {
        }

        public override void Init()
        {
            if (IsInit) return;
            GameManager.Instance.ShowLoading();
            InitClient(Name, GameManager.Instance.DomainInfo.XiToHubUrl, GameManager.Instance.Connector.AuthenCookie, this);
        }

        /// <summary>
        /// Only the action is sent. Unlike the Lieng and Poker hubs, there is no amount parameter.
        /// </summary>
        public void Bet(PokerActions action)
        {
            Call("Bet", (hub, originalMessage, result) => { }, OnError, action);
        }

        public void RegisterAuto(PokerAuto action)
        {
            Call("RegisterAuto", (hub, originalMessage, result) => { }, OnError, action);
        }

        /// <summary>
        /// The card is sent as a plain int, with no client-side check on its value.
        /// </summary>
        public void OpenCard(int card)
        {
            Call("OpenCard", (hub, originalMessage, result) => { }, OnError, card);
        }

        private void OnError(Hub hub, ClientMessage originalMessage, FailureMessage error)
        {
            Debug.LogError(originalMessage.Method + error.ErrorMessage);
        }
    }
}
