/*
 * Connects the Vuong Quoc Normelor slot screen to the server hub named "gameHub" and relays what
 * the server pushes to static events and to the slot manager's view. Init shows loading, opens the
 * client with the hub URL and the auth cookie, then registers the server handlers. InitDone marks
 * the hub ready, refreshes the header's account info, requests the jackpot and hides loading.
 * After a reconnect, the player rejoins the room the manager last held.
 */
namespace Normelor.Slot.VuongQuocNormelor
{
    using BestHTTP.SignalR.Hubs;
    using Newtonsoft.Json;
    using DraleTiaPlugin.Hubs;
    using UnityEngine;

    public class VQRHub : SlotHub
    {
        public delegate void VQRMinimizeJoinGame(GamePlayer data);

        public delegate void VQRMinimizeResult(GamePlayer spinData);

        public delegate void VQRUpdateJackpot(long jackpot);

        public VQRHub()
            : base("gameHub")
        {
        }

        public static event VQRMinimizeJoinGame VQRJoingame;

        public static event VQRMinimizeResult VQRResult;

        public static event VQRUpdateJackpot VQRJackpot;

        public override void Init()
        {
            // IsInit is set only in InitDone, so this guard skips setup only after that has run.
            if (this.IsInit == true)
            {
                return;
            }

            SlotManager<VuongQuocNormelorManager>.Instance.ShowLoading();
            var url = BDontDestroySingleton<GameManager>.Instance.DomainInfo.VuongQuocNormelorHubUrl;
            this.InitClient(this.Name, url, BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie, this);
            this.SetListenToServer();
        }

        public override void InitDone()
        {
            Debug.Log("Hub init done");
            this.IsInit = true;
            BSingleton<TopHeaderManager>.Instance.ShowUpdateAccountInfo(BDontDestroySingleton<GameManager>.Instance.AccountInfo);
            // Ask for the jackpot here; after that, the server's UpdateJackPot pushes keep the
            // view current.
            this.GetJackpot(1, 1);
            SlotManager<VuongQuocNormelorManager>.Instance.HideLoading();
        }

        public override void OnReconnected()
        {
            base.OnReconnected();
            // The negated IsPlayReal flag is passed as the third argument. The callback ignores
            // isSuccess, so the room is reselected whether or not the rejoin worked.
            this.PlayNow(1, SlotManager<VuongQuocNormelorManager>.Instance.RoomId, !MenuManager.IsPlayReal, delegate (bool isSuccess)
            {
                BSingleton<SelectRoomManager>.Instance.HandleSelectRoom(SlotManager<VuongQuocNormelorManager>.Instance.RoomId);
            });
        }

        private void SetListenToServer()
        {
            Debug.Log("Listen...");

            // Static subscribers are notified before the view, so they get the data even when the
            // slot screen is not the one showing.
            this.On<GamePlayer>("joinGame", delegate (GamePlayer param1)
            {
                if (VQRJoingame != null)
                {
                    VQRJoingame(param1);
                }
                SlotManager<VuongQuocNormelorManager>.Instance.View.JoinGame(param1);
            });

            this.On<GamePlayer>("resultSpin", delegate (GamePlayer param1)
            {
                if (VQRResult != null)
                {
                    VQRResult(param1);
                    // The global balance is copied only when someone is subscribed to VQRResult
                    // and the new balance is above zero, so a balance of 0 is never written here.
                    if (param1.Account.NormelorBalance > 0)
                    {
                        BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance = param1.Account.NormelorBalance;
                        BDontDestroySingleton<GameManager>.Instance.ShowAccountInfo();
                    }
                }
                // The event has already fired. Only the view update is skipped while the manager's
                // object is inactive.
                if (SlotManager<VuongQuocNormelorManager>.Instance.gameObject.activeInHierarchy == false)
                {
                    return;
                }
                SlotManager<VuongQuocNormelorManager>.Instance.View.ResultSpin(param1);
            });

            // Unlike spin and jackpot results, bonus results and account updates reach the view
            // with no active check.
            this.On<BonusGameData>("resultBonusGame", delegate (BonusGameData param1)
            {
                SlotManager<VuongQuocNormelorManager>.Instance.View.ResultBonusGame(param1);
            });

            this.On<long>("UpdateJackPot", delegate (long param1)
            {
                if (VQRJackpot != null)
                {
                    VQRJackpot(param1);
                }
                if (SlotManager<VuongQuocNormelorManager>.Instance.gameObject.activeInHierarchy == false)
                {
                    return;
                }
                SlotManager<VuongQuocNormelorManager>.Instance.View.UpdateJackpot(param1);
            });

            this.On<SlotAccountInfo>("updateSlotAccountInfo", delegate (SlotAccountInfo param1)
            {
                SlotManager<VuongQuocNormelorManager>.Instance.View.UpdateSlotAccountInfo(param1);
            });

            // A message id of 0 is dropped. Id 2 builds a low-balance text from param[1] as the
            // Normelor needed. Id 3 replaces the text with a fixed invalid-lines notice. Any other
            // id keeps the server's content. The second argument is passed to the view as the
            // display time.
            this.On<MessageModel, int>("message", delegate (MessageModel param1, int param2)
            {
                var msgId = param1.Id;
                var msgContent = param1.Content;
                Debug.Log("VQR_Message ID: " + msgId + " - "+ msgContent);
                if (msgId != 0)
                {
                    int coinNeed;
                    if (msgId == 2)
                    {
                        coinNeed = param1.param[1];
                        msgContent = "Số dư của bạn không đủ. Bạn cần " + Utils.NumberGroup(coinNeed.ToString()) + " Normelor để quay tiếp.";
                    }
                    if (msgId == 3)
                    {
                        msgContent = "Số dòng bạn chọn không hợp lệ.\nXin chọn lại!";
                    }
                    var time = param2;
                    SlotManager<VuongQuocNormelorManager>.Instance.View.Message(msgContent, time, msgId);
                }
            });

        }

        public void CallAutoSpinServer(ClientConditionConfig config)
        {
            // The config is sent as a single JSON string. The server's reply is only logged, and
            // only in debug builds.
            this.Call("RegisterAutoSpin", delegate (BestHTTP.SignalR.Hubs.Hub hub, BestHTTP.SignalR.Messages.ClientMessage originalMessage, BestHTTP.SignalR.Messages.ResultMessage result)
            {
                if (UnityEngine.Debug.isDebugBuild)
                {
                    UnityEngine.Debug.Log("IsAutoSpin: " + JsonConvert.SerializeObject(result.ReturnValue));
                }
            }, new object[1]
            {
                JsonConvert.SerializeObject(config)
            });
        }
    }
}
