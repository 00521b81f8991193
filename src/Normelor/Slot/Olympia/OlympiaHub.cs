/*
 * Connects the Olympia slot game to its SignalR hub and routes server pushes to the Olympia view,
 * to static events and to ticket state. Init starts the client with the login cookie, which is
 * rebuilt for the alpha config, and registers the handlers; InitDone then joins a game with
 * PlayNow and enables spinning. Besides spins, the hub relays results for the accumulate, x2 and
 * bonus games, jackpot data and account tickets. The public Call methods send requests for trial
 * play, auto-spin and the ticket list, and write their replies into the shared OlympiaManager
 * state.
 */
namespace Normelor.Slot.Olympia
{
    using BestHTTP.Cookies;
    using BestHTTP.SignalR.Hubs;
    using Newtonsoft.Json;
    using DraleTiaPlugin.Hubs;
    using System.Linq;
    using UnityEngine;
    using BestHTTP.SignalR.Messages;

    public class OlympiaHub : SlotHub
    {
        /// <summary>
        /// Message id for a balance that is too low; its handler renames the currency in the text
        /// and force-stops the spin.
        /// </summary>
        private const int NotEnoughMoneyMessageId = 18;

        /// <summary>
        /// Message id for a server error; the server text is replaced with a fixed error text.
        /// </summary>
        private const int ServerErrorMessageId = 34;

        public delegate void OlympiaMinimizeJoinGame(GamePlayer data);

        public delegate void OlympiaMinimizeResult(GamePlayer spinData);

        public delegate void OlympiaUpdateJackpot(JackpotData jackpot);

        public static event OlympiaMinimizeJoinGame OlympiaJoingame;

        public static event OlympiaMinimizeResult OlympiaResult;

        /// <summary>
        /// The events are static, so any code can subscribe without a hub reference; they are
        /// raised before the view is updated.
        /// </summary>
        public static event OlympiaUpdateJackpot OlympiaJackpot;

        public OlympiaHub()
            : base("gameHub")
        {
        }

        public override void Init()
        {
            // IsInit becomes true only in InitDone, so this guard does not stop a repeated Init
            // made before the connection finishes.
            if (this.IsInit)
                return;

            SlotManager<OlympiaManager>.Instance.ShowLoading();
            string url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.OlympiaHubUrl;
            Cookie cookie = BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie;

            if (BDontDestroySingleton<GameManager>.Instance.IsUseAlphaConfig)
                cookie = new Cookie(cookie.Name, cookie.Value, cookie.Path, ".gameportal.example");

            this.InitClient(this.Name, url, cookie, this);

            this.setListenToServer();
        }

        public override void InitDone()
        {
            Debug.Log("Hub init done");
            this.IsInit = true;
            this.PlayNow();
            SlotManager<OlympiaManager>.Instance.HideLoading();
            // Spinning is enabled only after PlayNow has been sent and the loading overlay is
            // gone.
            BSingleton<NormalGameManager>.Instance.EnableSpin();
        }

        private void setListenToServer()
        {
            this.On<GamePlayer>("joinGame", (param1) =>
            {
                if (OlympiaJoingame != null)
                {
                    OlympiaJoingame(param1);
                }

                SlotManager<OlympiaManager>.Instance.View.JoinGame(param1);
            });

            this.On<GamePlayer>("resultSpin", (param1) =>
            {
                if (OlympiaResult != null)
                {
                    OlympiaResult.Invoke(param1);
                    // The shared balance is updated only for a positive value and only when
                    // OlympiaResult has subscribers.
                    if (param1.Account.NormelorBalance > 0)
                    {
                        BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance = param1.Account.NormelorBalance;
                        BDontDestroySingleton<GameManager>.Instance.ShowAccountInfo();
                    }
                }

                // While the manager's object is inactive, the subscribers above still get the
                // result, but the view does not.
                if (!SlotManager<OlympiaManager>.Instance.gameObject.activeInHierarchy)
                    return;

                SlotManager<OlympiaManager>.Instance.View.ResultSpin(param1);
            });

            this.On<AccumulateGameData>("resultAccumulateGame", (param1) =>
            {
                SlotManager<OlympiaManager>.Instance.View.ResultAccumulateGame(param1);
            });

            this.On<X2GameData>("resultX2Game", (param1) =>
            {
                SlotManager<OlympiaManager>.Instance.View.ResultX2Game(param1);
            });
            this.On<BonusGameData>("resultBonusGame", (param1) =>
            {
                SlotManager<OlympiaManager>.Instance.View.ResultBonusGame(param1);
            });

            this.On<JackpotData>("updateJackpot", (param1) =>
            {
                if (OlympiaJackpot != null)
                {
                    OlympiaJackpot(param1);
                }
                if(!SlotManager<OlympiaManager>.Instance.gameObject.activeInHierarchy)
                    return;
                SlotManager<OlympiaManager>.Instance.View.UpdateJackpot(param1);
            });

            this.On<SlotAccountInfo>("updateSlotAccountInfo", (param1) =>
            {
                SlotManager<OlympiaManager>.Instance.View.UpdateSlotAccountInfo(param1);
            });

            this.On<AccountTicket[]>("accountTicket", (param1) =>
            {
                SlotManager<OlympiaManager>.Instance.View.AccountTicket(param1);
            });
            this.On<MessageModel, int>("message", (param1, param2) =>
            {
                int id = param1.Id;
                string msg = param1.Content;
                if (id == NotEnoughMoneyMessageId)
                {
                    // Only the literal word "Gold" in the server text is renamed; the rest of the
                    // content is kept.
                    msg = msg.Replace("Gold", "Normelor");
                    SpinManager.Instance.ForceStopSpin();
                }
                if (id == ServerErrorMessageId)
                {
                    msg = "Có lỗi xảy ra!";
                }
                int milisecond = param2;
                Debug.Log("OLP_MessageID: " + id + " - " + msg);
                // This view's Message takes the id first, then the text, then the display time.
                SlotManager<OlympiaManager>.Instance.View.Message(id, msg, milisecond);
            });
        }

        public void callPlayTry(bool isTry)
        {
            // The isTry flag is sent to the server and also decides the client branch: trial play
            // refreshes the header with the returned account, while real play hides the accumulate
            // display.
            this.Call("PlayTry", (hub, originalMessage, result) =>
            {
                Debug.Log("playtry:" + JsonConvert.SerializeObject(result.ReturnValue));
                // The return value is re-encoded with DefaultEncoder and then deserialized, so the
                // reply is read as a GamePlayer.
                GamePlayer gp = JsonConvert.DeserializeObject<GamePlayer>(DefaultEncoder.Encode(result.ReturnValue));
                SlotManager<OlympiaManager>.Instance.GamePlayer = gp;
                if (isTry)
                {
                    BSingleton<TopHeaderManager>.Instance.ShowUpdateAccountInfo(gp.Account);
                }
                else
                {
                    SlotManager<OlympiaManager>.Instance.View.ShowTichluy(false);
                }
                // In both branches the win display starts from the returned X2StartValue.
                SlotManager<OlympiaManager>.Instance.View.SetWinValue(gp.SlotInfo.X2StartValue);

            },isTry);
        }

        public void CallAutoSpinServer(ClientConditionConfig config)
        {
            this.Call("RegisterAutoSpin", (hub, originalMessage, result) =>
            {

            }, JsonConvert.SerializeObject(config));
        }

        public void CallGetTicket()
        {
            // getTicket. 
            this.Call("GetListTicket", (hub, originalMessage, result) =>
            {
                Debug.Log("ticket:" + JsonConvert.SerializeObject(result.ReturnValue));
                AccountTicket[] ticketDt = JsonConvert.DeserializeObject<AccountTicket[]>(DefaultEncoder.Encode(result.ReturnValue));

                // The full ticket list is stored before filtering, whatever rooms it contains.
                SlotManager<OlympiaManager>.Instance.ticketData = ticketDt;
                var ticketBalance =
                    ticketDt.Where((ticket => ticket.RoomID == 1)).Where((ticket => ticket.Balance > 0));
                foreach (var ticket in ticketBalance)
                {
                    // Each matching ticket overwrites TicketBalance, so when several match, the
                    // last one wins; when none match, the free-ticket icon is left as it was.
                    SlotManager<OlympiaManager>.Instance.GamePlayer.SlotInfo.TicketBalance = ticket.Balance;
                    SlotManager<OlympiaManager>.Instance.View.Container.ImgVefree.gameObject.SetActive(true);
                    SlotManager<OlympiaManager>.Instance.View.Container.TxtVefree.text = "+" + SlotManager<OlympiaManager>.Instance.GamePlayer.SlotInfo.TicketBalance + " free";
                }
            });
        }
    }
}
