/*
 * Battle waiting room. It rebuilds the player cards from Photon operation responses whose fields
 * are read by byte key: 1-7 for join, rematch and leave responses, and 15-21 for viewer responses.
 * Each rebuild reports whether more than one player is present. That result decides whether the
 * countdown starts or is cancelled and whether the search icon is shown. The viewer icon appears
 * when the main player's nickname is not among the players.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BanCa
{
	public class WaitingPanel : BaseScreen {
		public GameObject waitingPlayerObjects = null;
		[HideInInspector]
		public List<WaitingPlayer> waitingPlayerList = new List<WaitingPlayer>();
		public UpdateTimeForServer countTime = null;
		/// <summary>
		/// Card slots built by CreatePosArray; it is called from ShowWaitingPanel and must run
		/// before any rebuild.
		/// </summary>
		private Vector3[] posArray;
		public MenuPanel menuPanel = null;
		public RawImage bgWaitRoom = null;
		public Text lbMoney = null;
		public GameObject iconSearch = null;
		public SyncTimeControl syncTime;
		public bool isViewer = false;
		public Text roomText;
		public GameObject iconViewer;
		/// <summary>
		/// Loads the BG4 background only when none is set. The countdown stays hidden and the
		/// search icon shown until a response with two or more players arrives.
		/// </summary>
		public void ShowWaitingPanel()
		{
			if(bgWaitRoom.texture == null){
				bgWaitRoom.texture = Resources.Load("BG4") as Texture;
			}
			syncTime.transform.SetParent(this.transform);
			AudioManager.getInst ().PlayCountDownAudio();
			CreatePosArray ();
			countTime.gameObject.SetActive(false);
			iconSearch.SetActive (true);
			this.gameObject.SetActive(true);
		}


		/// <summary>
		/// Switches to the waiting screen before filling it. Key 3 is the countdown, 4 the base
		/// room money and 7 the room id, shown after a "#".
		/// </summary>
		public void HandlePlayerJoinWaitingRoom(ExitGames.Client.Photon.OperationResponse operationResponse){
			ScreenManager.getInst().ShowScreen(SCREEN_CODE.WAITING_ROOM_SCREEN,LOBBY_TYPE.NONE);
			int[] vipIdArray = (int[])operationResponse [(byte)5];
			if (CreatePlayerInWaitingRoom(operationResponse, vipIdArray)){
				int timeCountDown = (int)operationResponse[(byte)3];
				SetCountDown(timeCountDown);
				iconSearch.SetActive (false);
			}
			long baseRoomMoney = (long)operationResponse[(byte)4];
			lbMoney.text = AppUtils.formatMoney4(baseRoomMoney);
			string roomIdAsTime = (string)operationResponse[(byte)7];
			roomText.text = "#" + roomIdAsTime;
		}
		public void HandleOtherPlayerJoinWaitingRoom(ExitGames.Client.Photon.OperationResponse operationResponse){
			int[] vipIdArray = (int[])operationResponse [(byte)5];
			if (CreatePlayerInWaitingRoom(operationResponse, vipIdArray)) {	
				int timeCountDown = (int)operationResponse[(byte)3];
				SetCountDown(timeCountDown);
				iconSearch.SetActive (false);
			}
		}
		/// <summary>
		/// Cancels the countdown and restores the search icon when the rebuild leaves a single
		/// player.
		/// </summary>
		public void HandleOtherLeaveRoomInWaiting(ExitGames.Client.Photon.OperationResponse operationResponse){
			int[] vipIdArray = (int[])operationResponse [(byte)5];
			if (!CreatePlayerInWaitingRoom(operationResponse, vipIdArray)) {
				countTime.CancelCountTime();
				iconSearch.SetActive (true);
			}
		}

		/// <summary>
		/// Key 1 carries the new gem balance. The menu is shown with the battle lobby, and
		/// ClickBattleBtn then opens the challenge list.
		/// </summary>
		public void HandleResponseLeaveRoom(ExitGames.Client.Photon.OperationResponse operationResponse){
			long gemBalance = (long)operationResponse[(byte)1];
			MainPlayerInfo._instance.SetGemBalance(gemBalance);
			ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN,LOBBY_TYPE.BATTLE);
			menuPanel.ClickBattleBtn();
		}

		public void HandleRematchGame(ExitGames.Client.Photon.OperationResponse operationResponse){
			int[] vipIdArray = (int[])operationResponse [(byte)5];
			ScreenManager.getInst().ShowScreen(SCREEN_CODE.WAITING_ROOM_SCREEN,LOBBY_TYPE.NONE);
			if (CreatePlayerInWaitingRoom(operationResponse, vipIdArray)) {	
				int timeCountDown = (int)operationResponse[(byte)3];
				SetCountDown(timeCountDown);
				iconSearch.SetActive (false);
			}
		}

		/// <summary>
		/// Viewer responses use their own keys: 15 nicknames, 16 money, 17 countdown, 18 base
		/// money, 19 avatar ids, 20 vip ids, 21 room id.
		/// </summary>
		public void HandleViewer(ExitGames.Client.Photon.OperationResponse operationResponse){
			string[] nickNameArray16 = (string[])operationResponse [(byte)15];
			long[] moneyArray = (long[])operationResponse [(byte)16];
			int[] vipIdArray20 = (int[])operationResponse [(byte)20];
			int[] avatarIdArray = (int[])operationResponse [(byte)19];
			if(CreatePlayerInWaitingRoomProcess (nickNameArray16,moneyArray,vipIdArray20,avatarIdArray)){
				int timeCountDown = (int) operationResponse [(byte)17];
				SetCountDown(timeCountDown);
				iconSearch.SetActive (false);
			}
			long baseRoomMoney = (long)operationResponse[(byte)18];
			lbMoney.text = AppUtils.formatMoney4(baseRoomMoney);
			string roomIdAsTime = (string)operationResponse[(byte)21];
			roomText.text = "#" + roomIdAsTime;
		}

		/// <summary>
		/// Reads nicknames, money and avatar ids from keys 1, 2 and 6; the vip ids arrive
		/// separately from key 5.
		/// </summary>
		public bool CreatePlayerInWaitingRoom (ExitGames.Client.Photon.OperationResponse operationResponse, int[] vipIdArray){
			string[] nickNameArray = (string[])operationResponse [(byte)1];
			long[] moneyArray = (long[])operationResponse [(byte)2];
			int[] avatarIdArray = (int[])operationResponse [(byte)6];
			return CreatePlayerInWaitingRoomProcess (nickNameArray,moneyArray,avatarIdArray,vipIdArray);
		}

		/// <summary>
		/// Destroys all existing cards, then creates one card per nickname at posArray[i]. All
		/// arrays must be at least as long as the nickname array, and there are four slots. For
		/// example, two nicknames where the second matches the main player give two cards, isViewer
		/// false and a true result. The result is false only for exactly one player.
		/// </summary>
		private bool CreatePlayerInWaitingRoomProcess(string[] nickNameArray , long[] moneyArray , int[] avatarIdArray , int[] vipIdArray){
			Utils.cleanAllChilds(waitingPlayerObjects);
			int numberplayers = nickNameArray.Length;
			isViewer = true;
			for(int i=0;i<numberplayers;i++){
				GameObject waittingPlayerInfo = Utils.createGO (PrefabsControl.Instance.waitingPlayerInfo,waitingPlayerObjects,Vector3.zero ,posArray[i]);
				WaitingPlayer waitingPlayer = waittingPlayerInfo.GetComponent<WaitingPlayer>();
				waitingPlayer.gameObject.SetActive (true);
				waitingPlayer.SetPlayerInfo (nickNameArray[i],moneyArray[i],vipIdArray[i],avatarIdArray[i]);
				waitingPlayerList.Add (waitingPlayer);
				if(nickNameArray[i].Equals(MainPlayerInfo._instance.nickname)){
					isViewer = false;
				}
			}
			SetIconViewer (isViewer);
			if(numberplayers == 1){
				return false;
			}else{
				return true;
			}
		}
		
		/// <summary>
		/// Built once as a 2x2 grid: columns at x -165 and 65, rows at y 0 and -135.
		/// </summary>
		public void CreatePosArray () {
			if(posArray == null){
				posArray = new Vector3[4];
				posArray[0] = new Vector3(-165,0,0);
				posArray[1] = new Vector3( 65,0,0);
				posArray[2] = new Vector3(-165,-135,0);
				posArray[3] = new Vector3( 65,-135,0);
			}
		}

		public void SetCountDown(int timeCountDown){
			countTime.SetStartTime(timeCountDown);
		}
		/// <summary>
		/// An open command popup is accepted; otherwise a leave-room confirmation is shown.
		/// </summary>
		public override void OnBack ()
		{
			base.OnBack ();
			if (ScreenManager.getInst().commandPopup != null && ScreenManager.getInst().commandPopup.isShowPopup)
			{
				ScreenManager.getInst().commandPopup.ClickAccept();
				return;
			}
			ScreenManager.getInst().ShowConfirmPopup("CONTENT_EXIT_ROOM",() => HandleClickYesPopup(), null, "BUTTON_ACCEPT");
		}
		void SetIconViewer(bool isCheck){
			if (isCheck) {
				iconViewer.SetActive (true);
			} else {
				iconViewer.SetActive (false);
			}
		}
		/// <summary>
		/// Sends a leave-room request with an empty payload; the reply is handled by
		/// HandleResponseLeaveRoom.
		/// </summary>
		public override void HandleClickYesPopup ()
		{
			base.HandleClickYesPopup ();
			Dictionary<byte,object> dictionary = new Dictionary<byte, object>();
			SendRequest.getInst().MST_Client_Leave_Room(dictionary);
		}
	}
}
