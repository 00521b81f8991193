/*
 * Runs a local fishing game with no server. The Listen methods take player actions such as hits,
 * shots, gun changes and double-money requests. The private Handle methods roll damage and kills
 * and work out payouts from Fishing2ApiConfig game data. The Send methods pass the results to
 * OflineLogicManager, which applies them to BancaGameLogic and the UI. One shared instance holds
 * the jackpot pool, the x2 energy bar (0 to 1), the fish id counter and the main player's gun, and
 * it tells a CheckLogicOffline helper about deaths and bonus events. SetUp must run before any
 * Listen call, and ListenLeaveOffline releases the references, so each new session needs SetUp
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace ObroTor
{
    /// <summary>
    /// Clear releases only the collaborators, so currentJackpot, energyX2 and currentMainGunId
    /// carry their values into the next session unless something overwrites them.
    /// </summary>
    public class LogicOffline
    {
        /// <summary>
        /// Set by SetUp and nulled by Clear. The hit handlers read its actor and fish collections
        /// and write fish health on it directly.
        /// </summary>
        public BancaGameLogic bancaGameLogic;
        private OflineLogicManager offlineLogicManager;
        private CheckLogicOffline checkLogicOffline;
        /// <summary>
        /// Backs GetIndexId. SetUp resets it to 1 and GetIndexId increments before returning, so
        /// the first fish of a session gets id 2.
        /// </summary>
        private int createFishId;

        /// <summary>
        /// Instance creates the object on first access, and the field initializers below, including
        /// the LIST_VALUE_DOUBLE lookup, run at that moment.
        /// </summary>
        private static LogicOffline _instance;
        public static LogicOffline Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LogicOffline();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Others Private Variable
        /// </summary>
        private int[] ARRAY_FISH_SPAWN = new int[] { 5, 3, 5, 4, 3, 4, 3, 2, 3, 2, 2, 2, 3, 2, 2, 1, 1};
        /// <summary>
        /// Read from Fishing2ApiConfig once, when the singleton is built, so game data must be
        /// loaded before Instance is first used. Its last entry is the divisor that turns a kill
        /// payout into x2 energy, and the whole array is sent to the double-money popup.
        /// </summary>
        private long[] LIST_VALUE_DOUBLE = Fishing2ApiConfig.Instance.gameData.ListDoubleFishAmount;
        /// <summary>
        /// Upper limit passed to CheckLogicOffline when sizing a spawn wave. It equals the sum of
        /// the counts in ARRAY_FISH_SPAWN (5+3+5+…+1+1 = 47).
        /// </summary>
        private const int NUMBER_FISH_PER_TURN = 47;
        /// <summary>
        /// Jackpot pool. Every kill payout is added to it and a jackpot prize is taken from it.
        /// CreateJackpotValueByTypeGun overwrites it, and the join flow uses that call to seed it.
        /// </summary>
        private long currentJackpot;
        /// <summary>
        /// Double-money energy, held between 0 and 1 by UpdateValueEnergy. SendClearDoubleFish and
        /// CheckDoubleValueBet reset it to 0.
        /// </summary>
        private float energyX2;
        /// <summary>
        /// Main player's gun, recorded by SendChangeGunOffline. The jackpot share sent after every
        /// kill and jackpot win is computed with this gun.
        /// </summary>
        private int currentMainGunId = CONFIG.GUN_ID_1;

        #region Setup
        /// <summary>
        /// Must run before any Listen call. It wires the manager and game logic, builds the
        /// CheckLogicOffline helper with a reference back to this instance, and restarts fish ids.
        /// </summary>
        public void SetUp(OflineLogicManager offlineManager, BancaGameLogic bancaGameLogic)
        {
            this.offlineLogicManager = offlineManager;
            this.bancaGameLogic = bancaGameLogic;
            this.checkLogicOffline = Singleton<CheckLogicOffline>.Instance.Setup(this);
            this.createFishId = 1;
        }
        #endregion

        /// <summary>
        /// Send Response
        /// </summary>
        #region Response
        private void SendFishDieResponse(string fishInfo, int playerId, long playerMoney, int fishValue, long currentJackpotValue, float ratiusX2, long totalJackpot)
        {
            // CheckLogicOffline is told about one dead fish before the manager applies the kill.
            // SendJackpotDie does the same for the jackpot fish.
            checkLogicOffline.UpdateCurrentFish(1);
            offlineLogicManager.HandleCheckFishDie(fishInfo, playerId, playerMoney, fishValue, currentJackpotValue, ratiusX2, totalJackpot);
        }

        private void SendJackpotDie(int playerId, long shootingActorBalance, long jackpotPrizeValue, long currentJackpotValue, long totalJackpot)
        {
            checkLogicOffline.UpdateCurrentFish(1);
            offlineLogicManager.HandleTakeJackpotOffline(playerId, shootingActorBalance, jackpotPrizeValue, currentJackpotValue, totalJackpot);
        }

        private void SendHitDoubleFish(int playerId, long playerMoney)
        {
            offlineLogicManager.HandleHitDoubleFish(playerId, playerMoney);
        }

        private void SendKillElecttricFish(int[] affectFishIdList, int[] fishDeathIdList, int[] rewardFishDeathList, int totalPrizeMoney, int playerId, long playerMoney, float ratiusX2, string[] fishPropertiesString)
        {
            // The count passed on is the affected fish that died plus one, which counts the
            // electric fish itself.
            checkLogicOffline.UpdateCurrentFish(fishDeathIdList.Length + 1);
            offlineLogicManager.HandleRewardElectricFishOffline(affectFishIdList, fishDeathIdList, rewardFishDeathList, totalPrizeMoney, playerId, playerMoney, ratiusX2, fishPropertiesString);
        }

        public void SendCreateJackpot(string fishPropertiesString)
        {
            offlineLogicManager.CreateJackpot(fishPropertiesString);
        }

        public void SendClearJackpot()
        {
            offlineLogicManager.ClearJackpot();
        }

        public void SendCreateDoubleFish(string fishPropertiesString, int timeLiveDoubleFish)
        {
            offlineLogicManager.CreateDoubleFish(fishPropertiesString, timeLiveDoubleFish);
        }

        public void SendClearDoubleFish()
        {
            // Emptying the energy here means the bar starts from zero when the next double fish
            // appears.
            energyX2 = 0;
            offlineLogicManager.ClearDoubleFish();
        }

        public void SendCreateElecticFish(string[] fishPropertiesString)
        {
            offlineLogicManager.CreateElectricFish(fishPropertiesString);
        }

        public void SendCreateFish(string[] fishPropertiesString)
        {
            offlineLogicManager.CreateFish(fishPropertiesString);
        }

        private void SendChangeGunOffline(int newGunId, int playeId)
        {
            offlineLogicManager.ChangeGun(newGunId, playeId);
            // For bots only the manager is told. For the main player the displayed jackpot is
            // refreshed with the whole pool, and the gun id is stored for later jackpot shares.
            if (playeId == bancaGameLogic.mainActor.ActorProperties.peerId)
            {
                Singleton<UIManager>.Instance.InGamePanel.UpdateValueJackpot(currentJackpot);
                currentMainGunId = newGunId;
            }
        }

        private void SendShotInGame(string shotInfo, int sittingId, long playerMoney)
        {
            offlineLogicManager.ShotInGame(shotInfo, sittingId, playerMoney);
        }

        public void SendStartTurnTarget()
        {
            offlineLogicManager.StartTurnTarget();
        }

        public void SendEndTurnTarget()
        {
            offlineLogicManager.EndturnTarget();
        }

        public void SendTakeItemTarget(int currentTarget)
        {
            offlineLogicManager.TakeItemTarget(currentTarget);
        }

        private void SendDoubleMoney(long[] listValue, bool[] checkValue)
        {
            offlineLogicManager.HandleDoubleMoneyOffline(listValue, checkValue);
        }

        private void SendDoubleRewardMoney(int IsX2Successed, long betAmount, long playerMoney)
        {
            offlineLogicManager.HandleDoubleRewardMoneyResponce(IsX2Successed, betAmount, playerMoney);
        }

        public void SendCanGamBlingDoubleMoney()
        {
            offlineLogicManager.HandleCanGamBlingDoubleMoney();
        }

        /// <summary>
        /// The manager is called first because Clear nulls offlineLogicManager and destroys the
        /// CheckLogicOffline helper.
        /// </summary>
        public void ListenLeaveOffline()
        {
            offlineLogicManager.HandleLeaveOffline();
            Clear();
        }
        #endregion

        /// <summary>
        /// Listen Request
        /// </summary>
        #region Request
        public void ListenHitFish(string fishInfo, int fishType, int sittingId)
        {
            // fishInfo is comma-separated, with the fish id first and the gun id second. int.Parse
            // throws if a field is non-numeric, and a missing field throws when it is indexed.
            string[] fishInfoSplited = fishInfo.Split(',');
            int fishId = int.Parse(fishInfoSplited[0]);
            int gunType = int.Parse(fishInfoSplited[1]);
            HandleCheckFishDie(fishInfo, fishId, fishType, gunType, sittingId);
        }

        public void ListenHitJackpot(string fishInfo, int sittingId) 
        {
            HandleCheckJackpotDie(fishInfo, sittingId);
        }

        public void ListenHitElectricFish(string fishInfo, int[] affectFishIdlist, int[] affectFishTypelist, int sittingId) 
        {
            HandleCheckKillElectricFish(fishInfo, affectFishIdlist, affectFishTypelist, sittingId);
        }

        public void ListenHitDoubleFish(string fishInfo, int sittingId) 
        {
            HandleHitDoubleFish(fishInfo, sittingId);
        }

        public void ListenChangeGun(int newGunId, int sittingId) 
        {
            // Input comes by sitting id, but the gun change goes out by peerId, so the seat is
            // translated to its actor's peerId here.
            var actor = bancaGameLogic.actorCollection.GetActorBySittingId(sittingId).ActorProperties;
            SendChangeGunOffline(newGunId, (int)actor.peerId);
        }

        public void ListenShot(string data, int sittingId, int gunId)
        {
            HandleShotInGame(data, sittingId, gunId);
        }

        public void ListenEventTarget() 
        {
            HandleEventTarget();
        }

        public void ListenEventClickButtonX2() 
        {
            CheckValueDoubleFish();
        }

        public void ListenBetDouble(long value)
        {
            CheckDoubleValueBet(value);
        }
        #endregion

        /// <summary>
        /// Handle Game Logic
        /// </summary>
        #region HandleLogic
        private void HandleCheckFishDie(string fishInfo, int fishId, int fishType, int gunType, int sittingId) 
        {
            // actor holds the hit fish's remaining health.
            float actor = bancaGameLogic.fishCollection.GetFishById(fishId).fishProperties.healthFish;
            // Damage roll is 1.0 to 1.5, doubled to 2.0 to 3.0 when the shooter is in the main
            // player's seat. The fish dies when its health is below the roll, otherwise it loses
            // the roll. For example, health 2.2 with a main-player roll of 1.2 (doubled to 2.4)
            // dies, while a bot rolling 1.2 leaves it at 1.0.
            float randomHealth = UnityEngine.Random.Range(1.0f, 1.5f);
            if(sittingId == bancaGameLogic.mainActor.ActorProperties.sittingId) 
            {
                randomHealth = randomHealth * 2;
            }
            if (actor < randomHealth)
            {
                var actorProperties = bancaGameLogic.actorCollection.GetActorBySittingId(sittingId).ActorProperties;
                // Payout is the fish type's multiplier times the gun's bet, truncated to int. For
                // example, 10 × 100 gives 1000, and the same amount is added to the jackpot pool.
                int fishMultiMoney = Fishing2ApiConfig.Instance.gameData.FishMultiMoney[GetIndexFishByType(fishType)];
                long gunValue = Fishing2ApiConfig.Instance.gameData.ListGunMoney[GetIntByTypeGun(gunType)];
                int fishValue = (int)(fishMultiMoney * gunValue);
                currentJackpot += fishValue;
                if (actorProperties.peerId == bancaGameLogic.mainActor.ActorProperties.peerId) 
                {
                    // Only the main player's kills charge the x2 bar, and only while
                    // CheckLogicOffline reports a double fish in play. Each kill adds payout
                    // divided by the last LIST_VALUE_DOUBLE entry, e.g. 1000 / 50000 adds 0.02.
                    if(checkLogicOffline.CheckDoubleFishInGame() == true) 
                    {
                        UpdateValueEnergy(fishValue / (float)LIST_VALUE_DOUBLE[LIST_VALUE_DOUBLE.Length - 1]);
                    }
                }
                // The new balance is sent, not stored: actorProperties.money stays unchanged here.
                // currentJackpotValue uses the main player's gun even when a bot made the kill.
                SendFishDieResponse(fishInfo, (int)actorProperties.peerId, actorProperties.money + fishValue, fishValue, CreateJackpotValueByTypeGun(currentJackpot, currentMainGunId), energyX2, currentJackpot);
                if (actorProperties.peerId == bancaGameLogic.mainActor.ActorProperties.peerId) 
                {
                    // The bonus-item check runs after the kill response, and only for the main
                    // player.
                    checkLogicOffline.CheckBonusItemTarget();
                }
            }
            else
            {
                bancaGameLogic.fishCollection.GetFishById(fishId).fishProperties.healthFish -= randomHealth;
            }
        }

        private void HandleCheckKillElectricFish(string fishInfo, int[] affectFishIdlist, int[] affectFishTypelist, int sittingId) 
        {
            string[] fishInfoSplited = fishInfo.Split(',');
            int fishId = int.Parse(fishInfoSplited[0]);
            int gunType = int.Parse(fishInfoSplited[1]);
            // actor again holds the struck electric fish's health, and the roll follows the same
            // seat rule as a normal hit.
            float actor = bancaGameLogic.fishCollection.GetFishById(fishId).fishProperties.healthFish;
            float randomHealth = UnityEngine.Random.Range(1.0f, 1.5f);
            if (sittingId == bancaGameLogic.mainActor.ActorProperties.sittingId)
            {
                randomHealth = randomHealth * 2;
            }
            // The electric fish dies only when the roll beats its health and CheckLogicOffline
            // allows an electric kill. In every other case it just loses the roll in the else
            // branch.
            if (actor < randomHealth && checkLogicOffline.HaveKillElectricFish() == true)
            {
                var actorProperties = bancaGameLogic.actorCollection.GetActorBySittingId(sittingId).ActorProperties;
                long gunValue = Fishing2ApiConfig.Instance.gameData.ListGunMoney[GetIntByTypeGun(gunType)];
                // Base prize is a fixed 25 times the gun bet. Each affected fish that dies adds
                // its own payout to this total.
                int fishValue = (int)(25 * gunValue);
                List<int> affectFishDie = new List<int>();
                List<int> affectValueFishDie = new List<int>();
                for (int i = 0; i < affectFishIdlist.Length; i++)
                {
                    // Affected fish of type 101 or higher are skipped entirely: they neither die
                    // nor lose health.
                    if(affectFishTypelist[i] >= 101) 
                    {
                        continue;
                    }
                    actor = bancaGameLogic.fishCollection.GetFishById(affectFishIdlist[i]).fishProperties.healthFish;
                    // The chain threshold is twice the roll, so a main-player roll of 2.4 kills
                    // affected fish below 4.8 health.
                    if (actor < randomHealth * 2)
                    {
                        affectFishDie.Add(affectFishIdlist[i]);
                        int fishMultiMoney = Fishing2ApiConfig.Instance.gameData.FishMultiMoney[GetIndexFishByType(affectFishTypelist[i])];
                        affectValueFishDie.Add((int)(fishMultiMoney * gunValue));
                        fishValue += (int)(fishMultiMoney * gunValue);
                        if (actorProperties.peerId == bancaGameLogic.mainActor.ActorProperties.peerId)
                        {
                            if (checkLogicOffline.CheckDoubleFishInGame() == true)
                            {
                                // Energy is fed the running total, not the single fish's value.
                                // With a base of 2500 and deaths worth 1000 and 500, it adds
                                // 3500/L and then 4000/L, where L is the last double amount.
                                UpdateValueEnergy(fishValue / (float)LIST_VALUE_DOUBLE[LIST_VALUE_DOUBLE.Length - 1]);
                            }
                        }
                    }
                    else
                    {
                        bancaGameLogic.fishCollection.GetFishById(affectFishIdlist[i]).fishProperties.healthFish -= randomHealth;
                    }
                }
                // Parallel arrays: index k of the dead ids matches index k of their payouts.
                int[] affectFishDieList = new int[affectFishDie.Count];
                int[] valueFishDieList = new int[affectFishDie.Count];
                for (int k = 0; k < affectFishDie.Count; k++) 
                {
                    affectFishDieList[k] = affectFishDie[k];
                    valueFishDieList[k] = affectValueFishDie[k];
                }
                currentJackpot += fishValue;
                // A new spawn wave goes out with the same response, so the board is refilled in
                // one step. The full affected list is sent together with the dead-only list.
                string[] fishPropertiesBonus = CreateFishProPerties();
                SendKillElecttricFish(affectFishIdlist, affectFishDieList, valueFishDieList, fishValue, (int)actorProperties.peerId, actorProperties.money + fishValue, energyX2, fishPropertiesBonus);
                checkLogicOffline.ClearElectricFish();
            }
            else
            {
                bancaGameLogic.fishCollection.GetFishById(fishId).fishProperties.healthFish -= randomHealth;
            }
        }

        private void HandleCheckJackpotDie(string fishInfo, int sittingId) 
        {
            string[] fishInfoSplited = fishInfo.Split(',');
            int fishId = int.Parse(fishInfoSplited[0]);
            int gunType = int.Parse(fishInfoSplited[1]);
            var actorProperties = bancaGameLogic.actorCollection.GetActorBySittingId(sittingId).ActorProperties;
            // Only the main player's jackpot hits count. A bot hit returns with no damage and no
            // payout.
            if(actorProperties.peerId != bancaGameLogic.mainActor.ActorProperties.peerId) 
            {
                return;
            }
            float actor = bancaGameLogic.fishCollection.GetFishById(fishId).fishProperties.healthFish;
            // The jackpot roll is 1.0 to 2.5 and is not doubled for the main player.
            float randomHealth = UnityEngine.Random.Range(1.0f, 2.5f);
            if (actor < randomHealth)
            {
                // The prize uses the gun that fired, taken from fishInfo, not currentMainGunId. If
                // the pool drops below 10,000,000 it is raised by 10,000,000. For example,
                // 12,000,000 minus a 3,000,000 prize leaves 9,000,000, which becomes 19,000,000.
                int valueTakeJackpot = CreateJackpotValueByTypeGun(currentJackpot, gunType);
                currentJackpot = currentJackpot - valueTakeJackpot;
                if(currentJackpot < 10000000) 
                {
                    currentJackpot = currentJackpot + 10000000;
                }
                SendJackpotDie((int)actorProperties.peerId, actorProperties.money + valueTakeJackpot, valueTakeJackpot, CreateJackpotValueByTypeGun(currentJackpot, currentMainGunId), currentJackpot);
            }
            else
            {
                bancaGameLogic.fishCollection.GetFishById(fishId).fishProperties.healthFish -= randomHealth;
            }
        }

        private void HandleHitDoubleFish(string fishInfo, int sittingId)
        {
            string[] fishInfoSplited = fishInfo.Split(',');
            // Only the gun id, the second field, is read. The shooter's balance plus one gun bet
            // is sent, and actorProperties.money is not changed.
            int gunType = int.Parse(fishInfoSplited[1]);
            var actorProperties = bancaGameLogic.actorCollection.GetActorBySittingId(sittingId).ActorProperties;
            long gunValue = Fishing2ApiConfig.Instance.gameData.ListGunMoney[GetIntByTypeGun(gunType)];
            SendHitDoubleFish((int)actorProperties.peerId, actorProperties.money + gunValue);
        }

        private void HandleShotInGame(string data, int sittingId, int gunId) 
        {
            var actorProperties = bancaGameLogic.actorCollection.GetActorBySittingId(sittingId).ActorProperties;
            // This is the one handler that changes actorProperties.money itself: it deducts the
            // shot's bet and floors the balance at 0.
            actorProperties.money -= Fishing2ApiConfig.Instance.gameData.ListGunMoney[GetIntByTypeGun(gunId)];
            if (actorProperties.money < 0)
            {
                actorProperties.money = 0;
            }
            SendShotInGame(data, sittingId, actorProperties.money);
        }

        private void HandleEventTarget() 
        {
            checkLogicOffline.StartEventTarget();
        }

        /// <summary>
        /// Returns the gun's share of the pool: the JackpotTakeRatePerGun entry divided by 100000,
        /// times the pool, truncated to int. For example, rate 500 on 50,000,000 gives 250,000. It
        /// also overwrites currentJackpot with the argument, which is how the pool is seeded;
        /// callers passing the field itself leave it unchanged.
        /// </summary>
        public int CreateJackpotValueByTypeGun(long currentJackpot, int gunType)
        {
            this.currentJackpot = currentJackpot;
            int jackpotValue = 0;
            float takeRate = (float)Fishing2ApiConfig.Instance.gameData.JackpotTakeRatePerGun[GetIntByTypeGun(gunType)] / 100000;
            jackpotValue = (int)(this.currentJackpot * takeRate);
            return jackpotValue;
        }

        /// <summary>
        /// Converts energy into a number of unlocked rows in steps of 0.2. For example, 0.65 gives
        /// 3, so the first three of five flags are true.
        /// </summary>
        private void CheckValueDoubleFish() 
        { 
            int checkMoney;
            if (energyX2 >= 1)
            {
                checkMoney = 5;
            }
            else if (energyX2 >= 0.8f)
            {
                checkMoney = 4;
            }
            else if (energyX2 >= 0.6f)
            {
                checkMoney = 3;
            }
            else if (energyX2 >= 0.4f)
            {
                checkMoney = 2;
            }
            else if (energyX2 >= 0.2f)
            {
                checkMoney = 1;
            }
            else
            {
                checkMoney = 0;
            }
            bool[] checkValue = new bool[5];
            for (int i = 0; i < checkMoney; i++)
            {
                checkValue[i] = true;
            }
            SendDoubleMoney(LIST_VALUE_DOUBLE, checkValue);
        }

        /// <summary>
        /// Always reports success (status 1) and adds the bet on top of the main player's balance.
        /// It then empties the energy and notifies CheckLogicOffline.
        /// </summary>
        private void CheckDoubleValueBet(long valueBet)
        {
            int status;
            long playerMoney = bancaGameLogic.mainActor.ActorProperties.money;
            status = 1;
            playerMoney += valueBet;
            energyX2 = 0;
            checkLogicOffline.HaveSendGamBlingDoubleMoney();
            SendDoubleRewardMoney(status, valueBet, playerMoney);
        }
        #endregion

        /// <summary>
        /// Create Default Information
        /// </summary>
        #region Create Default Information
        public string[] CreateActorPropertiesOffline()
        {
            // Four seats. Index 0 is the local player with their nickname and GUN_ID_1. Indexes 1
            // to 3 are named BanCa2 to BanCa4 and get a random gun id from 1 to 5, since Range's
            // int upper bound is exclusive. All start with 1,000,000 and ids 1 to 4, and each is
            // serialized to JSON for the manager to parse back.
            string[] listActorProperties = new string[4];
            ActorProperties actorProperties = null;
            for (int i = 0; i < 4; i++)
            {
                if(i == 0) 
                {
                    actorProperties = new ActorProperties(ObroTorMainPlayerInfo.Instance.NickName, 1000000L, i + 1, false, GetSittingId(i), CONFIG.GUN_ID_1, 4);
                }
                else 
                {
                    actorProperties = new ActorProperties("BanCa" + (i + 1).ToString(), 1000000L, i + 1, true, GetSittingId(i), UnityEngine.Random.Range(1, 6), 4);
                }
                listActorProperties[i] = JsonConvert.SerializeObject(actorProperties);
            }
            actorProperties = null;
            return listActorProperties;
        }

        /// <summary>
        /// Builds one fish of the given type that spawns 4 to 7 seconds after the current server
        /// time. Fields in order are id, type, spawn time, path, move time, offset and health.
        /// </summary>
        public string CreateFishPropertiesBonus(int fishType)
        {
            int fishToTarget = 0;
            fishToTarget = UnityEngine.Random.Range(4, 8);
            int pathId = GetPathIdByType(fishType);
            float timeOffset = UnityEngine.Random.Range(-5, 5);
            float timeMove = GetTimeMoveByType(fishType);
            float fishHealth = GetHeathFishByType(fishType);
            string fishProperties = string.Format("{0},{1},{2},{3},{4},{5}, {6}", GetIndexId(), fishType, GetTimeServerBonus(fishToTarget), pathId, timeMove, timeOffset, fishHealth);
            return fishProperties;
        }

        public string[] CreateFishProPerties()
        {
            // CheckLogicOffline decides how many fish to create, given the limit of 47.
            int numberFishCreate = checkLogicOffline.CheckNumberCurrentFishInBoard(NUMBER_FISH_PER_TURN);
            string[] fishPropertiesList = new string[numberFishCreate];
            int numberOfFish;
            int timeSpawnOffset = 0;
            int createTurn;
            int pathId;
            float timeOffset;
            int numberFishCreated = 0;
            // ARRAY_FISH_SPAWN index i holds the count for fish type i+1, and types fill in
            // ascending order. A smaller count therefore drops the highest types first. A count
            // above 47 leaves the trailing array entries null.
            for (int i = 0; i < ARRAY_FISH_SPAWN.Length; i++)
            {
                numberOfFish = ARRAY_FISH_SPAWN[i];
                if(numberOfFish == 0) 
                {
                    continue;
                }
                createTurn = i + 1;
                for (int j = 0; j < numberOfFish; j++)
                {
                    if(numberFishCreated >= numberFishCreate) 
                    {
                        break;
                    }
                    // Each fish spawns 0 to 49 seconds after the current server time.
                    timeSpawnOffset = UnityEngine.Random.Range(0, 50);
                    pathId = GetPathIdByType(createTurn);
                    timeOffset = UnityEngine.Random.Range(-5, 5);
                    float timeMove = GetTimeMoveByType(createTurn);
                    float fishHealth = GetHeathFishByType(createTurn);
                    fishPropertiesList[numberFishCreated] = string.Format("{0},{1},{2},{3},{4},{5},{6}", GetIndexId(), createTurn, GetTimeServerBonus(timeSpawnOffset), pathId, timeMove, timeOffset, fishHealth);
                    numberFishCreated++;
                }
            }
            // After each wave CheckLogicOffline may add bonus fish, and every actor except the
            // main player switches to a random gun id from 1 to 9.
            checkLogicOffline.CheckCreateBonusFish();
            for (int i = 0; i < bancaGameLogic.actorCollection.Count; i++)
            {
                if(bancaGameLogic.actorCollection[i] == bancaGameLogic.mainActor) 
                {
                    continue;
                }
                SendChangeGunOffline(UnityEngine.Random.Range(1, 10), (int)bancaGameLogic.actorCollection[i].ActorProperties.peerId);
            }
            return fishPropertiesList;
        }

        public string CreateRoomProperties() 
        {
            RoomProperties roomProperties = new RoomProperties("Ngu Si", 1L, 100L, "1", "100", ROOM_TYPE.NGU_SI);
            return JsonConvert.SerializeObject(roomProperties);
        }

        /// <summary>
        /// Only references are released. Jackpot, energy and main gun keep their values.
        /// </summary>
        private void Clear()
        {
            bancaGameLogic = null;
            offlineLogicManager = null;
            checkLogicOffline.Destroy();
            checkLogicOffline = null;
        }
        #endregion

        #region X2
        public float ReturnValueEnergyX2()
        {
            return energyX2;
        }

        /// <summary>
        /// Clamped at 1. For example, 0.95 + 0.1 stores 1.
        /// </summary>
        private void UpdateValueEnergy(float valueEnergy)
        {
            float resultValue = energyX2 + valueEnergy;
            if (resultValue >= 1)
            {
                energyX2 = 1;
            }
            else
            {
                energyX2 = resultValue;
            }
        } 
        #endregion

        /// <summary>
        ///  Others
        /// </summary>
        #region Others
        private int GetSittingId(int number)
        {
            // Maps seat index 0 to 3 to the CONFIG seat constants. Any other index returns 11.
            if (number == 0)
            {
                return CONFIG.SITTING_ID_1;
            }
            else if (number == 1)
            {
                return CONFIG.SITTING_ID_2;
            }
            else if (number == 2)
            {
                return CONFIG.SITTING_ID_3;
            }
            else if (number == 3)
            {
                return CONFIG.SITTING_ID_4;
            }
            else
            {
                return 11;
            }
        }

        /// <summary>
        /// Health equals the type's money multiplier for types below 102, 101 included, so
        /// higher-paying fish need more hits. Types 102 and above get 30, and unlisted types read
        /// the first multiplier.
        /// </summary>
        public float GetHeathFishByType(int fishType) 
        {
            int healthFish = 0;
            if (fishType < 102)
            {
                healthFish = Fishing2ApiConfig.Instance.gameData.FishMultiMoney[GetIndexFishByType(fishType)];
            }
            else
            {
                healthFish = 30;
            }
            return healthFish;
        }

        private int GetPathIdByType(int fishType) 
        {
            // Path ranges use exclusive upper bounds. Types below 10 get 1–98, 10 to 13 get
            // 200–249, 102 gets 1001–1004, and all others get 300–349.
            if (fishType < 10)
            {
                return UnityEngine.Random.Range(1, 99);
            }
            else if (fishType < 14)
            {
                return UnityEngine.Random.Range(200, 250);
            }
            else if (fishType <= 101)
            {
                return UnityEngine.Random.Range(300, 350);
            }
            else if (fishType == 102)
            {
                return UnityEngine.Random.Range(1001, 1005); 
            }
            else
            {
                return UnityEngine.Random.Range(300, 350);
            }
        }

        private float GetTimeMoveByType(int fishType) 
        {
            // Integer move times: 12–18 for types up to 10, 20–22 for types 11 to 13, and a fixed
            // 26 otherwise.
            if (fishType <= 10)
            {
                return UnityEngine.Random.Range(12, 19);
            }
            else if (fishType <= 13)
            {
                return UnityEngine.Random.Range(20, 23);
            }
            else
            {
                return 26;
            }
        }

        private int GetIndexId() 
        {
            // Incremented before returning, so ids never repeat within a session.
            createFishId++;
            return createFishId;
        }
        private static string GetTimeServerBonus(float bonusSecond)
        {
            // The server time is treated as seconds, bonusSecond is added, and the sum is turned
            // into a timestamp from DateTime.MinValue with four fractional-second digits.
            TimeSpan t = TimeSpan.FromSeconds(SyncTimeControl.Instance.GetCurrentTimeServer() + bonusSecond);

            return (DateTime.MinValue + t).ToString("dd/MM/yyyy HH:mm:ss.ffff");
        }

        /// <summary>
        /// Type bands: up to 4 gives 4, 5–8 gives 10, 9–12 gives 20, 13–16 gives 35, 17–101 gives
        /// 20, 102–1000 gives 60, and anything above stays 999.
        /// </summary>
        public long SetRatioFishById(int fishType)
        {
            long targetMultiplier = 999;
            if (fishType <= 4)
            {
                targetMultiplier = 4;
            }
            else if (fishType <= 8)
            {
                targetMultiplier = 10;
            }
            else if (fishType <= 12)
            {
                targetMultiplier = 20;
            }
            else if (fishType <= 16)
            {
                targetMultiplier = 35;
            }
            else if (fishType <= 101)
            {
                targetMultiplier = 20;
            }
            else if (fishType <= 1000)
            {
                targetMultiplier = 60;
            }
            return targetMultiplier;
        }

        private int GetIntByTypeGun(int typeGun)
        {
            // Turns CONFIG gun ids 1 to 9 into indexes 0 to 8 for ListGunMoney and
            // JackpotTakeRatePerGun. An unrecognised id falls back to index 0.
            int gunType = 0;
            if (typeGun == CONFIG.GUN_ID_1)
            {
                gunType = 0;
            }
            else if (typeGun == CONFIG.GUN_ID_2)
            {
                gunType = 1;
            }
            else if (typeGun == CONFIG.GUN_ID_3)
            {
                gunType = 2;
            }
            else if (typeGun == CONFIG.GUN_ID_4)
            {
                gunType = 3;
            }
            else if (typeGun == CONFIG.GUN_ID_5)
            {
                gunType = 4;
            }
            else if (typeGun == CONFIG.GUN_ID_6)
            {
                gunType = 5;
            }
            else if (typeGun == CONFIG.GUN_ID_7)
            {
                gunType = 6;
            }
            else if (typeGun == CONFIG.GUN_ID_8)
            {
                gunType = 7;
            }
            else if (typeGun == CONFIG.GUN_ID_9)
            {
                gunType = 8;
            }
            return gunType;
        }

        private int GetIndexFishByType(int fishType)
        {
            // Types 1–17 map to type−1, 101 to 17 and 102 to 18. Any other type maps to 0, the
            // first fish type's entry.
            switch (fishType)
            {
                case 1:
                    {
                        return 0;
                    }
                case 2:
                    {
                        return 1;
                    }
                case 3:
                    {
                        return 2;
                    }
                case 4:
                    {
                        return 3;
                    }
                case 5:
                    {
                        return 4;
                    }
                case 6:
                    {
                        return 5;
                    }
                case 7:
                    {
                        return 6;
                    }
                case 8:
                    {
                        return 7;
                    }
                case 9:
                    {
                        return 8;
                    }
                case 10:
                    {
                        return 9;
                    }
                case 11:
                    {
                        return 10;
                    }
                case 12:
                    {
                        return 11;
                    }
                case 13:
                    {
                        return 12;
                    }
                case 14:
                    {
                        return 13;
                    }
                case 15:
                    {
                        return 14;
                    }
                case 16:
                    {
                        return 15;
                    }
                case 17:
                    {
                        return 16;
                    }
                case 101:
                    {
                        return 17;
                    }

                case 102:
                    {
                        return 18;
                    }
                default:
                    {
                        return 0;
                    }
            }
        }
        #endregion
    }
}
