/*
 * Turns server confirm messages into popups, balance updates and follow-up join requests. One
 * lazily created instance is reached through GetInstance. HandleProcess compares the message with
 * each known CONFIRM_MESSAGE value in turn and reads extra values from the Photon
 * OperationResponse by byte key. Accepting a confirm popup runs a callback that sends a join
 * request through SendRequest. QuitGame disconnects and returns the UI to the menu screen.
 */
using System.Collections.Generic;

using Lean;
using UnityEngine.Events;
using ExitGames.Client.Photon;

namespace CytaLor
{
	public class ConfirmMessageController
	{
		private static ConfirmMessageController instance;
		/// <summary>
		/// The private constructor leaves GetInstance as the only way to obtain an instance.
		/// </summary>
		private ConfirmMessageController()
		{
		}
		public static ConfirmMessageController GetInstance()
		{
			if(instance==null)
			{
				instance = new ConfirmMessageController();
			}
			return instance;
		}
		public void HandleProcess(CONFIRM_MESSAGE message, OperationResponse operationResponse)
		{
			// The checks are separate ifs, and a message that matches none of them does nothing.
			if(message == CONFIRM_MESSAGE.ENOUGHT_MONEY_JOIN_BOARD)
			{
				// In this response key 2 holds an int room value. In the exchange, kick and error
				// responses, keys 2 and 3 hold long gem and normelor. The casts throw if the server
				// sends other types.
				int battleTypeRoom = (int)operationResponse [2];
				// The room value is captured in the lambda, so accepting the popup joins with the
				// same value the server sent.
				ScreenManager.getInst().ShowConfirmPopup("KICK_PLAYER_FOR_NOT_ENOUGH_MONEY", () => GoChallenge(battleTypeRoom));
			}
			if (message == CONFIRM_MESSAGE.NOT_ENOUGHT_TO_EXCHANGE_GEM)
			{
				ScreenManager.getInst().ShowCommandPopup ("NOT_ENOUGH_MONEY_PAYMENT",COMMAND_SERVER.NONE);
			}

			if (message == CONFIRM_MESSAGE.NOT_ENOUGHT_TO_EXCHANGE_NORMELOR)
			{
				ScreenManager.getInst().ShowCommandPopup ("NOT_ENOUGH_GEM",COMMAND_SERVER.NONE);
			}

			if (message == CONFIRM_MESSAGE.EXCHANGE_MONEY_SUCCESSED) {
				ScreenManager.getInst().ShowCommandPopup ("CONTENT_SERVER_SUCCESS",COMMAND_SERVER.NONE);
				// Uses the same key layout as UpdateMoneyPlayer, with key 2 for gem and key 3 for
				// normelor.
				long gem = (long)operationResponse [2];
				long normelor = (long)operationResponse [3];
				MainPlayerInfo._instance.SetGemBalance (gem);
				MainPlayerInfo._instance.SetNormelor (normelor, false);
			}
      
      if (message == CONFIRM_MESSAGE.KICK_PLAYER) {
        ScreenManager.getInst().ShowCommandPopup("KICK_PLAYER", COMMAND_SERVER.KICK_PLAYER);
				UpdateMoneyPlayer (operationResponse);
			}

		  if (message == CONFIRM_MESSAGE.ROOM_LOGIC_ERROR) {
				ScreenManager.getInst().ShowCommandPopup("ROOM_LOGIC_ERROR", COMMAND_SERVER.NONE);
				UpdateMoneyPlayer (operationResponse);
		  }

		  if (message == CONFIRM_MESSAGE.VIEWER_JOINBOARD_QUESTION) {
		    ScreenManager.getInst().ShowConfirmPopup("VIEWER_JOINBOARD_QUESTION", AcceptJoinBoard);
		  }
		}

		/// <summary>
		/// Shared by the kick and room-error paths, so both expect long values under keys 2 and 3.
		/// </summary>
		private void UpdateMoneyPlayer(OperationResponse operationResponse){
			long money = (long)operationResponse [2];
			long normelor = (long)operationResponse [3];
			MainPlayerInfo._instance.SetGemBalance (money);
			MainPlayerInfo._instance.SetNormelor (normelor, false);
		}

		/// <summary>
		/// Builds the join-room request with the room value under key 1 and fixed values under keys
		/// 2 and 3, then shows the formatted room value on the waiting panel.
		/// </summary>
		void GoChallenge(int battleTypeRoom){
			Dictionary<byte,object> msg = new Dictionary<byte,object>();
			msg[1] = battleTypeRoom;
			msg[2] = 2;
			msg[3] = 4;
			SendRequest.getInst().MST_Client_JoinRoom(msg);
			ScreenManager.getInst().waitingPanel.lbMoney.text = AppUtils.formatMoney4(battleTypeRoom);

		}
	    /// <summary>
	    /// Sends an empty parameter dictionary, so the request code alone carries the request.
	    /// </summary>
	    void AcceptJoinBoard()
	    {
	        Dictionary<byte, object> msg = new Dictionary<byte, object>();
	        SendRequest.getInst().MST_Client_Viewer_Join_Board(msg);
	    }
      /// <summary>
      /// Runs in order: disconnect first, then hide all popups, then show the menu screen.
      /// </summary>
      public void QuitGame()
      {
        PhotonServer.Instance.Disconnect();
        ScreenManager.getInst().HideAllPopup();
        ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN);
      }
  }

}
