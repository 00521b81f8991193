/*
 * Connects the LuckyWild mini game to its SignalR hub and passes server pushes on to
 * LuckyWildManager. Init reads the hub URL from GameManager. If the hub is already initialized,
 * Init only requests the jackpot. Otherwise it shows loading, starts the client and registers the
 * spin and jackpot handlers. The connect, init-done and reconnect callbacks hide loading (except
 * reconnect) and request the jackpot for the bet type and room stored under EMiniGame.LuckyWild in
 * AutoSlotMiniGames. Close and reconnect events show a manager message, and AutoClose deactivates
 * the QuickLinkManager LuckyWild object four seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using BestHTTP.SignalR.Hubs;
using MiniGame.LuckyWild;
using DraleTiaPlugin;
using UnityEngine;
using Assets.Scripts.Model.LuckyWild;
using BestHTTP.SignalR.Messages;
using DraleTiaPlugin.Hubs;

using Action = System.Action;

namespace Assets.Scripts.Server
{
    public class LuckyWildHub : BaseHub
    {
        #region Init

        /// <summary>
        /// True only after a pause while the LuckyWild object is active in the hierarchy; the next
        /// non-pause callback sends LWHide and clears it.
        /// </summary>
        private bool _isPause;

        /// <summary>
        /// The hub name given to the base is what Init later passes to InitClient as this.Name.
        /// </summary>
        public LuckyWildHub()
            : base("miniGameHub")
        {
        }

        public override void Init()
        {


            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.LuckyWildHubUrl;

            // With no URL configured the hub stays uninitialized, and no client or listeners are
            // created.
            if (string.IsNullOrEmpty(url))
            {
                this.IsInit = false;
                return;
            }

            // Returning here keeps InitClient and ClientListenerInLobby from running again on an
            // initialized hub; only the jackpot is refreshed.
            if (this.IsInit)
            {
                this.LWGetJackpot(GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild].BetType, GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild].RoomId);
                return;
            }

            // The loading shown here is hidden by OnConnected, InitDone, OnMessageServer or a
            // Closed state change.
            BDontDestroySingleton<GameManager>.Instance.ShowLoading();
            this.InitClient(this.Name, url, BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie,this);
            this.ClientListenerInLobby();
        }

        public override void InitDone()
        {
            BDontDestroySingleton<GameManager>.Instance.HideLoading();
            this.LWGetJackpot(GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild].BetType, GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild].RoomId);
        }

        public override void OnReconnected()
        {
            this.IsInit = true;

            BDontDestroySingleton<GameManager>.Instance.OnGameReconnected();
            this.LWGetJackpot(GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild].BetType, GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild].RoomId);
        }

        public override void OnReconnecting()
        {
            base.OnReconnecting();
            try
            {
                // Any exception from getting the manager or starting its message coroutine falls
                // back to closing the panel after the delay.
                StartCoroutine(BSingleton<LuckyWildManager>.Instance.ShowMessage(6L));
            }
            catch
            {
                StartCoroutine(AutoClose());
            }
        }

        public override void OnClosed()
        {
            base.OnClosed();
            StartCoroutine(BSingleton<LuckyWildManager>.Instance.ShowMessage(5L));
            StartCoroutine(AutoClose());
        }

        public override void OnMessageServer(MessageObj messageObj, int timeOut = 3)
        {
            BDontDestroySingleton<GameManager>.Instance.HideLoading();
            // The server code, parameters and content are turned into display text by
            // Utils.MappingMessage and shown for timeOut, 3 by default.
            BDontDestroySingleton<GameManager>.Instance.ShowMessage(Utils.MappingMessage(messageObj.Code, messageObj.Prms, messageObj.Content), timeOut);
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (BSingleton<QuickLinkManager>.Instance == null || BSingleton<QuickLinkManager>.Instance.LuckyWild == null)
            {
                return;
            }
            // Trace: a pause with the panel active sets the flag, and the resume call then sends
            // LWHide and resets it. A pause with the panel inactive leaves the flag false, so the
            // resume call does nothing.
            if (pauseStatus && BSingleton<QuickLinkManager>.Instance.LuckyWild.activeInHierarchy)
            {
                _isPause = true;
            }
            else if (_isPause == true)
            {
                this.LWHide();
                _isPause = false;
            }
        }

        private IEnumerator AutoClose()
        {
            // The delay gives the close message time to show before the panel is deactivated.
            yield return new WaitForSeconds(4f);
            BSingleton<QuickLinkManager>.Instance.LuckyWild.SetActive(false);
        }

        #endregion

        //All event define here
        #region Events Listener

        public override void OnConnected()
        {
            this.IsInit = true;
            BDontDestroySingleton<GameManager>.Instance.HideLoading();
            this.LWGetJackpot(GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild].BetType, GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild].RoomId);
        }

        public override void OnStateChanged(BestHTTP.SignalR.ConnectionStates oldState, BestHTTP.SignalR.ConnectionStates newState)
        {

            // Redirected shows loading, and this method does not hide it again; only Closed hides
            // it here.
            if (newState == BestHTTP.SignalR.ConnectionStates.Redirected)
            {
                BDontDestroySingleton<GameManager>.Instance.ShowLoading();
                StartCoroutine(BSingleton<LuckyWildManager>.Instance.ShowMessage(4L));
            }
            if (newState == BestHTTP.SignalR.ConnectionStates.Closed)
            {
                StartCoroutine(BSingleton<LuckyWildManager>.Instance.ShowMessage(5L));
                StartCoroutine(AutoClose());
                BDontDestroySingleton<GameManager>.Instance.HideLoading();
            }
        }
        #endregion

        //All client listener --> invoke from server
        #region ClientListeners

        private void ClientListenerInLobby()
        {
            this.On<LWSpinData>("resultLWSpin", (resultSpin) =>
            {
                // Pushes are dropped when no LuckyWildManager instance exists, which is checked
                // through Unity's object-to-bool conversion.
                if (BSingleton<LuckyWildManager>.Instance)
                {
                    BSingleton<LuckyWildManager>.Instance.ResultSpin(resultSpin);
                }

            });

            this.On<LWJackpotData>("jackpotLW", (jackpotData) =>
            {
                if (BSingleton<LuckyWildManager>.Instance)
                {
                    BSingleton<LuckyWildManager>.Instance.ResultJackpot(jackpotData);
                }

            });
        }
        #endregion

        #region ServerCallFunction   

        //Method call to server
        #region REGION_NAME
        public void LWGetJackpot(int MoneyType, int RoomID)
        {
            // The reply is ignored; jackpot data reaches the manager only through the jackpotLW
            // handler.
            this.Call("LWGetJackpot", (hub, originalMessage, result) =>
            {

            }, new object[] { MoneyType, RoomID });
        }

        public void LWHide()
        {
            // Takes no arguments, so an empty array is sent along with a null Action.
            this.Call("LWHide", (hub, originalMessage, result) =>
            {

            }, (Action)null, new object[0]);
        }

        public void LWSpin(int MoneyType, int RoomID)
        {
            // The reply is ignored; spin outcomes reach the manager only through the resultLWSpin
            // handler.
            this.Call("LWSpin", (hub, originalMessage, result) =>
            {

            }, new object[] { MoneyType, RoomID });
        }
        #endregion
        #endregion
    }
}
