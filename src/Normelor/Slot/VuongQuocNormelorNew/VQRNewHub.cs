/*
 * Connects a slot game to a SignalR hub named "gameHub" and passes what the server pushes on to
 * static events and to the VQRNewManager view. Init opens the client with the domain's hub URL and
 * the auth cookie, then registers the handlers. InitDone marks the hub ready, refreshes the header
 * account info, requests the jackpot, hides loading and starts play. After a reconnect it rejoins
 * the current room. CallAutoSpinServer sends auto-spin settings as one JSON string.
 */
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using Newtonsoft.Json;
using UnityEngine;

namespace Normelor.Slot.VuongQuocNormelorNew
{
	public class VQRNewHub : SlotHub
	{
		public delegate void VQRMinimizeJoinGame(VuongQuocNormelor.GamePlayer data);

		public delegate void VQRMinimizeResult(VuongQuocNormelor.GamePlayer spinData);

		public delegate void VQRUpdateJackpot(long jackpot);

		public VQRNewHub() : base("gameHub")
		{
		}

		public static event VQRMinimizeJoinGame VQRJoingame;

		public static event VQRMinimizeResult VQRResult;

		public static event VQRUpdateJackpot VQRJackpot;

		public override void Init()
		{
			// IsInit is set only in InitDone, so the loading screen shown here stays up until the
			// connection reports done.
			if (!IsInit)
			{
				SlotManager<VQRNewManager>.Instance.ShowLoading();
				string vQRNewHubUrl = BDontDestroySingleton<GameManager>.Instance.DomainInfo.VQRNewHubUrl;
				InitClient(base.Name, vQRNewHubUrl, BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie, this);
				SetListenToServer();
			}
		}

		public override void InitDone()
		{
			Debug.Log("Hub init done");
			IsInit = true;
			BSingleton<TopHeaderManager>.Instance.ShowUpdateAccountInfo(BDontDestroySingleton<GameManager>.Instance.AccountInfo);
			GetJackpot(1, 1);
			SlotManager<VQRNewManager>.Instance.HideLoading();
			SlotManager<VQRNewManager>.Instance.StartPlay();
		}

		public override void OnReconnected()
		{
			base.OnReconnected();
			// The callback ignores isSuccess, so the room is selected again whether or not the
			// rejoin worked.
			PlayNow(1, SlotManager<VQRNewManager>.Instance.RoomId, !MenuManager.IsPlayReal, delegate(bool isSuccess)
			{
				BSingleton<SelectRoomManager>.Instance.HandleSelectRoom(SlotManager<VQRNewManager>.Instance.RoomId);
			});
		}

		private void SetListenToServer()
		{
			Debug.Log("Listen...");
			On("joinGame", delegate(VuongQuocNormelor.GamePlayer param1)
			{
				if (VQRJoingame != null)
				{
					VQRJoingame(param1);
				}
				SlotManager<VQRNewManager>.Instance.View.JoinGame(param1);
			});
			On("resultSpin", delegate(VuongQuocNormelor.GamePlayer param1)
			{
				if (VQRResult != null)
				{
					VQRResult(param1);
					// The stored balance is updated only when VQRResult has a subscriber and the
					// pushed balance is positive; a zero balance leaves the stored value
					// unchanged.
					if (param1.Account.NormelorBalance > 0)
					{
						BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance = param1.Account.NormelorBalance;
						BDontDestroySingleton<GameManager>.Instance.ShowAccountInfo();
					}
				}
				// Spin results reach the view only while the manager object is active in the
				// hierarchy; the join, bonus and account handlers skip this check.
				if (SlotManager<VQRNewManager>.Instance.gameObject.activeInHierarchy)
				{
					SlotManager<VQRNewManager>.Instance.View.ResultSpin(param1);
				}
			});
			On("resultBonusGame", delegate(VuongQuocNormelor.BonusGameData param1)
			{
				SlotManager<VQRNewManager>.Instance.View.ResultBonusGame(param1);
			});
			On("UpdateJackPot", delegate(long param1)
			{
				if (VQRJackpot != null)
				{
					VQRJackpot(param1);
				}
				if (SlotManager<VQRNewManager>.Instance.gameObject.activeInHierarchy)
				{
					SlotManager<VQRNewManager>.Instance.View.UpdateJackpot(param1);
				}
			});
			On("updateSlotAccountInfo", delegate(VuongQuocNormelor.SlotAccountInfo param1)
			{
				SlotManager<VQRNewManager>.Instance.View.UpdateSlotAccountInfo(param1);
			});
			On("message", delegate(VuongQuocNormelor.MessageModel param1, int param2)
			{
				int id = param1.Id;
				string content = param1.Content;
				Debug.Log("VQR_Message ID: " + id + " - " + content);
				// Id 0 is only logged, never shown. Id 2 swaps in a low-balance text that gives
				// param[1] as the amount needed, and id 3 swaps in an invalid-line-choice text.
				if (id != 0)
				{
					if (id == 2)
					{
						int num = param1.param[1];
						content = "Số dư của bạn không đủ. Bạn cần " + Utils.NumberGroup(num.ToString()) + " Normelor để quay tiếp.";
					}
					if (id == 3)
					{
						content = "Số dòng bạn chọn không hợp lệ.\nXin chọn lại!";
					}
					// The second pushed argument becomes the message's display duration.
					int msgDuration = param2;
					SlotManager<VQRNewManager>.Instance.View.Message(content, msgDuration, id);
				}
			});
		}

		public void CallAutoSpinServer(VuongQuocNormelor.ClientConditionConfig config)
		{
			// The config goes to the server as one serialized JSON string, not as an object
			// argument.
			Call("RegisterAutoSpin", delegate(Hub hub, ClientMessage originalMessage, ResultMessage result)
			{
				// The server's reply is logged in debug builds only; nothing else reads it.
				if (Debug.isDebugBuild)
				{
					Debug.Log("IsAutoSpin: " + JsonConvert.SerializeObject(result.ReturnValue));
				}
			}, JsonConvert.SerializeObject(config));
		}
	}
}
