/*
 * Connects the Ocean slot game to the SignalR hub named "gameHub" and routes what the server
 * pushes to the Ocean view and to static events. Init chooses the hub URL from the current game,
 * starts the client with the login cookie and then registers the handlers. InitDone marks the hub
 * ready, refreshes the header, asks for the jackpot and hides the loading overlay. Spin results
 * and jackpot updates are raised as static events first and reach the view only while the Ocean
 * manager's object is active.
 */
namespace Normelor.Slot.Ocean
{
    using BestHTTP.Cookies;
    using BestHTTP.SignalR.Hubs;
    using UnityEngine;
    using BestHTTP.SignalR.Messages;
    using Newtonsoft.Json;

    public class OceanHub : SlotHub
    {
        /// <summary>
        /// Message id for a balance that is too low; its handler builds its own text from the
        /// second element of the message's param list.
        /// </summary>
        private const int NotEnoughMoneyMessageId = 2;

        /// <summary>
        /// Message id for an invalid payline count; the server text is replaced with a fixed
        /// prompt.
        /// </summary>
        private const int InvalidPaylineMessageId = 3;

        public delegate void OceanMinimizeJoinGame(GamePlayer data);

        public delegate void OceanMinimizeResult(GamePlayer spinData);

        public delegate void OceanUpdateJackpot(long jackpot);

        /// <summary>
        /// The events are static, so any code can subscribe without a hub reference; each handler
        /// raises them before it updates the view.
        /// </summary>
        public static event OceanMinimizeJoinGame OceanJoingame;

        public static event OceanMinimizeResult OceanResult;

        public static event OceanUpdateJackpot OceanJackpot;

        public OceanHub()
            : base("gameHub")
        {
        }

        public override void Init()
        {
            // IsInit is only set in InitDone, so a second Init call made before the connection
            // completes still creates another client and registers the handlers again.
            if (this.IsInit)
                return;

            SlotManager<OceanManager>.Instance.ShowLoading();
            Cookie cookie = BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie;
            string url;
            // Only the Ocean game uses OceanHubUrl; any other current game falls back to
            // OceanOldHubUrl.
            if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.Ocean)
                url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.OceanHubUrl;
            else url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.OceanOldHubUrl;

            this.InitClient(this.Name, url, cookie, this);

            this.SetListenToServer();
        }

        public override void InitDone()
        {
            Debug.Log("Hub init done");
            this.IsInit = true;
            BSingleton<TopHeaderManager>.Instance.ShowUpdateAccountInfo(BDontDestroySingleton<GameManager>.Instance.AccountInfo);
            this.GetJackpot(1, 1);
            // The overlay shown in Init stays up until this point, covering the whole connection
            // time.
            SlotManager<OceanManager>.Instance.HideLoading();
        }

        public override void OnReconnected()
        {
            base.OnReconnected();
            // Rejoins the stored room in trial mode when MenuManager is not in real play; the
            // callback reselects the room whether or not isSuccess is true.
            this.PlayNow(1, SlotManager<OceanManager>.Instance.RoomId, !MenuManager.IsPlayReal, (isSuccess) =>
            {
                BSingleton<SelectRoomManager>.Instance.HandleSelectRoom(SlotManager<OceanManager>.Instance.RoomId);
            });
        }

        private void SetListenToServer()
        {
            Debug.Log("Listen...");
            this.On<GamePlayer>("joinGame", (param1) =>
            {
                if (OceanJoingame != null)
                    OceanJoingame(param1);
                SlotManager<OceanManager>.Instance.View.JoinGame(param1);
            });

            this.On<GamePlayer>("resultSpin", (param1) => 
            {
                if (OceanResult != null)
                {
                    OceanResult.Invoke(param1);
                    // The stored balance is copied only when the result carries a positive value,
                    // and only when OceanResult has at least one subscriber; a zero leaves the old
                    // balance shown.
                    if (param1.Account.NormelorBalance > 0)
                    {
                        BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance = param1.Account.NormelorBalance;
                        BDontDestroySingleton<GameManager>.Instance.ShowAccountInfo();
                    }
                }

                // The events above still fire while the game object is inactive; only the view
                // update is skipped.
                if (!SlotManager<OceanManager>.Instance.gameObject.activeInHierarchy)
                    return;

                SlotManager<OceanManager>.Instance.View.ResultSpin(param1);
            });

            this.On<BonusGameData>("resultBonusGame", (param1) => 
            {
                SlotManager<OceanManager>.Instance.View.ResultBonusGame(param1);
            });
            this.On<long>("UpdateJackPot", (param1) =>
            {
                if (OceanJackpot != null)
                {
                    OceanJackpot(param1);
                }

                if(!SlotManager<OceanManager>.Instance.gameObject.activeInHierarchy)
                    return;
                SlotManager<OceanManager>.Instance.View.UpdateJackpot(param1);
            });

            this.On<SlotAccountInfo>("updateSlotAccountInfo", (param1) =>
            {
                SlotManager<OceanManager>.Instance.View.UpdateSlotAccountInfo(param1);
            });

            this.On<MessageModel, int>("message", (param1, param2) => 
            {
                int id = param1.Id;
                string msg = param1.Content;
                Debug.Log("OC_Message ID: " + id + " - " + msg);
                // Messages with id 0 are logged but never shown.
                if (id != 0)
                {
                    if (id == NotEnoughMoneyMessageId)
                    {
                        // For example, a param list of [x, 50000] puts 50000 into the text,
                        // grouped by Utils.NumberGroup.
                        int normelorRequired = param1.param[1];
                        msg = "Số dư của bạn không đủ. Bạn cần " + Utils.NumberGroup(normelorRequired.ToString()) + " Normelor để quay tiếp.";
                    }
                    if (id == InvalidPaylineMessageId)
                    {
                        msg = "Số dòng bạn chọn không hợp lệ.\nXin chọn lại!";
                    }
                    // The second server argument is passed on as the display time in milliseconds.
                    int milisecond = param2;
                    SlotManager<OceanManager>.Instance.View.Message(msg, milisecond, id);
                }
                
            });
        }

        public void CallAutoSpinServer(ClientConditionConfig config)
        {
            // The config is sent as a JSON string, and the reply is ignored.
            this.Call("RegisterAutoSpin", (hub, originalMessage, result) =>
            {

            }, JsonConvert.SerializeObject(config));
        }
    }
}
