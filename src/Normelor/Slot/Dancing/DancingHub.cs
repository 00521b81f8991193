/*
 * Connects the Dancing slot game to its SignalR hub: it sends spin, trial, auto-spin, ticket and
 * bonus requests, and it routes the hub's pushed messages to the Dancing view and to static
 * events. Init opens the client and registers every push handler, and InitDone then marks the hub
 * ready, starts play and re-enables spinning. Spin requests ignore their direct replies, because
 * results come back as "resultSpin" pushes. Other screens can subscribe to the static events to
 * get join, spin and jackpot data even while the Dancing view is hidden.
 */
using BestHTTP.SignalR;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using Newtonsoft.Json;
using System;
using System.Linq;
using UnityEngine;
using DraleTiaPlugin.Hubs;

namespace Normelor.Slot.Dancing
{
    public class DancingHub : SlotHub
    {
        #region Properties

        #endregion

        #region Events

        /// <summary>
        /// The events are static, so subscribers are shared by every hub instance and must
        /// unsubscribe themselves.
        /// </summary>
        public static event DancingMinimizeJoinGame DancingJoingame;

        public static event DancingMinimizeResult DancingResult;

        public static event DancingUpdateJackpot DancingJackpot;

        #endregion

        #region Construct & Destruct
        public DancingHub()
            : base("gameHub")
        {
        }
        #endregion

        #region Methods

        public override void Init()
        {
            // The IsInit guard stops a second client and a duplicate set of handlers from being
            // registered.
            if (IsInit)
                return;

            SlotManager<DancingManager>.Instance.ShowLoading();
            var uri = GameManager.Instance.DomainInfo.DancingHubUrl;

            // Handlers are registered right after the client is created, so pushes that arrive
            // once it is connected are not missed.
            base.InitClient(Name, uri, GameManager.Instance.Connector.AuthenCookie, this);
            // On
            this.setListenToServer();
        }

        /// <summary>
        /// Hides the loading indicator that Init showed and lets the player spin only after IsInit
        /// is set.
        /// </summary>
        public override void InitDone()
        {
            Debug.Log("Hub init done");
            this.IsInit = true;
            this.PlayNow();
            SlotManager<DancingManager>.Instance.HideLoading();
            NormalGameManager.Instance.EnableSpin();
        }

        /// <summary>
        /// A merchantId of 0 selects the single-game "Spin" method; any other value selects
        /// "SpinMulti", which gets merchantId as an extra final argument. In both cases lines is
        /// sent after the bet value, not first.
        /// </summary>
        public void Spin(int lines, int moneyType, long betvalue, long merchantId)
        {
            if (merchantId == 0)
                Call("Spin", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result) { }, moneyType, betvalue, lines);
            else
            {
                Call("SpinMulti", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result) { }, moneyType, betvalue, lines, merchantId);
            }
        }

        #region APi from server

        private void setListenToServer()
        {
            base.On<GamePlayer>("joinGame", delegate (GamePlayer param1)
            {
                if (DancingJoingame != null)
                    DancingJoingame.Invoke(param1);
                SlotManager<DancingManager>.Instance.View.JoinGame(param1);
            });

            // Listeners are invoked before the visibility check, so they get every result even
            // when the Dancing object is inactive.
            base.On<GamePlayer>("resultSpin", delegate (GamePlayer param1)
            {
                if (DancingResult != null)
                {
                    DancingResult.Invoke(param1);
                    // The global balance is copied only when at least one listener is subscribed
                    // and the reported balance is positive, so a zero balance leaves the stored
                    // value as it is.
                    if (param1.Account.NormelorBalance > 0)
                    {
                        GameManager.Instance.AccountInfo.NormelorBalance = param1.Account.NormelorBalance;
                        GameManager.Instance.ShowAccountInfo();
                    }
                }

                if (!SlotManager<DancingManager>.Instance.gameObject.activeInHierarchy)
                    return;

                SlotManager<DancingManager>.Instance.View.ResultSpin(param1);
            });
            base.On<AccumulateGame>("resultAccumulateGame", delegate (AccumulateGame param1)
            {
                SlotManager<DancingManager>.Instance.View.ResultAccumulateGame(param1);
            });

            base.On<BonusGameData>("resultBonusGame", delegate (BonusGameData param1)
            {
                SlotManager<DancingManager>.Instance.View.ResultBonusGame(param1);
            });

            // Jackpot pushes follow the same pattern: events first, then the view update only when
            // its object is active in the hierarchy.
            base.On<JackpotData>("updateJackpot", delegate (JackpotData param1)
            {
                if (DancingJackpot != null)
                    DancingJackpot.Invoke(param1);

                if (!SlotManager<DancingManager>.Instance.gameObject.activeInHierarchy)
                    return;

                SlotManager<DancingManager>.Instance.View.UpdateJackpot(param1);
            });

              base.On<SlotAccountInfo>("updateSlotAccountInfo", delegate (SlotAccountInfo param1)
            {
                SlotManager<DancingManager>.Instance.View.UpdateSlotAccountInfo(param1);
            });

               base.On<AccountTicket[]>("accountTicket", delegate (AccountTicket[] param1)
            {
                 SlotManager<DancingManager>.Instance.View.AccountTicket(param1);
            });

            base.On<string, int>("message", delegate (string param1, int param2)
            {
                int messageID = param2;
                string message = param1;
                
                // Any negative ID stops the reels, so -600 also force-stops before the bonus check
                // below.
                if (messageID < 0)
                    SpinManager.Instance.ForceStopSpin();

                // ID 34 swaps the server text for a fixed message and also stops the reels.
                if (messageID == 34)
                {
                    message = "Có lỗi xảy ra!";
                    SpinManager.Instance.ForceStopSpin();
                }


                // chơi dự phòng all
                if (messageID == -600 &&  MultiSlotManager.Instance != null && MultiSlotManager.Instance.CheckIsGameAuto(SlotGame.DANCING))
					PlayBonusGameAll();


				Debug.Log("DC_MessageID: " + messageID + " - " + message);
				SlotManager<DancingManager>.Instance.View.Message(messageID, message,3);
            });
        }

        /// <summary>
        /// isTry is sent to the server, and the returned player is stored as the current
        /// GamePlayer. The header account is refreshed only in trial mode, and the win display is
        /// set to X2StartValue.
        /// </summary>
        public void callPlayTry(bool isTry)
        {
            base.Call("PlayTry", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
            {
                Debug.Log("playtry:" + JsonConvert.SerializeObject(result.ReturnValue));
                GamePlayer message = JsonConvert.DeserializeObject<GamePlayer>(DefaultEncoder.Encode(result.ReturnValue));
				SlotManager<DancingManager>.Instance.GamePlayer = message;
                if (isTry)
                    TopHeaderManager.Instance.ShowUpdateAccountInfo(message.Account);
                SlotManager<DancingManager>.Instance.View.SetWinValue(message.SlotInfo.X2StartValue);
            }, isTry);
        }

        /// <summary>
        /// The config is sent as one JSON string argument, not as a structured object, and the
        /// reply is only logged.
        /// </summary>
        public void CallAutoSpinServer(ClientConditionConfig config)
        {
            base.Call("RegisterAutoSpin", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
            {
                Debug.Log("IsAutoSpin: " + JsonConvert.SerializeObject(result.ReturnValue));
            }, JsonConvert.SerializeObject(config));
        }

        /// <summary>
        /// Reads GamePlayer.SlotInfo, so it relies on a GamePlayer already being stored, for
        /// example by callPlayTry.
        /// </summary>
        public void CallGetTicket()
        {
        	base.Call("GetListTicket", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
            {
				Debug.Log("ticket:" + JsonConvert.SerializeObject(result.ReturnValue));
                AccountTicket[] message = JsonConvert.DeserializeObject<AccountTicket[]>(DefaultEncoder.Encode(result.ReturnValue));
                SlotManager<DancingManager>.Instance.ticketData = message;
                
                // Only room-1 tickets with a positive balance show the free-ticket badge; for a
                // balance of 3 the text reads "+3 free". If several tickets match, the last one's
                // balance is kept.
                foreach (var ticket in message.Where(ticket => ticket.RoomID == 1).Where(ticket => ticket.Balance > 0))
	            {
					SlotManager<DancingManager>.Instance.GamePlayer.SlotInfo.TicketBalance = ticket.Balance;
					SlotManager<DancingManager>.Instance.View.Container.ImgVefree.gameObject.SetActive(true);
					SlotManager<DancingManager>.Instance.View.Container.TxtVefree.text = "+" + SlotManager<DancingManager>.Instance.GamePlayer.SlotInfo.TicketBalance +" free";
	            }

            }, (Action)null);
        }

        /// <summary>
        /// The id is captured by the callback only so it can be logged; the outcome arrives through
        /// the "resultBonusGame" push.
        /// </summary>
        public void PlayCrazyBonus(int id)
        {
            base.Call("PlayCrazyBonus", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
            {
                Debug.Log("PlayCrazyBonus: " + id);
            }, id);
        }

        public void PlayCrazyBonusAll()
        {
            base.Call("PlayCrazyBonusAll", delegate (Hub hub, ClientMessage originalMessage, ResultMessage result)
            {
                Debug.Log("PlayCrazyBonusAll");
            }, (Action)null);
        }
        #endregion

        #endregion

        /// <summary>
        /// These delegate types define the payloads of the static events declared above.
        /// </summary>
        public delegate void DancingMinimizeJoinGame(GamePlayer data);

        public delegate void DancingMinimizeResult(GamePlayer spinData);

        public delegate void DancingUpdateJackpot(JackpotData jackpot);
    }
}
