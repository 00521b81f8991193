/*
 * Connects to the Lieng hub once and sends the player's bets and automatic-action choices to the
 * server. Init returns early once IsInit is set. Otherwise it shows the loading overlay and
 * connects with the session cookie. Bet and RegisterAuto pass their arguments, in order, as the
 * hub method's parameters. They discard the server's return value, and only failures are reported,
 * as a log line through OnError.
 */
using Assets.Scripts.Model.Lieng;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using UnityEngine;

namespace Assets.Scripts.Server.CardGame
{
    /// <summary>The Lieng hub: bets with their action and the automatic actions.</summary>
    public class LiengHub : CardGameHub
    {
        public LiengHub() : base("liengHub")
        {
        }

        public override void Init()
        {
            if (IsInit) return;
            GameManager.Instance.ShowLoading();
            InitClient(Name, GameManager.Instance.DomainInfo.LiengHubUrl, GameManager.Instance.Connector.AuthenCookie, this);
        }

        public void Bet(long amount, LiengActionName action)
        {
            Call("Bet", (hub, originalMessage, result) => { }, OnError, amount, action);
        }

        public void RegisterAuto(LiengAuto action)
        {
            Call("RegisterAuto", (hub, originalMessage, result) => { }, OnError, action);
        }

        private void OnError(Hub hub, ClientMessage originalMessage, FailureMessage error)
        {
            Debug.LogError(originalMessage.Method + error.ErrorMessage);
        }
    }
}
