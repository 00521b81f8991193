/*
 * In-game HUD for the fishing table. It maps each actor to one of four seat info boxes by its
 * direction relative to the main player, and lays those boxes out from the configured sitting ids.
 * It switches the visible buttons between normal, battle and viewer modes, and drives auto-shoot,
 * the treasure button, the jackpot counter and the notifications. Back handling checks open
 * overlays in priority order before asking to quit or leave the room. syncTime is re-parented
 * under this screen whenever the game screen is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ExitGames.Client.Photon;
using System.Collections.Generic;
using DG.Tweening;
namespace CytaLor
{
	public class InGameUI : BaseScreen {
		public InfoActorView[] infoActorViewArray = null;
		public GameObject actorPack;
		public ShotController shotController;
		public static InGameUI instance = null;
		public GameLogic gameLogic = null;
		public Toggle clickAutoButton = null;
		public GameObject bulletPack = null;
		public Text jackpotValue = null;
		public GameObject jackpotNormal = null;
		public BattleUI battleUI = null;
		public RoomNotifyControl roomNotify;
		public InGameNotifyController globalNofify;
		public EffectManager effectManager;
		public GameObject backBtn = null;
		public GameObject shopBtn = null;
		public MenuPanel menuPanel = null;
		public TitleNameRoomControl titleRoom = null;
		public BackGroundInGameControl backGround = null;
		public ListBtnInGame listBtnInGame;
		public SyncTimeControl syncTime;

		/// <summary>
		/// Rescales every seat info box from its current size through Converter.ScaleFollowWidth,
		/// once at startup.
		/// </summary>
		void  Start (){
			foreach(InfoActorView infoActor in infoActorViewArray){
				infoActor.GetComponent<RectTransform> ().sizeDelta = Converter.ScaleFollowWidth (infoActor.GetComponent<RectTransform> ().sizeDelta.x,infoActor.GetComponent<RectTransform> ().sizeDelta.y);
			}
		}

		/// <summary>
		/// Publishes this component as the static instance; if several exist, the last one to wake
		/// wins.
		/// </summary>
		void  Awake (){
			instance = this;
		}

		public void  SetTimeCount ( bool  isShow,   int   time = 0){
			battleUI.SetTimeCount(isShow,time);
		}

		/// <summary>
		/// Multiplies the actor's direction component-wise by the main player's direction, so the
		/// result is relative to the local player's seat. The match decides both the returned info
		/// box and the actor's rotation in 90-degree steps. If no sitting constant matches, the
		/// result is null and the rotation is left unchanged.
		/// </summary>
		public InfoActorView GetInfoActorByActor(Actor actor){
			Vector2 actorDirection = Vector2.Scale (actor.vectorDirection, MainPlayerInfo._instance.GetActorDirection());
			if (actorDirection == Config.GetInstance().CONST_SITTINGID_1) {
				actor.transform.localEulerAngles = new Vector3 (0f, 0f, -45f);
				return infoActorViewArray [0];
			} else if (actorDirection == Config.GetInstance().CONST_SITTINGID_2) {
				actor.transform.localEulerAngles = new Vector3 (0f, 0f, 45f);
				return infoActorViewArray[1];
			} else if (actorDirection == Config.GetInstance().CONST_SITTINGID_3) {
				actor.transform.localEulerAngles = new Vector3 (0f, 0f, 135f);
				return infoActorViewArray[2];
			} else if (actorDirection == Config.GetInstance().CONST_SITTINGID_4) {
				actor.transform.localEulerAngles = new Vector3 (0f, 0f, -135f);
				return infoActorViewArray[3];
			} else {
				return null;
			}
		}

		/// <summary>
		/// Acts only when the treasure function is unlocked and seat 0's box has a treasure button;
		/// seat 0 is the slot this method treats as the local player's.
		/// </summary>
		public void TurnOnOffButtonTreasure(bool isActive)
		{
			if (FishHunterApiConfig.Instance.gameData.LockFunction.IsOpenTreasure
			    && infoActorViewArray[0].btnOpenTreasure != null) {
				// The sound plays only on a hidden-to-shown change, so repeated calls with true
				// stay silent.
				if(isActive && !infoActorViewArray[0].btnOpenTreasure.gameObject.activeInHierarchy)
				{
					AudioManager.getInst ().PlayShowTreasureIconAudio ();
				}
				if(infoActorViewArray[0].btnOpenTreasure.gameObject.activeInHierarchy != isActive)
				{
					infoActorViewArray[0].btnOpenTreasure.gameObject.SetActive(isActive);
				}
			}
		}

		/// <summary>
		/// Sends an open-lucky-box request with an empty payload and covers the screen with the
		/// loading screen while the reply is pending.
		/// </summary>
		public void SendRequestOpenTreasure()
		{
			Dictionary<byte, object> dictionary = new Dictionary<byte, object> ();
			SendRequest.getInst().MST_Client_Open_Lucky_Box (dictionary);
			ScreenManager.getInst().ShowLoadingScreen ();
		}

		/// <summary>
		/// Positions each info box from its sittingId, so SetPositionUI assigns the ids before
		/// calling this.
		/// </summary>
		public void  SetInfoActorPosition (){
			for(int i = 0;i < infoActorViewArray.Length;i++){
				RectTransform infoActorRect = infoActorViewArray[i].GetComponent<RectTransform>();
				Rect infoActorWidth = infoActorRect.rect;
				// Only a box whose rect width is exactly 245 is resized through the X/Y
				// converters; boxes of any other width keep their size.
				if(infoActorWidth.width == 245 ){
					infoActorRect.sizeDelta = new Vector2 (Converter.ConvertFollowScaleX(infoActorRect.rect.width,true),Converter.ConvertFollowScaleY(infoActorRect.rect.height,true));
				}
				infoActorRect.localPosition = AppUtils.GetPositionBySittingId(infoActorViewArray[i].sittingId,Config.GetInstance().INFOBOX_POSITION);
			}
		}


		/// <summary>
		/// Copies the toggle state into the local actor's auto-shooting flag; with no local actor
		/// the toggle has no effect.
		/// </summary>
		public void  ClickAuto (){
			if(MainPlayerInfo._instance.actor == null){
				return;
			}
			if (clickAutoButton.isOn) {
				MainPlayerInfo._instance.actor.isAutoShooting = true;
			} else {
				MainPlayerInfo._instance.actor.isAutoShooting = false;
			}
		}

		public void ShowGlobalNotify (int baseRoomMoney,int rewardMoney,string nameUser,NOTIFICATION_TYPE type) {
			globalNofify.ShowInGame (baseRoomMoney,rewardMoney,nameUser,type);
		}

		public void ShowGlobalNotify(int baseRoomMoney,long roomId){
			globalNofify.ShowInGame (baseRoomMoney,roomId);
		}

		/// <summary>
		/// Hides both notification panels, resets the in-game button list, hides the viewer icon
		/// and hides the treasure button.
		/// </summary>
		public void  ResetUI (){
			roomNotify.Hide();
			globalNofify.Hide ();
			listBtnInGame.Reset();
			listBtnInGame.iconViewer.SetActive(false);
			TurnOnOffButtonTreasure(false);
		}
		/// <summary>
		/// Animates the jackpot text up to the new value through its TextNumberUpHelper, rather
		/// than setting the text directly.
		/// </summary>
		public void UpdateValueJackpot(long value){
			jackpotValue.transform.GetComponent<TextNumberUpHelper> ().IncreaseTo (value);
		}

		public void SetTitleBattle(long money,long idRoom)
		{
			titleRoom.SetTitleBattle (money,idRoom);
		}
		
		/// <summary>
		/// Clears the auto toggle, cancels the local shot, then stops shooting for every player
		/// when an actor collection exists.
		/// </summary>
		public void CancelShoot(){	
			clickAutoButton.isOn = false;
			shotController.CancelShot ();
			if (gameLogic.actorCollection != null) {
				gameLogic.actorCollection.StopShootingAllPlayer ();
			}
		}

		public void ListBtnStartGame(){
			listBtnInGame.ShowListBtnStartGame ();
		}

		/// <summary>
		/// Normal mode shows back, auto and shop; battle mode hides all three; viewer mode shows
		/// back and the viewer icon but hides auto.
		/// </summary>
		public void BtnNormalGame(){
			backBtn.SetActive (true);
			clickAutoButton.transform.gameObject.SetActive (true);
			shopBtn.SetActive (true);
			listBtnInGame.iconViewer.SetActive (false);
		}
		
		public void BtnBattleGame(){
			backBtn.SetActive (false);
			clickAutoButton.transform.gameObject.SetActive (false);
			shopBtn.SetActive (false);
			listBtnInGame.iconViewer.SetActive (false);
		}

		public void BtnViewer(){
			backBtn.SetActive (true);
			clickAutoButton.transform.gameObject.SetActive (false);
			// Shop follows the game type for viewers: hidden in battle, shown in normal, left
			// unchanged for any other type.
			if (GameLogic.instance.gameType == GAME_TYPE.BATTLE_GAME_TYPE) {
				shopBtn.SetActive (false);
			} else if (GameLogic.instance.gameType == GAME_TYPE.NORMAL_GAME_TYPE) {
				shopBtn.SetActive (true);
			}
			listBtnInGame.iconViewer.SetActive (true);
		}

		/// <summary>
		/// Requires at least four info boxes. The jackpot panel is shown for every game type except
		/// battle.
		/// </summary>
		public void SetPositionUI()
		{
			// The same Constant.scaleX value is used on all three axes and is applied below as
			// each box's localScale.
			Vector3 posBtn = new Vector3 (Constant.scaleX, Constant.scaleX, Constant.scaleX);
			if (GameLogic.instance.gameType == GAME_TYPE.BATTLE_GAME_TYPE) {
				jackpotNormal.SetActive(false);
			} else {
				jackpotNormal.SetActive(true);
			}
			// The sitting ids must be set before SetInfoActorPosition, which derives every box
			// position from them.
			infoActorViewArray [0].sittingId = Config.GetInstance ().configSetting.sitting_1_id;
			infoActorViewArray [1].sittingId = Config.GetInstance ().configSetting.sitting_2_id;
			infoActorViewArray [2].sittingId = Config.GetInstance ().configSetting.sitting_3_id;
			infoActorViewArray [3].sittingId = Config.GetInstance ().configSetting.sitting_4_id;
			
			SetInfoActorPosition ();
			
			infoActorViewArray [0].GetComponent<RectTransform> ().localScale = posBtn;
			infoActorViewArray [1].GetComponent<RectTransform> ().localScale = posBtn;
			infoActorViewArray [2].GetComponent<RectTransform> ().localScale = posBtn;
			infoActorViewArray [3].GetComponent<RectTransform> ().localScale = posBtn;
		}
		/// <summary>
		/// The loading screen is given QuitGame as its callback. syncTime is moved under this
		/// screen before GameLogic.Init runs.
		/// </summary>
		public void ShowInGameScreen () {
			ScreenManager.getInst().ShowLoadingScreen(QuitGame);
			syncTime.transform.SetParent(this.transform);
			gameLogic.Init();
		}

		/// <summary>
		/// Each check consumes the back press and returns: accept an open command popup, then let
		/// the treasure effect handle it when SetShow returns true, then close chat, then hide any
		/// other popup.
		/// </summary>
		public override void OnBack()
		{
			base.OnBack ();
			if (ScreenManager.getInst().commandPopup != null && ScreenManager.getInst().commandPopup.isShowPopup)
			{
				ScreenManager.getInst().commandPopup.ClickAccept();
				return;
			}
			if(ScreenManager.getInst().effectTreasure != null && ScreenManager.getInst().effectTreasure.SetShow())
			{
				return;
			}
			if (listBtnInGame.chatInGameManager.CheckShow()) {
				listBtnInGame.chatInGameManager.ClickBtnHide();
				return;
			}
			if (ScreenManager.getInst ().isShowPopup) {
				ScreenManager.getInst ().HideAllPopup ();
				return;
			}
			// Offline, the only choice is to quit to the menu. Online, an exit confirmation
			// appears only in a normal game or for a viewer; a seated battle player gets no
			// response.
			if (!PhotonServer.Instance.isConnect) {
				ScreenManager.getInst().ShowConfirmPopup("CONTENT_DISCONNECT", QuitGame, null, "BUTTON_ACCEPT");
			}else if ((GameLogic.instance.gameType == GAME_TYPE.NORMAL_GAME_TYPE && PhotonServer.Instance.isConnect)
			          || (gameLogic.isViewer && PhotonServer.Instance.isConnect)) {
				ScreenManager.getInst().ShowConfirmPopup("CONTENT_EXIT_ROOM", () => HandleClickYesPopup(), null, "BUTTON_ACCEPT");
			}
		}

		/// <summary>
		/// Disconnects first, then clears popups and returns to the menu with no lobby selected.
		/// </summary>
		public void QuitGame ()
		{
			PhotonServer.Instance.Disconnect();
			ScreenManager.getInst ().HideAllPopup ();
			ScreenManager.getInst ().ShowScreen (SCREEN_CODE.MENU_SCREEN, LOBBY_TYPE.NONE);
		}
		/// <summary>
		/// Asks the server to exit the game and resets the saved normal-room selection to NONE.
		/// </summary>
		public override void HandleClickYesPopup ()
		{
			base.HandleClickYesPopup ();
			GameControl.getInst().SendRequestExitGame();
			ScreenManager.getInst().menuPanel.sellectNomalRoomPopup.saveValueTestNormal = TYPE_ROOM.NONE;
		}

		public void SetTitleRoom(string name, long money,long idRoom)
		{
			titleRoom.SetTitleRoom (name, money,idRoom);
		}

		public void ClickHelp(){
			ScreenManager.getInst().ShowHelpPopup();
		}
		public void ClickBack()
		{
			OnBack ();
		}
		public void ClickShop()
		{
			ScreenManager.getInst().ShowShopPopup(STATE_SHOP.LOCK);
		}
	}
}
