/*
 * Client-side controller for a fishing room: it owns the actor, bullet and fish collections and
 * the main actor, and turns server events (room entry, resync, fish spawns, kills, jackpots,
 * electric fish, double reward, chat, targeting, leave) into collection changes and calls to UI,
 * audio, touch and pooling singletons. The constructor needs those singletons and the
 * InGameManager fish container to exist, and attaches a FishTimer that is handed the fish
 * collection. HandleCreateInGame sets mainActor, most handlers then read it, and the leave and
 * offline handlers null it. Special fish are told apart by fishType: 101 electric, 102 double,
 * 1000 and above jackpot.
 */
using UnityEngine;
using ObroTor;

namespace ObroTor
{
    public class BancaGameLogic
    {
        /// <summary>
        /// Set by HandleCreateInGame and passed on to the in-game panel.
        /// </summary>
        public RoomProperties roomProperties;
        public ActorCollection actorCollection;
        public BulletCollection bulletCollection;
        public FishCollection fishCollection;
        /// <summary>
        /// FishTimer component on the fish container; set in AddFishTimer, then cleared and nulled
        /// by RemoveFishTimer when leaving the room.
        /// </summary>
        private FishTimer fishTimer;

        private ObroTorCountTimeInGame countTimeInGame;

        /// <summary>
        /// The main actor is also an entry in actorCollection, so RemoveAllPlayer disposes it too;
        /// the callers then rebuild this field or set it to null.
        /// </summary>
        public MainActor mainActor;

        /// <summary>
        /// True after a double fish is created and false once it is cleared; while true, kills and
        /// jackpots by the main actor also trigger the lucky energy effect.
        /// </summary>
        private bool isTurnDoubleFish = false;

        /// <summary>
        /// Main logic banca của client. Coi nó là class quản lý các object của banca và game client side. 
        /// Nó tất tả nhưng người quản lý việc tạo các sự kiện đến UI client side
        /// </summary>
        public BancaGameLogic()
        {
            //1. tạo object pooling
            ObjectPoolManager.Inst.CreateObjectPoolInGame();

            //2. Override
            actorCollection = new ActorCollection(this);
            // The collections must exist before AddFishTimer runs at the end of the constructor,
            // because it hands fishCollection to the timer.
            bulletCollection = new BulletCollection(this);
            fishCollection = new FishCollection(this);

            // countTimeInGame
            countTimeInGame = ObroTorCountTimeInGame._instance.Setup(this);

            //3 lighting manager
            LightingManager.Instance.SetUp(this);

            // Add Timer cho FishColletion Update move in fishColletion
            AddFishTimer();
        }

        #region HANDLE INGAME
        /// <summary>
        /// Hàm dùng để tạo cá
        /// </summary>
        /// <param name="fishPropertiesStringArray"></param>
        public void HandleCreateFish(string[] fishPropertiesStringArray)
        {
            // kiem tra xem co fish thi chay
            if (fishPropertiesStringArray.Length == 0)
                return;

            FishProperties[] fishPropertiesArray = new FishProperties[fishPropertiesStringArray.Length];
            // danh dau toan bo ca trong room
            for (int i = 0; i < fishPropertiesStringArray.Length; i++)
            {
                fishPropertiesArray[i] = new FishProperties(fishPropertiesStringArray[i]);
                // An incoming electric fish (type 101) first removes every electric fish already
                // in the room; the inner loop runs backwards because KillFish removes from the
                // list.
                if (fishPropertiesArray[i].fishType == 101)
                {
                    // Kill all Electric Fish
                    for (int j = fishCollection.Count - 1; j >= 0; j--)
                    {
                        if (fishCollection[j].fishProperties.fishType == 101)
                        {
                            fishCollection.KillFish(fishCollection[j].fishProperties.fishId);
                        }
                    }
                }
            }

            // A fish id that already exists is skipped, and later entries in the same batch are
            // still created.
            fishCollection.CreateFishByFishPropertiesArray(fishPropertiesArray);
        }

        /// <summary>
        /// Only fish of type exactly 1000 are removed before the new jackpot is created; CreateFish
        /// returns false without adding anything if the new id already exists.
        /// </summary>
        public void HandleCreateJackpot(string fishPropertiesString)
        {
            // RemoveListFishRedundancy
            for (int i = fishCollection.Count - 1; i >= 0; i--)
            {
                if (fishCollection[i].fishProperties.fishType == 1000)
                {
                    fishCollection.KillFish(fishCollection[i].fishProperties.fishId);
                }
            }

            //// Tạo Jackpot
            FishProperties fishProperties = new FishProperties(fishPropertiesString);
            fishCollection.CreateFish(fishProperties);
        }

        /// <summary>
        /// Same replace pattern for type 102, then the double turn is switched on and the X2 energy
        /// bar and shining effect are reset.
        /// </summary>
        public void HandleCreateDoubleFish(string fishPropertiesString, int timeLiveDoubleFish)
        {
            // RemoveListFishRedundancy
            for (int i = fishCollection.Count - 1; i >= 0; i--)
            {
                if (fishCollection[i].fishProperties.fishType == 102)
                {
                    fishCollection.KillFish(fishCollection[i].fishProperties.fishId);
                }
            }

            FishProperties fishProperties = new FishProperties(fishPropertiesString);

            // The X2 box is shown only to a seated player, not to a viewer.
            if (mainActor.ActorProperties.isViewer == false)
                UIManager.Instance.InGamePanel.ShowBoxX2(timeLiveDoubleFish);

            UpdateTurnDoubleFish(true);

            //// Create Fish 
            fishCollection.CreateFish(fishProperties);

            UIManager.Instance.InGamePanel.UpdateEnergyX2(0f);
            UIManager.Instance.InGamePanel.ActiveShiningEffect(false);
        }

        /// <summary>
        /// The killer's balance is updated even when the fish is no longer known locally;
        /// everything after the fish lookup is skipped in that case.
        /// </summary>
        public void HandleKillFish(int killedFishId, int playerId, long playerMoney, long fishValue)
        {
            //dam bao phai co actor roi moi viet tiep vao.
            Actor actor = actorCollection.GetActorByPlayerId(playerId);
            if (actor != null)
                actor.SetInGameBalance(playerMoney);

            Fish mFishKilled = fishCollection.GetFishById(killedFishId); // ID con ca vua trung dan
            if (mFishKilled == null)
                return;

            mFishKilled.SetFishDie();

            //Show coin
            if (actor != null)
            {
                // Coins fly toward the killer's UI position, so they are shown only when that
                // actor is in the room.
                Vector3 target = actor.actorUI.gameObject.transform.position;
                mFishKilled.ShowCoin(target);
            }

            if (mFishKilled.GetTransform() != null)
            {
                ScoreUI killUIScore = ObjectPoolManager.Inst.GetScoreObject(InGameManager.Instance.LightingContainerObject).
                    GetComponent<ScoreUI>();

                killUIScore.Show(mFishKilled.GetTransform().position, fishValue);

                if (mFishKilled.GetTransform().gameObject == TouchManager.instance.GetFishTarget())
                {
                    TouchManager.instance.ClearFishTarget();
                }
            }

            if (mFishKilled.fishProperties != null)
            {
                // Types 15 and above get the big-fish explosion and big-win sound; for example
                // fishType 20 with fishValue 500 calls EffectKillBigFish(500) on the killer.
                if (mFishKilled.fishProperties.fishType >= 15)
                {
                    if (actor != null)
                        actor.EffectKillBigFish(fishValue);

                    mFishKilled.ShowBoomBigFish();
                    AudioManager.Instance.PlayBigWin();

                }
            }

            // EffectkILL in UI trường hơp 2x đang có hiệu lực
            if (isTurnDoubleFish && playerId == mainActor.ActorProperties.peerId && mFishKilled.GetTransform() != null)
            {
                UIManager.Instance.InGamePanel.EffectLuckyEnergy(mFishKilled.GetTransform().position);
            }
        }

        /// <summary>
        /// The jackpot fish is taken as the first fish with fishType 1000 or more, so one must be
        /// in fishCollection when this runs; the balance and jackpot effect on the actor are
        /// applied before that lookup.
        /// </summary>
        public void HandleTakeJackpot(int playerId, long playerMoney, long jackpotValue)
        {
            //dam bao phai co actor roi moi viet tiep vao
            Actor actor = actorCollection.GetActorByPlayerId(playerId);
            if (actor != null)
            {
                actor.SetInGameBalance(playerMoney);
                actor.actorUI.ShowEffectKillJackpot();
            }

            // tìm ca jackpot
            Fish fish = fishCollection.FindJackpotFish();

            fish.SetFishDie();
            if (actor != null)
            {
                Vector3 target = actor.actorUI.gameObject.transform.position;

                //Show coin
                fish.ShowCoin(target);
            }
            fish.ShowBoom();

            ScoreUI killUIScore = ObjectPoolManager.Inst.GetScoreObject(InGameManager.Instance.LightingContainerObject).
                GetComponent<ScoreUI>();

            killUIScore.Show(fish.GetTransform().position, jackpotValue);

            if (fish.GetTransform().gameObject == TouchManager.instance.GetFishTarget())
            {
                TouchManager.instance.ClearFishTarget();
            }

            // EffectkILL in UI trường hơp 2x đang có hiệu lực
            if (isTurnDoubleFish && playerId == mainActor.ActorProperties.peerId)
            {
                UIManager.Instance.InGamePanel.EffectLuckyEnergy(fish.GetTransform().position);
            }

            //Them EffectJackpot deu tren UIPanel
            if (mainActor.ActorProperties.peerId == playerId)
            {
                ObjectPoolManager.Inst.ShowEffectKillJackpot(UIManager.Instance.gameObject, jackpotValue);
                BackgroundManager.Instance.VibrateScreen(4f);
            }
        }

        /// <summary>
        /// HANDLE REWARD ELECTRIC FISH 
        /// </summary>
        /// <param name="affectFshIdList">FishIdById in game</param>
        /// <param name="fishDeathIdList">FishIdById already kill</param>
        /// <param name="rewardFishDeathList">Array (lenght =27) 0 - 18 la reward cac ca con 19 - 26 la ca dac biet</param>
        /// <param name="totalPrizeMoney">TotalValueAll fish</param>
        /// <param name="playerId"></param>
        /// <param name="playerMoney"></param>
        public void HandleRewardElectricFish(int[] affectFshIdList, int[] fishDeathIdList, int[] rewardFishDeathList,
            int totalPrizeMoney, int playerId, long playerMoney)
        {
            // danh dau fish die
            for (int i = 0; i < fishDeathIdList.Length; i++)
            {
                Fish fish = fishCollection.GetFishById(fishDeathIdList[i]);
                if (fish != null)
                    fish.SetFishSockWare();
            }
            // Only the first electric fish in the list is marked and, if it is the current touch
            // target, untargeted; the break stops the scan there.
            for (int i = 0; i < fishCollection.Count; i++)
            {
                if (fishCollection[i].fishProperties.fishType == 101)
                {
                    fishCollection[i].SetFishSockWare();

                    if (fishCollection[i].GetTransform().gameObject == TouchManager.instance.GetFishTarget())
                    {
                        TouchManager.instance.ClearFishTarget();
                    }

                    break;
                }
            }

            AudioManager.Instance.PlayBigWin();
            AudioManager.Instance.PlayLightningSound();

            // dam bao phai co actor roi moi viet tiep vao
            Actor actor = actorCollection.GetActorByPlayerId(playerId);
            // The balance is set before the lightning is created from the killed ids, the per-fish
            // reward array and the total prize.
            if (actor != null)
                actor.SetInGameBalance(playerMoney);
            LightingManager.Instance.CreateLighting(fishDeathIdList, rewardFishDeathList, totalPrizeMoney, playerId, playerMoney);
        }

        /// <summary>
        /// Fish are only marked redundant here rather than disposed, and the touch target is
        /// dropped.
        /// </summary>
        public void HandleClearFish()
        {
            fishCollection.RemoveListFishRedundancy();
            TouchManager.instance.ClearFishTarget();

        }

        public void HandleClearJackpot()
        {
            fishCollection.ClearJackpot();
        }

        public void HandleClearDoubleFish()
        {
            // Same cleanup as the end of HandleCreateDoubleFish: the double turn ends and the X2
            // bar and shining effect reset.
            fishCollection.ClearDoubleFish();
            UpdateTurnDoubleFish(false);
            UIManager.Instance.InGamePanel.UpdateEnergyX2(0f);
            UIManager.Instance.InGamePanel.ActiveShiningEffect(false);
        }

        // Đổi súng trong game
        public void ChangeGunInGame(int newGunId, int peedId)
        {
            // Unknown peers are ignored; the jackpot ratio in the panel refreshes only when the
            // main actor changes gun.
            Actor actor = actorCollection.GetActorByPlayerId(peedId);
            if (actor == null)
                return;

            actor.ChangeGun(newGunId);
            if (peedId == mainActor.ActorProperties.peerId)
            {
                UIManager.Instance.InGamePanel.UpdateRatiusJackpot(newGunId);
            }
        }

        //chat
        public void HandleResponseChatInGame(int peerId, string content)
        {
            Actor actor = actorCollection.GetActorByPlayerId(peerId);
            if (actor == null)
                return;

            // The last argument to ShowMessengerChat is true only for messages sent by the main
            // actor.
            if (mainActor.ActorProperties.peerId != peerId)
            {
                UIManager.Instance.InGamePanel.ShowMessengerChat(actor.ActorProperties.nickName, content, false);
            }
            else
            {
                UIManager.Instance.InGamePanel.ShowMessengerChat(actor.ActorProperties.nickName, content, true);
            }
        }

        // nhắm bắn
        public void HandleResponseTurnTarget(int peerId, bool isTurnTartget)
        {
            // Every actor's target state is updated, but auto-target, cooldown effect and target
            // clearing apply only to the main actor.
            Actor actor = actorCollection.GetActorByPlayerId(peerId);
            if (actor == null)
                return;

            actor.ChangeTurnTarget(isTurnTartget);
            if (peerId == mainActor.ActorProperties.peerId)
            {
                TouchManager.instance.ChangeAutoTarget(isTurnTartget);
                if (isTurnTartget)
                {
                    // chay cooldown time cho item aim
                    UIManager.Instance.InGamePanel.ShowEffectCooldownItemTarget();
                }
                else
                {
                    // ket thuc target boi vi time day r 
                    UIManager.Instance.InGamePanel.ChangeEndTargetTurnInGame();
                    TouchManager.instance.ClearFishTarget();
                }
            }
        }

        /// <summary>
        /// end target do het thoi gian
        /// </summary>
        public void HandleEndTurnTargetClient()
        {
            // Client-side end of the main actor's target turn: the actor, auto-target and current
            // target are reset together.
            mainActor.ChangeTurnTarget(false);
            TouchManager.instance.ChangeAutoTarget(false);
            TouchManager.instance.ClearFishTarget();
        }

        public void HandleDoubleFishHeadShoot(int playerId, long playerMoney)
        {
            // The balance is updated whenever the shooter is known; coins fly only when both the
            // double fish and the shooter are found.
            Fish fish = fishCollection.FindDoubleFish();

            Actor actor = actorCollection.GetActorByPlayerId(playerId);
            if (actor != null)
                actor.SetInGameBalance(playerMoney);

            if (fish != null && actor != null)
                fish.ShowCoin(actor.actorUI.gameObject.transform.position);
        }

        public void HandleDoubleRewardMoney(int IsX2Successed, long betAmount, long playerMoney)
        {
            // 1 shows the win state and a big-win effect of twice the bet (bet 100 gives 200), 0
            // shows the lose state, and any other value shows neither but still updates the
            // balance and resets the X2 UI.
            if (IsX2Successed == 1)
            {
                UIManager.Instance.PopupPanel.DoubleRewardPopup.ChangeStateWin(betAmount);
                if (mainActor != null)
                    mainActor.EffectKillBigFish(betAmount * 2);
            }
            else if (IsX2Successed == 0)
            {
                UIManager.Instance.PopupPanel.DoubleRewardPopup.ChangeStateLose();
            }

            if (mainActor != null)
                mainActor.SetInGameBalance(playerMoney);

            UIManager.Instance.InGamePanel.UpdateEnergyX2(0f);
            UIManager.Instance.InGamePanel.ActiveShiningEffect(false);
        }

        public void HandleNotEnoughtMoney()
        {
            // Auto-shooting is switched off before the shop offer is shown; accepting opens the
            // gem exchange shop.
            TouchManager.instance.ChangeAuto(false);
            UIManager.Instance.PopupPanel.ShowConfirmPopup("Bạn không đủ tiền, bạn có muốn nạp thêm vàng không?",
                OpenShop, null, POPUP_LEVEL_PRIORITY.NONE, "BUTTON_ACCEPT");
        }

        public void HandleNotFindFish(int fishId)
        {
            Fish fish = fishCollection.GetFishById(fishId);
            if (fish != null)
            {
                // Only a fish still in MOVE status is marked redundant; frozen or dying fish are
                // left alone.
                if (fish.fishProperties.currentFishStatus == FISH_STATUS.MOVE)
                {
                    fishCollection.RemoveFishReduncy(fishId);
                }
            }
        }

        #endregion

        #region HANDLE PHOUTON

        /// <summary>
        /// hàm này được thực hiện khi sau lúc mình xài UpdateInfoGame của sv,
        /// Thường thì khi request CheckGame sẽ đc sử dụng chỗ này
        /// </summary>
        /// <param name="actorsInRoom"></param>
        /// <param name="fishPropertiesStringArray"></param>
        public void HandleUpdateInfoGame(ActorProperties[] actorsInRoom, string[] fishPropertiesStringArray)
        {
            //Store info mainActor
            long mainActorId = mainActor.ActorProperties.peerId;
            // The main actor's id and properties are saved first, because RemoveAllPlayer below
            // disposes the main actor along with the others.
            ActorProperties mainActorProperties = mainActor.ActorProperties;

            actorCollection.RemoveAllPlayer();
            fishCollection.RemoveALlFish();
            bulletCollection.RemoveALlBullet();
            mainActor.ClearEventMainActor();
            BackgroundManager.Instance.StopVibrate();

            // A seated player's main actor is rebuilt from the server entry with the same peerId,
            // so refreshed properties are used; a viewer is rebuilt from the saved properties.
            if (mainActorProperties.isViewer == false)
            {
                mainActor = null;
                for (int i = 0; i < actorsInRoom.Length; i++)
                {
                    if (actorsInRoom[i].peerId == mainActorId)
                    {
                        mainActor = actorCollection.CreateMainActor(actorsInRoom[i], false);
                        break;
                    }
                }

                mainActorId = 0;
            }
            else
            {
                mainActor = actorCollection.CreateMainActor(mainActorProperties, mainActorProperties.isViewer);
            }

            //Tao nguoi choi
            TouchManager.instance.ClearFishTarget();
            // Other actors are created after mainActor is reassigned, so they take the new main
            // actor's seat and the main actor is not duplicated.
            actorCollection.CreateActorsByActorPropertieArrayWithOutActorId(actorsInRoom,
                mainActor.ActorProperties);

            mainActorProperties = null;

            //Tao ca
            HandleCreateFish(fishPropertiesStringArray);
        }

        public void HandleCreateOtherActor(ActorProperties actorProperties)
        {
            Actor actor = null;
            if (actorCollection.CreateActor(actorProperties, out actor) == false)
            {
                Debug.LogError("Nguoi choi moi tham gia co van de");
            }

            UIManager.Instance.InGamePanel.ShowRoomNotify(actorProperties.nickName + " đã vào phòng");
        }

        public void HandleOtherPlayerExit(ActorProperties actorProperties)
        {
            actorCollection.RemoveActor(actorProperties);
            UIManager.Instance.InGamePanel.ShowRoomNotify(actorProperties.nickName + " đã thoát phòng");
        }

        public void HandleOtherPlayerShooting(string bulletInfo, long inGameBalance)
        {
            // The bullet is parsed relative to the main actor's seat, and the shooter is found by
            // its sitting id.
            BulletProperties bulletProperties = new BulletProperties(bulletInfo, GetMainActorSittingId());
            Actor actor = actorCollection.GetActorBySittingId(bulletProperties.sittingId);
            if (actor == null)
                return;
            actor.SetInGameBalance(inGameBalance);
            // The shooter's balance is always updated, but no bullet is created here for the main
            // actor's own seat.
            if (mainActor.ActorProperties.sittingId == bulletProperties.sittingId)
                return;

            Bullet bullet = new Bullet(actor, this, bulletProperties);
            bulletCollection.AddBullet(bullet);
            // The normalized velocity drives the shooting effect; for example velocity (3, 4)
            // gives direction (0.6, 0.8).
            Vector2 vectorDirection = new Vector2(bulletProperties.velocityX, bulletProperties.velocityY).normalized;

            actor.EffectShootingOtherPlayer(vectorDirection);
        }

        public void HandleCreateInGame(ActorProperties[] actorsInRoom, RoomProperties roomProperties,
            ActorProperties mainActorProperties, string[] fishPropertiesStringArray)
        {
            this.roomProperties = roomProperties;

            UIManager.Instance.InGamePanel.SetRoomInfo(roomProperties);

            // Other actors are created before the main actor, and the main actor counts as a
            // viewer when its peerId is not in actorsInRoom.
            actorCollection.CreateActorsByActorPropertieArrayWithOutActorId(actorsInRoom, mainActorProperties);

            bool isViewer = true;
            for (int i = 0; i < actorsInRoom.Length; i++)
            {
                if (actorsInRoom[i].peerId == mainActorProperties.peerId)
                {
                    isViewer = false;
                }
            }

            mainActor = actorCollection.CreateMainActor(mainActorProperties, isViewer);

            // Both viewer panels are turned off first; a viewer whose money is strictly above
            // GemMinToShot gets the buy variant, otherwise the plain viewer UI, and a seated
            // player leaves both off.
            UIManager.Instance.InGamePanel.SetupUIViewerIsBuy(false);
            UIManager.Instance.InGamePanel.SetupUIViewer(false);

            if (mainActorProperties.money > Fishing2ApiConfig.Instance.gameData.ClientGameConfig.GemMinToShot)
            {
                UIManager.Instance.InGamePanel.SetupUIViewerIsBuy(isViewer);
            }
            else
            {
                UIManager.Instance.InGamePanel.SetupUIViewer(isViewer);
            }

            HandleCreateFish(fishPropertiesStringArray);

            TouchManager.instance.ClearFishTarget();
        }

        /// <summary>
        /// Leaving: collections are cleared, the fish timer is detached, the main actor's events
        /// are cleared and it is dropped, then balances are stored and pooled effects released.
        /// </summary>
        public void HandleLeaveRoom(long inGameBalance, long outGameBalance)
        {
            ClearInGame();
            RemoveFishTimer();

            // Hủy hết event của main actor
            mainActor.ClearEventMainActor();
            mainActor = null;

            ObroTorMainPlayerInfo.Instance.SetupMoney(inGameBalance, outGameBalance);

            TouchManager.instance.ClearFishTarget();

            ObjectPoolManager.Inst.RemoveAllEffect();
            ObjectPoolManager.Inst.ClearAllPool(0);
        }


        /// <summary>
        /// Unlike HandleClearInGame, this also disposes LightingManager.
        /// </summary>
        public void ClearInGame()
        {
            BackgroundManager.Instance.StopVibrate();
            LightingManager.Instance.Dispose();
            actorCollection.RemoveAllPlayer();
            TouchManager.instance.ChangeAuto(false);
            fishCollection.RemoveALlFish();
            bulletCollection.RemoveALlBullet();
        }

        #endregion

        #region OTHER

        /// <summary>
        /// Tìm fish Container them lay 
        /// </summary>
        /// <returns></returns>
        public GameObject GetFishContainer()
        {
            return InGameManager.Instance.FishContainObject;
        }

        /// <summary>
        /// Khoi tao class fishTimer de chay viec DeadReading Fish cua bancaGameLogic
        /// </summary>
        private void AddFishTimer()
        {
            // An existing FishTimer on the container is reused; one is added only if absent.
            fishTimer = GetFishContainer().GetComponent<FishTimer>();
            // check xem class có tồn tại chua
            if (fishTimer == null)
            {
                fishTimer = GetFishContainer().AddComponent<FishTimer>();
            }

            fishTimer.SetFishCollection(fishCollection);
        }

        private void RemoveFishTimer()
        {
            fishTimer.ClearFishTimer();
            fishTimer = null;
        }

        public int GetMainActorSittingId()
        {
            // Before a main actor exists, CONFIG.SITTING_ID_1 is returned as the seat.
            if (mainActor == null)
                return CONFIG.SITTING_ID_1;
            return mainActor.ActorProperties.sittingId;
        }

        #endregion

        public void FreezeFish()
        {
            for (int i = 0; i < fishCollection.Count; i++)
            {
                // Only moving fish switch to FREEZE; nothing here switches them back.
                if (fishCollection[i].fishProperties.currentFishStatus == FISH_STATUS.MOVE)
                {
                    fishCollection[i].fishProperties.SetFishStatus(FISH_STATUS.FREEZE);
                }
            }
        }

        //on game server offline
        public void HandleClearInGame()
        {
            // Clears room state when the game server goes offline; mainActor is null-checked, and
            // the fish timer and lighting are left in place.
            BackgroundManager.Instance.StopVibrate();

            actorCollection.RemoveAllPlayer();
            fishCollection.RemoveALlFish();
            bulletCollection.RemoveALlBullet();

            if (mainActor != null)
            {
                mainActor.ClearEventMainActor();
                mainActor = null;
            }

            TouchManager.instance.ChangeAuto(false);
        }

        // false bằng thoát 1x2 mới tạo và kích hoạt lại hiệu ứngvfx
        public void UpdateTurnDoubleFish(bool isTurn)
        {
            isTurnDoubleFish = isTurn;
        }


        //cập nhật ingame balance sau khi đổi gem thành công
        public void HandleExchangeNormelorToGem(long ingameBalance)
        {
            // After a gem exchange the balance is refreshed, a success popup replaces the loading
            // popup, and a viewer is switched to the buy-gold UI.
            if (mainActor != null)
                mainActor.SetInGameBalance(ingameBalance);

            AudioManager.Instance.PlaySuccessSound();
            UIManager.Instance.PopupPanel.HideLoading();
            UIManager.Instance.PopupPanel.ShowCommandPopup("Thành công", COMMAND_SERVER.SHOW_MARK, POPUP_LEVEL_PRIORITY.NONE);

            HandleUIViewerBuyGold();
        }

        // viewer => hiện UI buy gold
        public void HandleUIViewerBuyGold()
        {
            if (mainActor == null)
                return;

            // Only a viewer's panels change; a seated player's UI is left as is.
            if (mainActor.ActorProperties.isViewer)
            {
                UIManager.Instance.InGamePanel.SetupUIViewer(false);
                UIManager.Instance.InGamePanel.SetupUIViewerIsBuy(true);
            }
        }

        void OpenShop()
        {
            UIManager.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.CHANGE_GEM);
        }
    }
}
