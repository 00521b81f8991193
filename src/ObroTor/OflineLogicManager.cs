/*
 * Starts and serves an offline game session. HandleJoinGameOfflineResponse shows the offline
 * screen and builds a new BancaGameLogic. It wires that object and this manager into
 * LogicOffline.SetUp, then asks LogicOffline for actor, fish and room data as strings. Those
 * strings are parsed to build the room, and the handler then seeds the jackpot and sets up the
 * in-game UI. The other public methods are callbacks from LogicOffline that forward results to
 * BancaGameLogic and the UIManager panels. bancaGameLogic is assigned only in the join handler, so
 * that handler must run before any callback.
 */
using System;

namespace ObroTor
{
    public class OflineLogicManager
    {
        private static OflineLogicManager _instance;
        public static OflineLogicManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OflineLogicManager();
                }
                return _instance;
            }
        }
        private BancaGameLogic bancaGameLogic;

        public void HandleJoinGameOfflineResponse()
        {
            Singleton<ScreenManager>.Instance.ShowScreen(SCREEN_CODE.OFFLINE);
            SyncTimeControl.Instance.ResetPingOffline();

            //Setup logic
            bancaGameLogic = new BancaGameLogic();
            bancaGameLogic.ClearInGame();
            // SetUp must come before the Create calls below, which rely on the CheckLogicOffline
            // helper and the game logic it wires in.
            LogicOffline.Instance.SetUp(this, bancaGameLogic);

            //Random và gửi các giá trị cần thiết
            string[] listActorProperties = LogicOffline.Instance.CreateActorPropertiesOffline();
            string[] listFishProperties = LogicOffline.Instance.CreateFishProPerties();
            string _roomProperties = LogicOffline.Instance.CreateRoomProperties();
            long jackpotDefault = 50000000L;

            //Nhận các giá trị nhận được phía trên
            ActorProperties[] allActor = new ActorProperties[listActorProperties.Length];
            // The JSON round trip turns LogicOffline's strings back into ActorProperties objects,
            // keeping seat order.
            for(int i = 0; i < listActorProperties.Length; i++) 
            {
                allActor[i] = Newtonsoft.Json.JsonConvert.DeserializeObject<ActorProperties>(listActorProperties[i]);
            }
            // Seat 0 is the local player. Deserializing it again gives an object separate from
            // allActor[0].
            ActorProperties _myActorProperties = Newtonsoft.Json.JsonConvert.DeserializeObject<ActorProperties>(listActorProperties[0]);
            RoomProperties _roomProperties2 = Newtonsoft.Json.JsonConvert.DeserializeObject<RoomProperties>(_roomProperties);

            //Show UI
            Singleton<UIManager>.Instance.InGamePanel.SetupButtonInGame();

            //Tạo phòng
            bancaGameLogic.HandleCreateInGame(allActor, _roomProperties2, _myActorProperties, listFishProperties);

            //Tạo Jackpot
            LogicOffline.Instance.CreateJackpotValueByTypeGun(jackpotDefault, _myActorProperties.currentGunID);
            // The return value is discarded: the call stores 50,000,000 as LogicOffline's pool,
            // and the display shows the whole pool.
            Singleton<UIManager>.Instance.InGamePanel.UpdateValueJackpot(jackpotDefault);

            //Tạo Item Băn Cá
            Singleton<UIManager>.Instance.InGamePanel.UpdateNumberItemTargetInGame(10);
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();
        }

        /// <summary>
        /// Reached through LogicOffline.ListenLeaveOffline, before LogicOffline releases its
        /// references.
        /// </summary>
        public void HandleLeaveOffline() 
        {
            bancaGameLogic.HandleLeaveRoom(ObroTorMainPlayerInfo.Instance.InGameBalance, ObroTorMainPlayerInfo.Instance.OutGameBalance);
            Singleton<ScreenManager>.Instance.ShowScreen(SCREEN_CODE.LOBBY);
        }

        public void HandleCheckFishDie(string fishInfo, int playerId, long playerMoney, int fishValue, long currentJackpotValue, float ratiusX2, long totalJackpot) 
        {
            // The fish id is parsed out of fishInfo. currentJackpotValue is not used here.
            FishCollissionData fishCollissionData = new FishCollissionData(fishInfo);
            bancaGameLogic.HandleKillFish(fishCollissionData.fishId, playerId, playerMoney, fishValue);
            // The energy bar reflects only the main player's kills, while the jackpot display
            // refreshes for every kill.
            if (playerId == bancaGameLogic.mainActor.ActorProperties.peerId)
            {
                Singleton<UIManager>.Instance.InGamePanel.UpdateEnergyX2(ratiusX2);
            }
            Singleton<UIManager>.Instance.InGamePanel.UpdateValueJackpot(totalJackpot);
        }

        public void HandleTakeJackpotOffline(int playerId, long shootingActorBalance, long jackpotPrizeValue, long currentJackpotValue, long totalJackpot) 
        {
            bancaGameLogic.HandleTakeJackpot(playerId, shootingActorBalance, jackpotPrizeValue);
            Singleton<UIManager>.Instance.InGamePanel.UpdateValueJackpot(totalJackpot);
        }

        public void HandleRewardElectricFishOffline(int[] affectFishIdList, int[] fishDeathIdList, int[] rewardFishDeathList, int totalPrizeMoney, int playerId, long playerMoney, float ratiusX2, string[] fishPropertiesString) 
        {
            // Kills are applied before the refill wave is created, both from the same electric
            // response.
            bancaGameLogic.HandleRewardElectricFish(affectFishIdList, fishDeathIdList, rewardFishDeathList, totalPrizeMoney, playerId, playerMoney);
            bancaGameLogic.HandleCreateFish(fishPropertiesString);
            Singleton<UIManager>.Instance.InGamePanel.UpdateEnergyX2(ratiusX2);
        }

        public void HandleHitDoubleFish(int playerId, long playerMoney) 
        {
            bancaGameLogic.HandleDoubleFishHeadShoot(playerId, playerMoney);
        }

        public void CreateJackpot(string fishPropertiesString)
        {
            bancaGameLogic.HandleCreateJackpot(fishPropertiesString);
        }

        public void CreateDoubleFish(string fishPropertiesString, int timeLiveDoubleFish) 
        {
            bancaGameLogic.HandleCreateDoubleFish(fishPropertiesString, timeLiveDoubleFish);
        }

        public void CreateElectricFish(string[] fishPropertiesString) 
        {
            bancaGameLogic.HandleCreateFish(fishPropertiesString);
        }

        public void CreateFish(string[] fishPropertiesString)
        {
            bancaGameLogic.HandleCreateFish(fishPropertiesString);
        }

        public void ClearJackpot()
        {
            bancaGameLogic.HandleClearJackpot();
        }

        public void ClearDoubleFish()
        {
            bancaGameLogic.HandleClearDoubleFish();
            // Clearing the double fish also hides the x2 box and the double-reward popup.
            Singleton<UIManager>.Instance.InGamePanel.HideBoxX2();
            Singleton<UIManager>.Instance.PopupPanel.HideDoubleRewardPopup();
        }

        public void ChangeGun(int newGun, int playerId)
        {
            bancaGameLogic.ChangeGunInGame(newGun, playerId);
        }

        public void ShotInGame(string shotInfo, int sittingId, long playerMoney) 
        {
            BulletProperties bulletProperties = new BulletProperties(shotInfo, sittingId);
            // Only the shooter's balance changes. The actor is found through the sitting id held
            // by BulletProperties.
            Actor actor = bancaGameLogic.actorCollection.GetActorBySittingId(bulletProperties.sittingId);
            actor.SetInGameBalance(playerMoney);
        }

        public void StartTurnTarget()
        {
            // Turn-target events always apply to the main player.
            bancaGameLogic.HandleResponseTurnTarget((int)bancaGameLogic.mainActor.ActorProperties.peerId, true);
        }

        public void EndturnTarget()
        {
            bancaGameLogic.HandleResponseTurnTarget((int)bancaGameLogic.mainActor.ActorProperties.peerId, false);
        }

        public void TakeItemTarget(int itemAmount) 
        {
            Singleton<UIManager>.Instance.InGamePanel.ChangeNumberItemText(ITEM_TYPE.TARGET, itemAmount);
        }

        public void HandleDoubleMoneyOffline(long[] rewardValues, bool[] checkValue) 
        {
            Singleton<UIManager>.Instance.InGamePanel.ShowDoubleBetPopup(rewardValues, checkValue);
        }

        public void HandleDoubleRewardMoneyResponce(int IsX2Successed, long betAmount, long playerMoney) 
        {
            bancaGameLogic.HandleDoubleRewardMoney(IsX2Successed, betAmount, playerMoney);
        }

        public void HandleCanGamBlingDoubleMoney() 
        {
            Singleton<UIManager>.Instance.InGamePanel.ActiveShiningEffect(true);
        }
    }
}
