/*
 * Shows a server-driven message and decides, from a command code, what happens when the player
 * presses OK. ShowContent hides the loading screen, opens the popup, clears any earlier callback,
 * sets the text, and then has HandleCommandServer store an action in callbackAccept. ClickAccept
 * closes the popup, runs that action once and clears it. The actions go to one of two places:
 * QuitGame returns to the menu inside the current scene, while ReGetCookie and KickOutGame load
 * the login scene. Once it is fully shown, this popup closes any confirm or online popup that is
 * still open.
 */
using UnityEngine.UI;
using Lean;

namespace CytaLor
{
	public class CommandPopup: BasePopup
	{
		public LeanLocalizedText contentLbl;
		/// <summary>
		/// Set by HandleCommandServer and run once by ClickAccept. When it is null, OK only closes
		/// the popup.
		/// </summary>
		public CALLBACKACCEPT callbackAccept;
		/// <summary>
		/// ConfirmPopup reads this value: while it is OTHER_PLAYER_LOGIN or LOGIN_ERROR, a confirm
		/// popup will not open over this one.
		/// </summary>
		public COMMAND_SERVER commandCode;
		//khai bao dele
		public delegate void CALLBACKACCEPT();
		
		public void ShowContent(string content,COMMAND_SERVER commandServer){
			this.commandCode = commandServer;	
			ScreenManager.getInst().HiddenLoadingScreen();
			base.OnShow();
			// Clearing the callback before HandleCommandServer runs stops an action from an
			// earlier message from carrying over to codes that assign none, such as NONE,
			// COMMING_SOON or KICK_PLAYER_FOR_NOT_ENOUGH_MONEY.
			this.callbackAccept = null;
			// If content exists as a localization key it is shown as that phrase; otherwise the
			// string is written into the label as it is.
			if(this.contentLbl.CheckExistKey(content)){
				this.contentLbl.SetPhraseName(content);
			}else{
				this.contentLbl.GetComponent<Text>().text = content;
			}
			
			//xac dinh xem hien len confirmpopup la cai gi
			//xac dinh xem accept duoc dung la nham lap vao ham nao
			this.HandleCommandServer(commandServer);
			// Any shot in progress is cancelled through the online UI for SHOOT_OTHER_PLAYER and
			// through the offline UI for TIME_OUT_OFFLINE.
			if(commandServer == COMMAND_SERVER.SHOOT_OTHER_PLAYER){
				InGameUI.instance.CancelShoot();
			}
			if (commandServer == COMMAND_SERVER.TIME_OUT_OFFLINE)
            {
                OfflineLogic.instance.inGameUI.CancelShoot();
            }
		}

		public override void OnShowComplete ()
		{
			base.OnShowComplete ();
			// The popup takes over the screen here by closing the confirm and online popups.
			// ConfirmPopup.OnShowComplete does the reverse unless this popup holds a login-related
			// code.
			if(this.gameObject.activeInHierarchy == true ){
					if(ScreenManager.getInst().confirmPopup != null && ScreenManager.getInst().confirmPopup.gameObject.activeInHierarchy == true){
						ScreenManager.getInst().HideConfirmPopup();
					}
					if(ScreenManager.getInst().onlinePopup != null && ScreenManager.getInst().onlinePopup.gameObject.activeInHierarchy == true){
						ScreenManager.getInst().HideOnlinePopup();
					}
			}
		}
		public void Hide(){
			
			ScreenManager.getInst().HideCommandePopup();
		}
		////function ban xem xet lam gi khi nhan click btn ok
		public void ClickAccept(){
			// The popup hides before the callback runs, so a callback that loads a scene or shows
			// a screen starts from a closed popup.
			ScreenManager.getInst().HideCommandePopup();
			//goi callback del
			
			if(this.callbackAccept != null){
				this.callbackAccept.Invoke();
				//reset doi tuong ve null
				this.callbackAccept = null;
			}
		}

		/// <summary>
		/// Any code without its own branch falls to the else branch and quits to the menu on OK.
		/// REGISTER_ERROR quits at once instead of waiting for OK.
		/// </summary>
		public void HandleCommandServer(COMMAND_SERVER commandServer ){
			if(commandServer == COMMAND_SERVER.KICK_FOR_IDLE){
				this.callbackAccept = ()=>{
					this.QuitGame();
				};
			}else if(commandServer == COMMAND_SERVER.LOGIN_ERROR){
				
				this.callbackAccept = ()=>{
					this.ReGetCookie();
				};
			}else if(commandServer == COMMAND_SERVER.REGISTER_ERROR){
				ScreenManager.getInst().HiddenLoadingScreen();
				this.QuitGame();

			}else if(commandServer == COMMAND_SERVER.OTHER_PLAYER_LOGIN){
				this.callbackAccept = ()=>{
					this.QuitGame();
				};
			}else if(commandServer == COMMAND_SERVER.KICK_PLAYER_FOR_NOT_ENOUGH_MONEY){
			}else if(commandServer == COMMAND_SERVER.NONE){
				ScreenManager.getInst().HiddenLoadingScreen();
			}else if(commandServer == COMMAND_SERVER.COMMING_SOON){
			}else if(commandServer == COMMAND_SERVER.TIME_OUT_OFFLINE){
				this.callbackAccept = ()=>{
				OfflineLogic.instance.inGameUI.HandleClickYesPopup();
			};
			}else if(commandServer==COMMAND_SERVER.NOT_ENOUGHT_CONDITION_JOIN_GAME){
				this.callbackAccept = ()=>{
				this.QuitGame();
				};
			}else if(commandServer == COMMAND_SERVER.GET_GAME_DATA_FAIL){
				this.callbackAccept = ()=>{
					ScreenManager.getInst().getGameData.GetDataFail();
				};
			}else if(commandServer == COMMAND_SERVER.RE_GET_COOKIE){
				this.callbackAccept = ()=>{
				this.ReGetCookie();
				};
			}else if(commandServer == COMMAND_SERVER.WAITTING_REJECT_VIEWER){
				this.callbackAccept = ()=>{
					ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN,LOBBY_TYPE.BATTLE);
				};
			}else if(commandServer == COMMAND_SERVER.BLOCK_USER){
				// For BLOCK_USER the in-game time counter stops as soon as the message appears,
				// before the player presses OK.
				if(CountTimeInGame.instance != null){
					CountTimeInGame.instance.isCountTime = false;
				}
				this.callbackAccept = ()=>{
					this.KickOutGame();
				};
			}else{
				this.callbackAccept = ()=>{
					this.QuitGame();
				};
			}
		}

		//function nay dung de quy ve login lay cookie moi
		public void ReGetCookie(){
			// The server connection is dropped only when an instance exists, and then the login
			// scene loads. KickOutGame below does the same two steps.
			if (PhotonServer.Instance != null) {
				PhotonServer.Instance.Disconnect();
			}
			SceneControl._instance.LoadScene(SCENE_TYPE.LOGIN_SCENE);
		}
		public void KickOutGame(){
			if (PhotonServer.Instance != null) {
				PhotonServer.Instance.Disconnect();
			}
			SceneControl._instance.LoadScene(SCENE_TYPE.LOGIN_SCENE);
		}

		/// <summary>
		/// Unlike the two methods above, this one keeps the current scene: it disconnects, hides
		/// every popup and shows the menu with LOBBY_TYPE.NONE.
		/// </summary>
		public void QuitGame(){
	 		if (PhotonServer.Instance != null) {
				PhotonServer.Instance.Disconnect();
			}
			ScreenManager.getInst().HideAllPopup();
			ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN,LOBBY_TYPE.NONE);
		}
	}
	
}
