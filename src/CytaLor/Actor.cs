/*
 * Drives one seated player's cannon. It keeps a private ActorProperty built in SetupProperty,
 * charges each shot through IsEnoughtMoney, and spawns pooled bullets that are also registered in
 * GameLogic.instance.listBullet. Local input arrives through Shot or ShotKeyBoard. Shots received
 * as BulletInfo go through the public CreateBulletObject overload with no charge. Update runs
 * timed auto fire for the player and randomised fire for bots, and auto targeting keeps
 * targetFish, indexTarget and endCheck between calls, so CreateBulletAutoSuitable walks the fish
 * list over several frames. SetupProperty must run before anything that reads property, and
 * SetupInfoView before UpdateInfoActor; ResetInfo clears both when the actor goes back to the
 * pool.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace CytaLor
{
    public class Actor : MonoBehaviour
    {
        /// <summary>
        /// Set to a fresh instance by SetupProperty and to null by ResetInfo; the money, gun id and
        /// bot flag used below are all read from here.
        /// </summary>
        public ActorProperty property; // thuộc lop actorproperty
        public ActorView actorView;
        public GameObject bulletPack;
        public RectTransform trans;
        /// <summary>
        /// Read by Update every frame; SetupProperty turns it on for bots, and both TurnOnOffAuto
        /// overloads keep the in-game auto toggle in step with it.
        /// </summary>
        public bool isAutoShooting = false;
        /// <summary>
        /// Firing in GAME_STATE.SPECIAL is allowed only while this is true; NORMAL state ignores
        /// it.
        /// </summary>
        public bool isShotInSpecial = true;
        /// <summary>
        /// Filled per seat by ActorCollection.CreateObject from config constants and zeroed in
        /// ResetInfo.
        /// </summary>
        public Vector2 vectorDirection;
        /// <summary>
        /// Set by ActorCollection.SetupPlayer once this actor has been moved relative to the local
        /// player's seat, so that move happens once per actor life.
        /// </summary>
        public bool isReChangePosititionBySittingId = false;
        
        /// <summary>
        /// Player auto-fire timer, advanced by deltaTime and then replaced by the value
        /// ModeController.ShotAuto returns.
        /// </summary>
        private float timeCount = 0.0f; // đếm thời gian hiện tại
        /// <summary>
        /// Bot timer, reset to 0 whenever it reaches timeAIShooting.
        /// </summary>
        private float timeCountAI = 0.0f; // đếm thời gian bắn AI
        /// <summary>
        /// Starts at 0, so a bot fires on its first eligible frame and then waits a random interval
        /// after each shot.
        /// </summary>
        private float timeAIShooting = 0.0f; // đếm thời gian mà AI bắn sau mỗi lần
        private float timeChangeGun = 0.0f;  

        /// <summary>
        /// Fish chosen by CreateBulletAutoSuitable, kept across calls until NextTargetFish or a
        /// stopped fish clears it.
        /// </summary>
        private Fish targetFish;
        /// <summary>
        /// Index into GameLogic.instance.listFish currently being considered; NextTargetFish wraps
        /// it back to 0.
        /// </summary>
        private int indexTarget = 0;        
        /// <summary>
        /// Becomes true after the scan has wrapped once; from then on a fish whose suitable gun
        /// differs from the current one is no longer passed over.
        /// </summary>
        private bool endCheck = false;
        private bool lastStateAuto = false;
		/// <summary>
		/// State of the two-call pause and resume done by the parameterless TurnOnOffAuto.
		/// </summary>
		private AUTO_STATE autoState = AUTO_STATE.NONE;

        public void SetupProperty(ActorProperty property)
        {
            // Builds a new ActorProperty from the passed fields instead of keeping the caller's
            // reference.
            this.property = new ActorProperty(property.actorName, property.nickName,
                property.money, property.battleMoney, property.peerId, property.sittingId, property.currentGunID,
                property.currentLevel, property.currentExp, property.vipPoint,
                property.avatarID, property.earnedBattleMoney, property.isBoot,property.viewerType);
            isShotInSpecial = true;
            // Bots start in auto mode; for a human player the current isAutoShooting value is left
            // unchanged.
            if (property.isBoot)
            {
                isAutoShooting = true;
            }
        }

        public void SetupInfoView(InfoActorView infoActorView)
        {
            // Requires property to be set already, because vip points and avatar id are read from
            // it.
            this.actorView.infoActorView = infoActorView;
            this.actorView.infoActorView.gameObject.SetActive(true);
            this.actorView.infoActorView.SetVip(property.vipPoint);
            this.actorView.SetAvatar(property.avatarID);
            infoActorView.TurnOnOffButtonChangeGun(true);

            // Battle games hide the level progress panel; every other game type shows it.
            if (GameLogic.instance.gameType == GAME_TYPE.BATTLE_GAME_TYPE)
            {
                this.actorView.infoActorView.progressContent.SetActive(false);
            }
            else
            {
                this.actorView.infoActorView.progressContent.SetActive(true);
            }
        }

        /// <summary>tạo đạn <summary>
        /// <param name="mousePosion"></param>
        private void CreateBulletObject(Vector3 mousePosion)
        {
            // Local shot: the direction is split into sign flags and a slope. With the cannon at
            // (0,0) and the target at (3,-4), velocityY becomes -1, velocityX becomes 1, and value
            // is abs(ConvertFollowScaleY(-4)) divided by abs(ConvertFollowScaleX(3)), i.e. the
            // converted vertical offset over the converted horizontal one.
            float mouse_x = mousePosion.x;
            float mouse_y = mousePosion.y;

            float position_x, position_y;
            (position_x, position_y) = (trans.position.x, trans.position.y);

            // The gun sound for the current gun id plays before the bullet is spawned.
            SetAudioByGunId();

            int velocityX = 1;
            int velocityY = 1;
            var velocityXConvert = Converter.ConvertFollowScaleY(mouse_y - position_y);
            var velocityYConvert = Converter.ConvertFollowScaleX(mouse_x - position_x);            
            var value = Mathf.Abs(velocityXConvert) / Mathf.Abs(velocityYConvert);

            // A target exactly level with, or exactly in line with, the cannon counts as the
            // positive direction.
            if (mouse_y < position_y)
                velocityY = -1;
            else velocityY = 1;
            if (mouse_x < position_x)
                velocityX = -1;
            else velocityX = 1;

            // The bullet is spawned at the cannon's local position under bulletPack and added to
            // GameLogic's bullet list before Init, so it is tracked from the start.
            GameObject gun = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.bullet, bulletPack.transform, trans.localPosition);
            GameLogic.instance.listBullet.Add(gun.GetComponent<Bullet>());

            // Local bullets carry this actor's seat id, the current server time as their creation
            // time, an empty bullet id and the bot flag.
            gun.GetComponent<Bullet>().Init(property.sittingId, property.currentGunID, value, velocityX, velocityY, (long)GameControl.getInst().GetCurrentTimeServer(),string.Empty,property.isBoot);
            actorView.PlayTweenScaleGun();
        }

        public void CreateBulletObject(BulletInfo info)
        {
            // Replays a shot described by a BulletInfo; ChangeDirection runs first, so the
            // velocities read below are the adjusted ones.
            SetAudioByGunId();
            info.ChangeDirection();
            GameObject gun = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.bullet, bulletPack.transform, trans.localPosition);
            GameLogic.instance.listBullet.Add(gun.GetComponent<Bullet>());

            // Any component that is not greater than zero, zero included, gives -1. Velocities
            // (-2, 4) yield velocityX -1, velocityY 1 and value 2.
            int velocityX = info.velocityX > 0.0f ? 1 : -1;
            int velocityY = info.velocityY > 0.0f ? 1 : -1;
            float value = Mathf.Abs(info.velocityY / info.velocityX);
            
            // Sitting id -1 plus the info's creation time and bulletId mark the bullet as
            // received. The bot flag is false, and no money is checked or deducted on this path.
            gun.GetComponent<Bullet>().Init(-1, property.currentGunID, value, velocityX, velocityY, (long)info.GetCreateTime(), info.bulletId,false);
            Vector2 bulletDirection = new Vector2(info.velocityX, info.velocityY).normalized;
            // The gun turns along the normalised bullet velocity rather than toward the mouse.
            actorView.GunLookAt(bulletDirection);
            actorView.PlayTweenScaleGun();
        }

        public void Shot()
        {
            // Manual shots are ignored while the treasure effect or any popup reports as showing.
            if (ScreenManager.getInst().effectTreasure.SetShow() || ScreenManager.getInst().isShowPopup)
                return;

            // NORMAL state always allows firing, SPECIAL only while isShotInSpecial is true, and
            // every other state never does.
            bool canFire = (isShotInSpecial && (GameLogic.instance.gameState == GAME_STATE.SPECIAL)) ||
                ((GameLogic.instance.gameState == GAME_STATE.NORMAL));
            // Because of short-circuiting, IsEnoughtMoney (which also deducts the cost for the
            // local player) runs only when firing is allowed. A blocked shot therefore costs
            // nothing and still enters this branch.
            if (!canFire || IsEnoughtMoney(GetMoney()))
            {                
                if (canFire)
                {
                    actorView.GunLookAt();
                    CreateBulletObject(Camera.main.ScreenToWorldPoint((Input.mousePosition)));
                    CountTimeInGame.instance.OnAction();
                }

                // Reached both after a shot and when firing was blocked; the toast appears only
                // when the block came from SPECIAL state.
                if ((!isShotInSpecial) && (GameLogic.instance.gameState == GAME_STATE.SPECIAL))
                {
                    ScreenManager.getInst().ShowToastPopup("NOT_ENOUGH_CONDITION");
                }
            }
            else
            {
                // Running out of money in a normal game shows a popup offering the shop or exit;
                // in battle games the shot is simply dropped.
                if (GameLogic.instance.gameType == GAME_TYPE.NORMAL_GAME_TYPE)
                {
                    ScreenManager.getInst().ShowOnlinePopup(10f, "NOT_ENOUGH_MONEY", "BUTTON_BUY", ONLINE_POPUP_STATE.HAVE_CHOOSE,
                                    InGameUI.instance.ClickShop, GameControl.getInst().SendRequestExitGame,COMMAND_SERVER.NONE);
                }
                else
                {
                    return;
                }
            }

        }

        /// <summary>
        /// Cost check for the current gun. An id matching no configured gun costs 0, so it passes
        /// whenever money is at least 0. The base cost is multiplied by the room multiplier: cost
        /// 10 with multiBaseMoney 5 needs 50, so money 40 fails and 50 passes. On success, the cost
        /// is taken from MainPlayerInfo gem only when this actor is the local player; property
        /// money is not touched.
        /// </summary>
        public bool IsEnoughtMoney(long money)
        {
            long needMoney = 0;
            if (property.currentGunID == Config.GetInstance().configSetting.gun_id_1)
            {                
                needMoney = Config.GetInstance().configSetting.gun_id_1_money;
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_2)
            {                
                needMoney = Config.GetInstance().configSetting.gun_id_2_money;
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_3)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_3_money;
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_4)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_4_money;
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_5)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_5_money;
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_6)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_6_money;
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_7)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_7_money;
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_special)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_special_money;
            }

            needMoney *= GameLogic.instance.roomProperty.multiBaseMoney;
            if (needMoney <= money)
            {
                if (MainPlayerInfo._instance.GetActorId() == property.peerId)
                    MainPlayerInfo._instance.gem -= needMoney;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same cost table and deduction as the one-argument overload, but for the given
        /// gun id instead of the current one.
        /// </summary>
        public bool IsEnoughtMoney(long money,int gunId) //check gun co du tien hay ko ?
        {
            long needMoney = 0;
            if (gunId == Config.GetInstance().configSetting.gun_id_1)
            {
                
                needMoney = Config.GetInstance().configSetting.gun_id_1_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_2)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_2_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_3)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_3_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_4)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_4_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_5)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_5_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_6)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_6_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_7)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_7_money;
            }
            else if (gunId == Config.GetInstance().configSetting.gun_id_special)
            {
                needMoney = Config.GetInstance().configSetting.gun_id_special_money;
            }

            needMoney *= GameLogic.instance.roomProperty.multiBaseMoney;
            if (needMoney <= money)
            {
                if (MainPlayerInfo._instance.GetActorId() == property.peerId)                
                    MainPlayerInfo._instance.gem -= needMoney;
                return true;
            }
            return false;
        }

        public void ShotKeyBoard()
        {
            // Unlike Shot, money is checked before the game state and there is no popup guard, so
            // the charge runs on every call that can pay.
            if (IsEnoughtMoney(GetMoney()))
            {

                if ((isShotInSpecial && (GameLogic.instance.gameState == GAME_STATE.SPECIAL)) ||
                    ((GameLogic.instance.gameState == GAME_STATE.NORMAL)))
                {
                    // Aims at the gun barrel's own world position, so the direction follows
                    // wherever the barrel currently points.
                    CreateBulletObject(this.actorView.gunBarrel.transform.position);
                    CountTimeInGame.instance.OnAction();
                }

                if ((!isShotInSpecial) && (GameLogic.instance.gameState == GAME_STATE.SPECIAL))
                {
                    ScreenManager.getInst().ShowToastPopup("NOT_ENOUGH_CONDITION");
                }
            }
            else
            {
                if (GameLogic.instance.gameType == GAME_TYPE.NORMAL_GAME_TYPE)
                {
                    ScreenManager.getInst().ShowOnlinePopup(10f, "NOT_ENOUGH_MONEY", "BUTTON_BUY", ONLINE_POPUP_STATE.HAVE_CHOOSE,
                                    InGameUI.instance.ClickShop, GameControl.getInst().SendRequestExitGame,COMMAND_SERVER.NONE);
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Fixed table from fish type to gun id. Types 1 to 16 are listed and any other type maps
        /// to 1; for example, fish type 8 gives 5 and 16 gives 8.
        /// </summary>
        private int GetGunIdSuitable(int fishType)
        {
            switch (fishType)
            {
                case 1:
                    return 2;
                case 2:
                    return 3;
                case 3:
                    return 1;
                case 4:
                    return 2;
                case 5:
                    return 6;
                case 6:
                    return 3;
                case 7:
                    return 6;
                case 8:
                    return 5;
                case 9:
                    return 6;
                case 10:
                    return 7;
                case 11:
                    return 7;
                case 12:
                    return 6;
                case 13:
                    return 7;
                case 14:
                    return 7;
                case 15:
                    return 7;
                case 16:
                    return 8;        
                default:
                    return 1;
            }
        }
       

        private void OpenShop()
        {
            // Closes the online popup before opening the shop on its unlock tab.
            ScreenManager.getInst().HideOnlinePopup();
            ScreenManager.getInst().ShowShopPopup(STATE_SHOP.UNLOCK);
        }

        private void ExitGame()
        {
            GameControl.getInst().SendRequestExitGame();
        }

        /// <summary>
        /// Guns 1 and 2 share one shot clip, 3 and 4 another, 5 to 7 a third, and the special gun
        /// has its own; an id matching none of them plays nothing.
        /// </summary>
        private void SetAudioByGunId()
        {
            if (property.currentGunID == Config.GetInstance().configSetting.gun_id_1)
            {
                AudioManager.getInst().PlayGunShootAudio123();
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_2)
            {
                AudioManager.getInst().PlayGunShootAudio123();
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_3)
            {
                AudioManager.getInst().PlayGunShootAudio456();
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_4)
            {
                AudioManager.getInst().PlayGunShootAudio456();
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_5)
            {
                AudioManager.getInst().PlayGunShootAudio7();
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_6)
            {
                AudioManager.getInst().PlayGunShootAudio7();
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_7)
            {
                AudioManager.getInst().PlayGunShootAudio7();
            }
            else if (property.currentGunID == Config.GetInstance().configSetting.gun_id_special)
            {
                AudioManager.getInst().PlayGunShootAudio8();
            }
        }

        #region Auto Shooting

        /// <summary>
        /// Fires one auto shot at most, at the first fish in list order that is above the cannon in
        /// world space and inside the canvas in local space.
        /// </summary>
        public void CreateBulletAuto()
        {
            // The gem value is saved because IsEnoughtMoney deducts up front; it is put back if no
            // fish ends up being shot.
            var currentMoney = GetMoney();
            var gemBefore = MainPlayerInfo._instance.gem;
            //kiem tra tien truoc khi ban
            if (IsEnoughtMoney(currentMoney))
            {
                var listFish = GameLogic.instance.listFish;
                if (listFish != null && listFish.Count > 0)
                {
                    for (int i = 0; i < listFish.Count; i++)
                    {
                        var position_x = listFish[i].rectTransform.localPosition.x;
                        var position_y = listFish[i].rectTransform.localPosition.y;
                        // Only fish above the cannon and inside the canvas bounds (bounds in local
                        // coordinates) are considered.
                        if (listFish[i].rectTransform.position.y > this.gameObject.transform.position.y)
                        {
                            if ((position_x >= -Constant.canvasWidth / 2f) && (position_x <= Constant.canvasWidth / 2f) && (position_y >= -Constant.canvasHeight / 2f && (position_y <= Constant.canvasHeight / 2f)))
                            {
                                // Distance is measured between cannon and fish in local
                                // coordinates.
                                var distance = this.transform.localPosition
                                    - listFish[i].rectTransform.localPosition;
                                var magnitude = distance.magnitude;
                                // Fish closer than 300 local units are shot where they are now;
                                // farther ones are shot at a predicted position.
                                if (magnitude < 300)
                                {
                                    var mouseWorldCenter = listFish[i].rectTransform.position;
                                    var normalized = (mouseWorldCenter - this.trans.position).normalized;
                                    // LookRotation with Vector3.forward as the forward axis turns
                                    // the cannon so that its up axis points at the target.
                                    this.transform.rotation = Quaternion.LookRotation(Vector3.forward, normalized);
                                    CreateBulletObject(mouseWorldCenter);
                                }
                                else
                                {
                                    // Elapsed seconds are (server now minus fish creation plus
                                    // 550) / 1000. A fish created at 2000 with now at 5000 gives
                                    // 3.55, so it is aimed where its path puts it 550 ms ahead.
                                    var mouseWorldCenter = listFish[i].GetPositionByTime(((long)GameLogic.instance.curTimeServer - (long)listFish[i].startTimeCreated + 550) / 1000f);
                                    var normalized = (mouseWorldCenter - this.trans.position).normalized;
                                    this.transform.rotation = Quaternion.LookRotation(Vector3.forward, normalized);
                                    CreateBulletObject(mouseWorldCenter);
                                }

                                // Only the first qualifying fish is shot; returning here also
                                // skips the gem restore below.
                                return;
                            }
                        }

                    }
                }
                // No fish qualified, so the charge taken by IsEnoughtMoney is undone.
                MainPlayerInfo._instance.gem = gemBefore;

            }
            else
            {
                // Only the local player has auto switched off and sees the buy popup; a bot that
                // cannot pay simply skips the shot.
                if(this.property.peerId == MainPlayerInfo._instance.id)
                {
                    TurnOnOffAuto(false);
                    ScreenManager.getInst().ShowOnlinePopup(10f, "NOT_ENOUGH_MONEY", "BUTTON_BUY",
                                                  ONLINE_POPUP_STATE.HAVE_CHOOSE, InGameUI.instance.ClickShop, GameControl.getInst().SendRequestExitGame, COMMAND_SERVER.NONE);
                }

            }
        }
        
        //bat tat trang thai auto shooting
        public void TurnOnOffAuto(bool state)
		{
            // The flag and the UI toggle are set together so they stay in step.
            isAutoShooting = state;
            GameLogic.instance.inGameUI.clickAutoButton.isOn = state;
        }

		/// <summary>
		/// Pause and resume in two calls. The first call, in NONE, records whether auto was on and
		/// switches it off; the next call restores that recorded state and goes back to NONE. While
		/// a popup or the treasure effect is showing, the resume call returns early and keeps the
		/// wait state, so a later call can retry.
		/// </summary>
		public void TurnOnOffAuto()
		{		
			var isAuto = this.isAutoShooting;
			
			if (autoState == AUTO_STATE.NONE)
			{			
				if (isAuto)
					autoState = AUTO_STATE.WAIT_AUTO;
				else
					autoState = AUTO_STATE.WAIT_NOT_AUTO;

				isAutoShooting = false;
                GameLogic.instance.inGameUI.clickAutoButton.isOn = false;
            }
			else
			{               
				if (ScreenManager.getInst().isShowPopup || ScreenManager.getInst().effectTreasure.SetShow() || autoState == AUTO_STATE.NONE)
					return;

				if (autoState == AUTO_STATE.WAIT_AUTO)
				{
					isAutoShooting = true;
                    GameLogic.instance.inGameUI.clickAutoButton.isOn = true;
                }
				else
				{
					isAutoShooting = false;
                    GameLogic.instance.inGameUI.clickAutoButton.isOn = false;
                }

				autoState = AUTO_STATE.NONE;
			}
		}
      

        /// <summary>
        /// Targeted auto fire. In SPECIAL state it shoots the first on-canvas fish at its current
        /// position without calling IsEnoughtMoney. Otherwise it handles at most one fish per call,
        /// stepping through listFish with indexTarget and switching to the gun that suits the fish
        /// before firing.
        /// </summary>
        public void CreateBulletAutoSuitable()
        {
            // Read once before the scan; the money check below compares against this value.
            var currentMoney = GetMoney();
            var listFish = GameLogic.instance.listFish;
            if (listFish != null && listFish.Count > 0)
            {
                if (GameLogic.instance.gameState == GAME_STATE.SPECIAL)
                {
                    for (int i = 0; i < listFish.Count; i++)
                    {
                        var position_x = listFish[i].rectTransform.localPosition.x;
                        var position_y = listFish[i].rectTransform.localPosition.y;
                        if ((position_x >= -Constant.canvasWidth / 2f) && (position_x <= Constant.canvasWidth / 2f) && (position_y >= -Constant.canvasHeight / 2f && (position_y <= Constant.canvasHeight / 2f)))
                        {
                            var mouseWorldCenter = listFish[i].rectTransform.position;
                            var normalized = (mouseWorldCenter - this.trans.position).normalized;
                            this.transform.rotation = Quaternion.LookRotation(Vector3.forward, normalized);
                            CreateBulletObject(mouseWorldCenter);
                            return;
                        }

                    }
                }
                else
                {
                    // Only indexes inside the list are handled here. Otherwise the call just
                    // advances or wraps the index.
                    if (indexTarget < listFish.Count)
                    {
                        // A held fish that can no longer move is dropped, and the scan restarts
                        // from index 0, again passing over fish that need a different gun.
                        if (targetFish != null && targetFish.canMove == false)
                        {
                            targetFish = null;
                            indexTarget = 0;
                            endCheck = false;
                        }
                        // bắn target fish
                        if (targetFish == null || listFish[indexTarget] == targetFish && targetFish.canMove == true)
                        {
                            targetFish = listFish[indexTarget];
                            
                            // select gun id target fish                           
                            if (targetFish.fishType > 1000)
                            {
                                NextTargetFish();
                                return;
                            }
                            var gunIdTouchFish = GetGunIdSuitable(targetFish.fishType);

                            // Before the scan has wrapped, a fish needing a different gun is
                            // passed over in favour of one the current gun already suits.
                            if (gunIdTouchFish != property.currentGunID)
                            {                                
                                if(!endCheck)
                                {
                                    NextTargetFish();
                                    return;
                                }
                                endCheck = true;
                            }

                            // Cost is checked for the gun the fish needs, not the current gun; for
                            // the local player the cost is also deducted here.
                            if (IsEnoughtMoney(currentMoney, gunIdTouchFish))
                            {
                                var position_x = targetFish.rectTransform.localPosition.x;
                                var position_y = targetFish.rectTransform.localPosition.y;
                                if ((position_x >= -Constant.canvasWidth / 2f) && (position_x <= Constant.canvasWidth / 2f) && 
                                    (position_y >= -Constant.canvasHeight / 2f && (position_y <= Constant.canvasHeight / 2f)))
                                {
                                    // A gun mismatch only requests a gun change on this call; the
                                    // shot comes on a later call once currentGunID matches.
                                    if (gunIdTouchFish != property.currentGunID)
                                    {
                                        var numb = gunIdTouchFish - property.currentGunID;
                                        if (property.currentGunID < gunIdTouchFish)
                                        {                      
                                            
                                            // The flag passed is whether 7 - numb > numb. With
                                            // current gun 2 and needed gun 5, numb is 3 and 4 > 3,
                                            // so it is true.
                                            GameLogic.instance.inGameControl.ChangeGunButtonClick(7  - numb > numb);                                            
                                        }                                          
                                        else
                                        {                                            
                                            // numb is negative here. Current 6 with needed 2 gives
                                            // numb -4 and 4 > 3, so true; current 3 with needed 2
                                            // gives 1 > 6, so false.
                                            GameLogic.instance.inGameControl.ChangeGunButtonClick(-numb > 7 + numb);                                            
                                        }
                                    }
                                    else
                                    {
                                        // Uses the same 550 ms lead as CreateBulletAuto, so the
                                        // fish is aimed at its predicted position.
                                        var mouseWorldCenter = targetFish.GetPositionByTime(((long)GameLogic.instance.curTimeServer - (long)targetFish.startTimeCreated + 550) / 1000f);
                                        var normalized = ( mouseWorldCenter - this.trans.position).normalized;
                                        this.transform.rotation = Quaternion.LookRotation(Vector3.forward, normalized);
                                        CreateBulletObject(mouseWorldCenter);
                                    }
                                    
                                    return;                               
                                }
                                else // ngoài màn hình le? thì tìm con khác
                                {
                                    NextTargetFish();
                                }
                                
                            }
                            else
                            {
                                // neu khong du tien thi chuyen sang chan dat
                                NextTargetFish();

                            }
                        }
                        else
                        {
                            // The held fish is no longer at indexTarget or has stopped, so the
                            // scan advances.
                            NextTargetFish();
                        }
                    }
                    else {
                        // indexTarget is past the end of the list, for example after fish were
                        // removed, so NextTargetFish wraps it.
                        NextTargetFish(); }
                 }
            
            }
            
        }

        // chon doi tuong fish tiep
        private void NextTargetFish()
        {
            // Advances the index. At the end of the list it wraps to 0 and sets endCheck, which
            // stays set until the held fish is dropped.
            var listFish = GameLogic.instance.listFish;
            // With an empty list, Count - 1 is -1, so this branch is skipped and the index wraps
            // to 0 with endCheck set.
            if (indexTarget < listFish.Count - 1)
            {
                indexTarget++;
                targetFish = null;
            }
            else
            {
                indexTarget = 0;
                targetFish = null;
                endCheck = true;
            }
        }
        #endregion
        /// <summary>thay đạn<summary>
        /// <param name="gunId"></param>
        public void ChangeGunType(int gunId)
        {
            // Image and id change together. The special gun plays its own change sound and all
            // other guns play the common one.
            actorView.ChangeGunImage(gunId);
            property.currentGunID = gunId;            
            if (gunId != Config.GetInstance().configSetting.gun_id_special)
            {
                AudioManager.getInst().PlayChangeGunAudio();
            }
            else
            {
                AudioManager.getInst().PlayChangeGunAudioFree();
            }
        }

        void Update()
        {
            // bắn auto
            if (isAutoShooting && property.isBoot == false)
            {
                // Human auto fire. ModeController.ShotAuto receives the accumulated time and both
                // auto routines, and its return value becomes the new timer.
                if ((isShotInSpecial && (GameLogic.instance.gameState == GAME_STATE.SPECIAL)) ||
                    ((GameLogic.instance.gameState == GAME_STATE.NORMAL)))
                {
                    timeCount += Time.deltaTime;
                    timeCount = ModeController.instance.ShotAuto(timeCount, CreateBulletAuto, CreateBulletAutoSuitable);
                }
                // Shown every frame while auto is on in SPECIAL state without permission, except
                // in boot builds.
                if (!isShotInSpecial && GameLogic.instance.gameState == GAME_STATE.SPECIAL && !Config.isBuildBoot)
                {                    
                    ScreenManager.getInst().ShowToastPopup("NOT_ENOUGH_CONDITION");
                }
            }
            
            // AI bắn
            if (property.isBoot && isAutoShooting && GameLogic.instance.gameState == GAME_STATE.NORMAL)
            {
                // Bots fire only in NORMAL state, and a new interval is drawn after each shot.
                timeCountAI += Time.deltaTime;
                if (timeCountAI >= timeAIShooting)
                {
                    timeCountAI = 0.0f;
                    CreateBulletAuto();
                    // The bounds are scaled to milliseconds for Random.Range and the result is
                    // scaled back: with 1 and 3 configured, a draw of 1742 gives 1.742 s.
                    timeAIShooting = UnityEngine.Random.Range(Config.GetInstance().MIN_TIME_AI_SHOOTING * 1000.0f, Config.GetInstance().MAX_TIME_AI_SHOOTING * 1000.0f) / 1000.0f;
                }
            }
        }

        /// <summary>
        /// Normal games use money; every other game type uses battleMoney.
        /// </summary>
        public long GetMoney()
        {
            if (GameLogic.instance.gameType == GAME_TYPE.NORMAL_GAME_TYPE)
                return property.money;
            return property.battleMoney;
        }

        /// <summary>
        /// Writes the same field GetMoney reads, and in normal games also mirrors the value into
        /// the local player's gem. The money view is updated in both modes.
        /// </summary>
        public void SetMoney(long money)
        {
            if (GameLogic.instance.gameType == GAME_TYPE.NORMAL_GAME_TYPE)
            {
                property.money = money;
                if (property.peerId == MainPlayerInfo._instance.id)
                {
                    MainPlayerInfo._instance.gem = money;
                }
            }
            else
            {
                property.battleMoney = money;
            }
            actorView.UpdateMoneyView(money);
        }

        public void UpdateInfoActor(long money, bool isMe)
        {
            // Needs infoActorView set by SetupInfoView. ChangeGunType reapplies the current gun,
            // which refreshes its image and plays its change sound.
            actorView.UpdateMoneyView(money);

            actorView.infoActorView.UpdateNamePlayer(property.nickName);
            ChangeGunType(property.currentGunID);           
        }

        public void ResetInfo()
        {
            // Prepares the pooled actor for reuse. Timers and flags go back to their start values
            // and property and the info view are cleared, so SetupProperty and SetupInfoView must
            // run again before the actor is used.
            isAutoShooting = false;
            timeCount = timeCountAI = timeAIShooting = 0.0f;
            property = null;
            vectorDirection = Vector2.zero;
            isReChangePosititionBySittingId = false;
            lastStateAuto = false;
            // The info view is hidden before its reference is dropped.
            actorView.infoActorView.gameObject.SetActive(false);
            actorView.fireGun.Hide();            
            actorView.infoActorView = null;
            isShotInSpecial = true;
            actorView.animationChangeGun.Reset();

        }
    }
}
