/*
 * Turns server confirmation responses into popups and player-state updates through a lazily
 * created shared instance. HandleProcess reads the message code from parameter 1 and shows the
 * matching localized popup. For a successful exchange, a kick, a room error or a failed
 * transaction, it also refreshes balances from parameters 2 and 3 and updates the lobby or in-game
 * display. Codes without a case are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using Facebook.Unity;

namespace ObroTor
{
	public class MessageController
	{
		private static MessageController inst;
		public static MessageController Instance
		{
			get
			{
				if (inst == null)
				{
					inst = new MessageController();
				}
				return inst;
			}
		}

		public MessageController()
		{
		}

		public void HandleProcess(OperationResponse operationResponse)
		{
			switch ((CONFIRM_MESSAGE)operationResponse[1])
			{
			case CONFIRM_MESSAGE.NOT_ENOUGHT_TO_EXCHANGE_GEM:
				Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("NOT_ENOUGH_MONEY_PAYMENT"), COMMAND_SERVER.NONE, POPUP_LEVEL_PRIORITY.NONE);
				break;
			case CONFIRM_MESSAGE.NOT_ENOUGHT_TO_EXCHANGE_NORMELOR:
				Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("NOT_ENOUGH_GEM"), COMMAND_SERVER.NONE, POPUP_LEVEL_PRIORITY.NONE);
				break;
			case CONFIRM_MESSAGE.EXCHANGE_MONEY_SUCCESSED:
				Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("CONTENT_SERVER_SUCCESS"), COMMAND_SERVER.NONE, POPUP_LEVEL_PRIORITY.NONE);
				InGameLogicManager.Instance.bancaGameLogic.HandleUIViewerBuyGold();
				UpdateMoneyPlayer(operationResponse);
				break;
			case CONFIRM_MESSAGE.KICK_PLAYER:
				Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("KICK_PLAYER"), COMMAND_SERVER.KICK_PLAYER, POPUP_LEVEL_PRIORITY.NONE);
				UpdateMoneyPlayer(operationResponse);
				break;
			case CONFIRM_MESSAGE.ROOM_LOGIC_ERROR:
				Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("ROOM_LOGIC_ERROR"), COMMAND_SERVER.NONE, POPUP_LEVEL_PRIORITY.NONE);
				UpdateMoneyPlayer(operationResponse);
				break;
			// The only case that asks the player: accepting sends a viewer join request, and no
			// decline action is passed here.
			case CONFIRM_MESSAGE.VIEWER_JOINBOARD_QUESTION:
				Singleton<UIManager>.Instance.PopupPanel.ShowConfirmPopup(TextManager.GetText("VIEWER_JOINBOARD_QUESTION"), AcceptJoinBoard, null, POPUP_LEVEL_PRIORITY.NONE, "BUTTON_ACCEPT");
				break;
			case CONFIRM_MESSAGE.TRANSACTION_FAIL:
				Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(TextManager.GetText("TRANSACTION_FAIL"), COMMAND_SERVER.NONE, POPUP_LEVEL_PRIORITY.NONE);
				UpdateMoneyPlayer(operationResponse);
				break;
			}
		}

		/// <summary>
		/// Starts from the stored balances and replaces each with the value at key 2 or 3 only when
		/// it is not null. A response with a null key 3, for example, keeps OutGameBalance
		/// unchanged.
		/// </summary>
		private void UpdateMoneyPlayer(OperationResponse operationResponse)
		{
			long inbalance = ObroTorMainPlayerInfo.Instance.InGameBalance;
			long outbalance = ObroTorMainPlayerInfo.Instance.OutGameBalance;
			if (operationResponse[2] != null)
			{
				inbalance = (long)(operationResponse[2]);
			}
			if (operationResponse[3] != null)
			{
				outbalance = (long)(operationResponse[3]);
			}
			BSingleton<AudioManager>.Instance.PlaySuccessSound();
			ObroTorMainPlayerInfo.Instance.SetupMoney(inbalance, outbalance);
			// Only the visible screen is refreshed: the lobby panel, or the main actor's in-game
			// balance when an actor exists.
			if(Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.LOBBY)
			{
				Singleton<UIManager>.Instance.LobbyPanel.SetupInfo(false);
			}
			else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME && InGameLogicManager.Instance.bancaGameLogic.mainActor != null)
			{
				InGameLogicManager.Instance.bancaGameLogic.mainActor.SetInGameBalance(inbalance);
			}
		}

		private void AcceptJoinBoard()
		{
			// The join request is sent with an empty parameter dictionary.
			Dictionary<byte, object> dic = new Dictionary<byte, object>();
			SendRequest.MST_Client_Viewer_Join_Board(dic);
		}
		public void QuitGame()
		{
		}
	}
}
