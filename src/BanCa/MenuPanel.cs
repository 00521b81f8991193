/*
 * Main lobby menu, where the player chooses the normal room list, battle challenges or offline
 * play. Entering a lobby connects and logs in first when Photon is not connected; otherwise it
 * opens the matching selection popup. lobbyType records which lobby is actually displayed, and
 * connectLobbyType records the lobby requested while a connection is pending. In bundle builds,
 * asset packs are loaded before battle or offline play can start, and their success callbacks
 * re-enter the flow. Back navigation steps from a lobby back to the central menu, and from there
 * to an exit-game confirmation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;

namespace BanCa
{
	public class MenuPanel : BaseScreen {
		public GameObject listRoomPlay;
		public GameObject btnBack = null;
		public SellectNomalRoomPopup sellectNomalRoomPopup =null;
		public SelectChallengePopup selectChallengePopup =null;
		public LOBBY_TYPE lobbyType = LOBBY_TYPE.NONE;
		public LOBBY_TYPE connectLobbyType = LOBBY_TYPE.NONE;
		public GameObject midLobbyObject;
		public RawImage bgInGame = null;
		public ScaleBackGround scaleBackround = null;
		public LoadMultiAssest loadEffectAndFish;
		public LoadMultiAssest loadOffline;
		public LoadMultiAssest loadInGame;
		public LoadMultiAssest loadWaiting;
		/// <summary>
		/// Set by the asset-load callbacks; offline play needs both the first two flags, and battle
		/// needs isLoadWaitingSuccess.
		/// </summary>
		private bool isLoadEffectAndFishSuccess = false;
		private bool isLoadOfflineSuccess = false;
		private bool isLoadWaitingSuccess = false;
		public Texture2D cursorTexture;
		public CursorMode cursorMode = CursorMode.ForceSoftware;
		public Vector2 hotSpot = Vector2.zero;

		/// <summary>
		/// Initialises Constant before anything reads it, scales the background and starts with no
		/// lobby selected. Boot test builds also clear the saved test room choices.
		/// </summary>
		void Start () {
			Constant.instance.Init();
			scaleBackround.ScaleBg ();
			listRoomPlay.SetActive (false);
			lobbyType = LOBBY_TYPE.NONE;
			connectLobbyType = LOBBY_TYPE.NONE;
			if (Config.isBuildBoot) {
				selectChallengePopup.saveValueTest = BATTLE_ROOM_TYPE.NONE;
				sellectNomalRoomPopup.saveValueTestNormal = TYPE_ROOM.NONE;
			}

		}

		public void HideMidObject () {
			midLobbyObject.SetActive (false);
		}

		public void ShowMidObject () {
			midLobbyObject.SetActive (true);
		}


		/// <summary>
		/// Returns silently when the normal function is locked. The requested lobby is stored
		/// before connecting, and lobbyType becomes NORMAL only once the list is actually opened on
		/// a live connection.
		/// </summary>
		public virtual void ShowListRoom () {
			if (!AppUtils.CheckFunction (FUNCTION_NAME.NORMAL)) {
				return ;
			}
			connectLobbyType = LOBBY_TYPE.NORMAL;
			if(PhotonServer.Instance == null || !PhotonServer.Instance.isConnect){
				ConnectToServerLogic();
			}else{
				lobbyType = LOBBY_TYPE.NORMAL;
				listRoomPlay.SetActive(true);
				HideMidObject();
				sellectNomalRoomPopup.Show();	
				sellectNomalRoomPopup.GetComponent<ScaleBtnBattle>().PlayCheckPoint();
				selectChallengePopup.Hide();
				// Boot test builds auto-rejoin a normal game 0.5 s after the list opens,
				// presumably to let the popup finish showing.
				if(Config.isBuildBoot){
					StartCoroutine(WaitJointNormalTest());
				}
			}
		}

		IEnumerator WaitJointNormalTest ()
		{
			yield return new WaitForSeconds(0.5f);
			sellectNomalRoomPopup.ReconnectNormalGame ();
		}

		IEnumerator WaitJointBattleTest ()
		{
			yield return new WaitForSeconds(0.5f);
			selectChallengePopup.ReconectBattle ();
		}

		/// <summary>
		/// Login payload keys: 1 user name, 2 password (ConnectToServerLogic passes the auth cookie
		/// value here), 3 platform code, 4 merchant, 5 the main player's JSON string.
		/// </summary>
		public void requestLogin (string name,string pass)
		{	
			Dictionary<byte , object> loginDict  = new Dictionary<byte, object>();
			loginDict[1] = name;
			loginDict[2] = pass;
			loginDict[3] = (int)AppUtils.GetCodePlatform ();
			loginDict[4] = (int)Config.Merchant;
			loginDict[5] = MainPlayerInfo._instance.jsonStr;
			SendRequest.getInst().MST_Client_Login(loginDict);
		}

		/// <summary>
		/// With no bundle build, or once the waiting pack is loaded, this behaves like ShowListRoom
		/// for battle. Otherwise it only starts the load, and LoadWaitingSuccess re-enters this
		/// method afterwards.
		/// </summary>
		public void  ClickBattleBtn (){
			if (!AppUtils.CheckFunction (FUNCTION_NAME.BATTLE)) {
				return ;
			}
			if(!Config.isBuildBundle || (Config.isBuildBundle && isLoadWaitingSuccess)){
				connectLobbyType = LOBBY_TYPE.BATTLE;
				if(PhotonServer.Instance == null || !PhotonServer.Instance.isConnect){
					ConnectToServerLogic();
				}else{
					lobbyType = LOBBY_TYPE.BATTLE;
					listRoomPlay.SetActive(true);
					HideMidObject();
					sellectNomalRoomPopup.Hide();
					selectChallengePopup.Show();
					selectChallengePopup.GetComponent<ScaleBtnBattle>().PlayCheckPoint();
					selectChallengePopup.GetComponent<ScaleBtnBattle>().ShowLightEffect();
					if(Config.isBuildBoot){
						StartCoroutine(WaitJointBattleTest());
					}
				}
			}else{
				loadWaiting.StartLoad(LoadWaitingSuccess);
			}
		}

		/// <summary>
		/// The flag must be set before re-entering ClickBattleBtn; otherwise the call would start
		/// the load again.
		/// </summary>
		private void LoadWaitingSuccess(){
			isLoadWaitingSuccess = true;
			ClickBattleBtn ();
		}

		/// <summary>
		/// Passes three callbacks to ModeController: ConnectFail on failure, a login request using
		/// the stored user name and auth cookie, and RequestBot.
		/// </summary>
		void ConnectToServerLogic () {
			ModeController.instance.ConnectToServerLogic(
				ConnectFail,
				() => {
					requestLogin(MainPlayerInfo._instance.username, BDontDestroySingleton<GameManager>.Instance.Connector.AuthenCookie.Value);
				},
				RequestBot
			);
		}

		/// <summary>
		/// Clears both lobby types and the mark, then re-shows the menu with no lobby, which also
		/// disconnects through Show.
		/// </summary>
		void ConnectFail ()
		{
			lobbyType = LOBBY_TYPE.NONE;
			connectLobbyType = LOBBY_TYPE.NONE;
			ScreenManager.getInst().HideMark();           
			ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN,LOBBY_TYPE.NONE);
		}

		/// <summary>
		/// NONE disconnects and shows the central menu. NORMAL opens the room list. Every other
		/// type is routed to the battle flow.
		/// </summary>
		public void Show (LOBBY_TYPE type = LOBBY_TYPE.NONE) {
			this.gameObject.SetActive(true);
			lobbyType = type;
			connectLobbyType = type;

			if (type == LOBBY_TYPE.NONE) {
				ModeController.instance.DisconnectServerLogic(); 
				midLobbyObject.SetActive (true);
				listRoomPlay.SetActive (false);
			} else if (type == LOBBY_TYPE.NORMAL) {
				btnBack.SetActive (true);
				ShowListRoom();
			} else {
				btnBack.SetActive (true);
				ClickBattleBtn();
			}
		}

		/// <summary>
		/// Hides both selection popups along with the panel, so neither is visible when the panel
		/// returns.
		/// </summary>
		public void Hide()
		{			
			this.gameObject.SetActive(false);
			selectChallengePopup.Hide ();
			sellectNomalRoomPopup.Hide ();
		}
		public void SendRequestTransation () {
			ScreenManager.getInst().ShowHistoryPopup();
		}
		public void ClickRank()
		{
			ScreenManager.getInst().ShowRankPopup();
		}
		/// <summary>
		/// Opens the store page for the package id held in the API config.
		/// </summary>
		public void ClickRate(){
			Application.OpenURL ("market://details?id=" + FishHunterApiConfig.Instance.apiUrlConfig.GOOGLE_LINK); // Playstore Link
		}
		public void ClickHelp () {
			ScreenManager.getInst ().ShowHelpPopup ();
		}

		public void ClickPower(){
			ScreenManager.getInst().ShowConfirmPopup("CONTENT_EXIT_GAME",() => HandleClickYesPopupExitGame(), null, "BUTTON_ACCEPT");
		}

		public void HandleClickYesPopupExitGame ()
		{
			PhotonServer.Instance.QuitGame();
		}

		public void ClickPlayHistory () {
			ScreenManager.getInst().ShowHistoryPopup();
		}

		public void ClickQuestBtn () {
			ScreenManager.getInst().ShowCommandPopup("COMMING_SOON",COMMAND_SERVER.COMMING_SOON);
		}
		/// <summary>
		/// Returns when offline play is locked. In bundle builds both flags are reset and the two
		/// packs load in parallel; the offline screen opens only after both callbacks have fired.
		/// </summary>
		public void StartGameOff(){
			if (!AppUtils.CheckFunction (FUNCTION_NAME.OFFLINE)) {
				return ;
			}
			if(!Config.isBuildBundle){
				ScreenManager.getInst().ShowLoadingScreen();
				ScreenManager.getInst().ShowScreen(SCREEN_CODE.OFFLINE, LOBBY_TYPE.NONE);
			}else{
				isLoadEffectAndFishSuccess = false;
				isLoadOfflineSuccess = false;
				loadEffectAndFish.StartLoad(LoadEffectAndFishSuccess);
				loadOffline.StartLoad(LoadOfflineSuccess);
			}
		}

		public void LoadEffectAndFishSuccess(){
			isLoadEffectAndFishSuccess = true;
			OnLoadSucess ();
		}

		public void LoadOfflineSuccess(){
			isLoadOfflineSuccess = true;
			OnLoadSucess ();
		}

		/// <summary>
		/// Order-independent join of the two loads: whichever finishes second triggers the switch,
		/// and the first callback does nothing.
		/// </summary>
		public void OnLoadSucess(){
			if (isLoadOfflineSuccess && isLoadEffectAndFishSuccess) {
				ScreenManager.getInst().ShowLoadingScreen();
				ScreenManager.getInst().ShowScreen(SCREEN_CODE.OFFLINE, LOBBY_TYPE.NONE);
			}
		}

		/// <summary>
		/// An open command popup is accepted and the press ends there. An invite popup, if one
		/// exists, is hidden without ending the press. After that, the press hides other popups,
		/// asks to exit at top level, or leaves the current lobby.
		/// </summary>
		public override void OnBack ()
		{
			base.OnBack ();
			if (ScreenManager.getInst().commandPopup != null && ScreenManager.getInst().commandPopup.isShowPopup)
			{
				ScreenManager.getInst().commandPopup.ClickAccept();
				return;
			}
			if (ScreenManager.getInst().invitePopup != null)
			{
				ScreenManager.getInst().HideInvitePopup();
			}
			if(ScreenManager.getInst ().isShowPopup){
				ScreenManager.getInst().HideAllPopup ();
			}else if (lobbyType == LOBBY_TYPE.NONE) {
				ScreenManager.getInst().ShowConfirmPopup("CONTENT_EXIT_GAME",() => HandleClickYesPopup(), null, "BUTTON_ACCEPT");
			} else {
				// Leaving a lobby resets both lobby types, hides the list, restores the central
				// menu and drops the server connection.
				lobbyType = LOBBY_TYPE.NONE;
				connectLobbyType = LOBBY_TYPE.NONE;
				selectChallengePopup.Hide ();
				sellectNomalRoomPopup.Hide ();
				listRoomPlay.SetActive (false);
				AudioManager.getInst().PlayMenuGameAudio();
				ShowMidObject ();
				ModeController.instance.DisconnectServerLogic(); 
			}
		}
		/// <summary>
		/// Clears Constant.instance, logs out of Facebook when logged in, loads the login scene and
		/// restores the default cursor. While still connected, it also sends a quit request and
		/// disconnects.
		/// </summary>
		public override void HandleClickYesPopup ()
		{
			base.HandleClickYesPopup ();
			Constant.instance = null;
			if (Facebook.Unity.FB.IsLoggedIn)
			{
				Facebook.Unity.FB.LogOut();
			}
			SceneControl._instance.LoadScene (SCENE_TYPE.LOGIN_SCENE);
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
			Dictionary<byte,object> dictionary = new Dictionary<byte, object>();
			if(PhotonServer.Instance != null && PhotonServer.Instance.isConnect){
				SendRequest.getInst().MST_Clinet_Quit_Game(dictionary);	
				PhotonServer.Instance.Disconnect();
			}

		}

		/// <summary>
		/// Reads the server IP from the JSON reply into the Photon connection string, then
		/// connects.
		/// </summary>
		public void CallBackGetApiUrlServerWebGl(string content)
		{
			ScreenManager.getInst().HiddenLoadingScreen();
			
			IpServerResponse response = JsonConvert.DeserializeObject<IpServerResponse>(content);
			PhotonServer.Instance.CONNECTION_STRING = response.Ip;
			PhotonServer.Instance.Connect();
		}

		/// <summary>
		/// Connects to the configured test server, then registers RequestBot as the connect
		/// callback.
		/// </summary>
		public void ClickButtonBot()
		{
			PhotonServer.Instance.CONNECTION_STRING = FishHunterApiConfig.Instance.apiUrlConfig.IP_SERVER_TEST;
			PhotonServer.Instance.Connect();
			PhotonServer.Instance.setCallbackConnect ( ()=>
			                                          {
				RequestBot();
			});
		}

		/// <summary>
		/// Calls Connect again, then sends a create-bot request with an empty payload.
		/// </summary>
		void RequestBot ()
		{   
			PhotonServer.Instance.Connect ();
			Dictionary<byte, object> dictionaryData = new Dictionary<byte, object> ();
			SendRequest.getInst ().MST_Client_Create_Bot (dictionaryData);
		}
		public void ClickShopButton()
		{
			ScreenManager.getInst ().ShowShopPopup (STATE_SHOP.UNLOCK);
		}
	}
}
