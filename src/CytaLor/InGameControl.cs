/*
 * Turns Photon operation responses for a fish-shooting room into state on the shared GameLogic,
 * its actor collection and the in-game UI, and sends the local player's shots, hits, chat, gun
 * changes and exit as requests. Handlers read positional response parameters: JSON strings for
 * actors and rooms, and comma-separated records for fish and leaderboards. Fish and other players'
 * bullets are not spawned at once. They are queued with a server-time creation moment, and Update
 * drains both queues each frame once the synchronized server time reaches that moment. Init must
 * run first, since it builds the queues, object pools and the gameLogic and pathStore references
 * and then replays any cached join response. ClearInfo resets actors, prefabs, queues and game
 * state whenever a room is entered, left or restarted.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace CytaLor {

/// <summary>
/// Overrides the response handlers and request senders of GameControl. OnEnable registers this
/// instance with ReceiveResponse, which only happens while the Photon connection is up.
/// </summary>
public class InGameControl : GameControl {

    /***
     * Variables
     ***/

    #region PUBLIC

    public InGameUI inGameUI;

    #endregion

    #region PRIVATE

    /// <summary>
    /// Fish waiting for their server-time creation moment. CreateFish and the special-turn and
    /// treasure handlers fill it, Update moves due entries into gameLogic, and ClearInfo and the
    /// clear handlers empty it. It is created only on the first Init, so it is null before that and
    /// after OnDestroy.
    /// </summary>
    List<FishProperty> listCreateFish;
    /// <summary>
    /// Shots reported by HandleResponseShotInfo that are waiting for their creation time. When an
    /// entry is due, Update either spawns the bullet or applies its money, then removes the entry.
    /// </summary>
    List<BulletInfo> listCreateBullet;
    /// <summary>
    /// The GameLogic component on this same GameObject, fetched in Init. Almost every handler
    /// dereferences it, so responses arriving before Init would fail.
    /// </summary>
    GameLogic gameLogic;
    /// <summary>
    /// Resolves path ids to point arrays for fish. Init also treats a null value here as the sign
    /// that pools, queues and references have not been built yet.
    /// </summary>
    PathStore pathStore;

    #endregion

    /***
     * F U N C T I O N S
     ***/

    #region RECEIVE RESPONSE

    public override void HandleResponseOtherPlayerJoinBoard(OperationResponse operationResponse) {
        // Parameter 1 is the joining actor as JSON and parameter 2 is that actor's cash speed.
        String actorInfoString = (string)operationResponse[1];
        float CASH_SPEED = (float)operationResponse[2];
        ActorProperty actorProperty = JsonConvert.DeserializeObject<ActorProperty>(actorInfoString);
        // An actor whose sittingId matches none of the four seat ids in the config is ignored
        // completely. No actor is set up, no notice is shown and SetViewer is not called.
        if (actorProperty.sittingId != Config.GetInstance().configSetting.sitting_1_id && actorProperty.sittingId != Config.GetInstance().configSetting.sitting_2_id && actorProperty.sittingId != Config.GetInstance().configSetting.sitting_3_id && actorProperty.sittingId != Config.GetInstance().configSetting.sitting_4_id) {
            return;
        }
        gameLogic.actorCollection.SetupPlayer(actorProperty, CASH_SPEED);
        // When the local player has no actor, SetupPlayer is also called with null, the same call
        // SetViewer makes for a viewer.
        if (MainPlayerInfo._instance.actor == null) {
            gameLogic.actorCollection.SetupPlayer(null, CASH_SPEED);
        }
        inGameUI.roomNotify.ShowNotifyJoinRoom(actorProperty.nickName);
        // If a special turn is already running, the newcomer's gun is switched to the configured
        // special gun at once. Its actor is fetched by peer id after SetupPlayer has added it.
        if (gameLogic.gameState == GAME_STATE.SPECIAL) {
                Actor actorNew = gameLogic.actorCollection.GetActorById(actorProperty.peerId);
                actorNew.ChangeGunType(Config.GetInstance().configSetting.gun_id_special);
        }
        // Re-applies the viewer or player UI from gameLogic.isViewer, which this handler does not
        // change.
        SetViewer();
    }

    /// <summary>
    /// Handles a normal room join, either live or replayed from the cache by Init. The room JSON in
    /// parameter 3 is stored before SetInfoRoom runs because SetInfoRoom reads roomProperty for the
    /// background, title and detector call.
    /// </summary>
    public override void HandleResponseOnJoinRoom(OperationResponse operationResponse) {
        gameLogic.startGame = true;
        string roomPropertyString = (string)operationResponse[3];
        gameLogic.roomProperty = JsonConvert.DeserializeObject<RoomProperty>(roomPropertyString);
        SetInfoRoom(operationResponse);

        // The jackpot value in parameter 4 is shown only in normal rooms, and only when the server
        // sent it.
        if (gameLogic.gameType == GAME_TYPE.NORMAL_GAME_TYPE && operationResponse[4] != null) {
            long value = (long)operationResponse[4];
            inGameUI.UpdateValueJackpot(value);
        }
    }

    /// <summary>
    /// Shared room setup for a normal join and a battle start. It reads actor JSON strings from
    /// parameter 1, fish records from 2, cash speeds from 5 and viewer info from 6. Callers must
    /// set roomProperty and gameType first. Any exception from a missing parameter, a bad cast or a
    /// bad parse is caught and logged, and a command popup with BLOCK_USER is shown.
    /// </summary>
    void SetInfoRoom(OperationResponse operationResponse) {
        // This call sits outside the try so the loading screen is hidden even if the first
        // statement inside throws.
        ScreenManager.getInst().HiddenLoadingScreen();
        try {
            CountTimeInGame.instance.OnAction();
            ScreenManager.getInst().HiddenLoadingScreen();
            string numberMoneyString = string.Empty;
            if (gameLogic.actorCollection == null) {
                gameLogic.actorCollection = new ActorCollection();
            }
            // Wipes the previous room's actors, prefabs, queues and state before the new data is
            // applied.
            ClearInfo();

            String[] actorInfoStringArray = (String[])operationResponse[1];
            // Starts as four zeros and is replaced only in normal rooms that sent parameter 5. It
            // is indexed by actor position below, so in normal rooms the actor array must not be
            // longer than this array.
            float[] CASH_SPEED_ARRAY = new float[4];
            if (gameLogic.gameType == GAME_TYPE.NORMAL_GAME_TYPE && operationResponse[5] != null) {
                CASH_SPEED_ARRAY = (float[])operationResponse[5];
            }
            // kiểm tra xem mình có phải Viewer hay không
            if (operationResponse[6] != null) {
                // The viewer flag from parameter 6 marks a bad viewer only in normal rooms, and
                // only there does the viewer countdown start. If parameter 6 is absent,
                // isBadViewer keeps its previous value.
                string viewer_info = (string)operationResponse[6];
                var actorInfo = JsonConvert.DeserializeObject<ActorProperty>(viewer_info);
                if (actorInfo.viewerType == VIEWER_TYPE.BAD_VIEWER && GameLogic.instance.gameType == GAME_TYPE.NORMAL_GAME_TYPE) {
                    gameLogic.isBadViewer = true;
                    CountTimeInGame.instance.StartCountTimeViewer();
                }
                else {
                    gameLogic.isBadViewer = false;
                }
            }

            // The local player counts as a viewer unless their id appears in the actor list with a
            // sittingId other than 11.
            gameLogic.isViewer = true; // default
            for (int i = 0; i < actorInfoStringArray.Length; i++) {
                ActorProperty actorProperty = JsonConvert.DeserializeObject<ActorProperty>(actorInfoStringArray[i]);
                if (actorProperty.peerId == MainPlayerInfo._instance.id && actorProperty.sittingId != 11) {
                    gameLogic.isViewer = false; // update
                }
                // Battle rooms always pass 0. In a normal room with speeds {0.5, 1.2, 0, 0}, the
                // second actor gets 1.2.
                float CASH_SPEED = gameLogic.gameType == GAME_TYPE.NORMAL_GAME_TYPE ? CASH_SPEED_ARRAY[i] : 0;
                // setup actors
                gameLogic.actorCollection.SetupPlayer(actorProperty, CASH_SPEED);
                // Overwritten on every pass, so it ends up holding the last actor's battleMoney.
                gameLogic.moneyBattle = actorProperty.battleMoney;

                // add player to lead board
                if (gameLogic.gameType == GAME_TYPE.BATTLE_GAME_TYPE) {
                    inGameUI.battleUI.AddPlayerToLeaderBoard(actorProperty.peerId, actorProperty.nickName);
                }
            }

            // Battle rooms take their background index from the room money. Normal rooms use
            // multiBaseMoney, and their title string comes from AppUtils.
            if (gameLogic.gameType == GAME_TYPE.BATTLE_GAME_TYPE) {
                // setup background
                int numberRoom = AppUtils.ConvertNumberRoomBattle(gameLogic.roomProperty.money);
                // When Config.isBuildBoot is set, the background is skipped in both branches.
                if (!Config.isBuildBoot) {
                    inGameUI.backGround.SetBackGround(numberRoom);
                }
                inGameUI.battleUI.FillInfoToLeaderBoard();
                // setup title room
                inGameUI.SetTitleBattle(gameLogic.roomProperty.money, gameLogic.roomProperty.roomId);
                inGameUI.BtnBattleGame();
                // With room money 500 this gives "Battle 500", which is passed to
                // DetectorControler.GoToRoom at the end.
                numberMoneyString = "Battle " + gameLogic.roomProperty.money;
            }
            else { // NORMAL GAME TYPE
                // setup background
                int numberRoom = AppUtils.ConvertNumberRoomNormal(gameLogic.roomProperty.multiBaseMoney);
                if (!Config.isBuildBoot) {
                    inGameUI.backGround.SetBackGround(numberRoom, true);
                }
                numberMoneyString = AppUtils.ConvertNameNormalToMoney(gameLogic.roomProperty.multiBaseMoney);
                inGameUI.SetTitleRoom(numberMoneyString, gameLogic.roomProperty.multiBaseMoney, gameLogic.roomProperty.roomId);
                inGameUI.BtnNormalGame();
            }
            // Runs after all real players are set up, so the extra null-seat setup for viewers
            // comes last.
            SetViewer();

            if (gameLogic.gameType == GAME_TYPE.BATTLE_GAME_TYPE) {
                // Needs the actor views created by SetupPlayer above, because it reads their
                // avatar transforms.
                GetListSavePos();
            }

            String[] fishInfoArray = (String[])operationResponse[2];
            // Fish are only queued here. Update spawns them once their server creation time is
            // reached.
            CreateFish(fishInfoArray);
            inGameUI.ListBtnStartGame();
            DetectorControler._instance.GoToRoom(gameLogic.roomProperty.roomId, numberMoneyString);
        }
        catch (Exception xx) {
            // Any failure in room setup ends with the same error popup carrying the BLOCK_USER
            // command.
            AppUtils.DebugLog(xx + "");
            ScreenManager.getInst().ShowCommandPopup("ERROR_UNKNOW", COMMAND_SERVER.BLOCK_USER);
        }

    }

    /// <summary>
    /// Rebuilds StorageActorCollection from scratch. For each actor it records the avatar
    /// transform, the peer id truncated to int, the nickname and the sitting id from its view. Each
    /// actor is fetched again through GetActorById using its own peer id.
    /// </summary>
    void GetListSavePos() {
        StorageActorCollection._instance.ClearList();
        for (int i = 0; i < gameLogic.actorCollection.Count; i++) {
            Actor actorTemp = gameLogic.actorCollection.GetActorById(gameLogic.actorCollection[i].property.peerId);
            StorageActorCollection._instance.AddStorageActorCollection(actorTemp.actorView.infoActorView.avatar.gameObject.transform,
                                                                       (int)gameLogic.actorCollection[i].property.peerId,
                                                                       gameLogic.actorCollection[i].property.nickName,
                                                                       actorTemp.actorView.infoActorView.sittingId);
        }
    }

    /// <summary>
    /// Parameter 1 holds fish records in the comma format CreateFish parses.
    /// </summary>
    public override void HandleResponseCreateFish(OperationResponse operationResponse) {
        String[] fishInfoArray = (String[])operationResponse[1];
        CreateFish(fishInfoArray);
    }

    /// <summary>
    /// Starting a special turn first empties the pending queue and removes leftover fish through
    /// HandleResponseClearFish. It then queues the new fish as FISH_KIND.NORMAL and allows shooting
    /// in the special turn.
    /// </summary>
    public override void HandleResponseCreateSpecialFishTurn(OperationResponse operationResponse) {
        HandleResponseClearFish(operationResponse);

        string[] fish_string_array = (string[])operationResponse[1];
        foreach (var fish_info in fish_string_array) {
            // The fields are id, type id, creation time, path id, start point, speed and an
            // optional seventh line number. Fewer than six fields throws an
            // IndexOutOfRangeException.
            var fish_info_array = fish_info.Split(',');
            int fish_id             = int.Parse(fish_info_array[0]);
            int fish_type_id        = int.Parse(fish_info_array[1]);
            string fish_create_time = (fish_info_array[2]);
            int path_id             = int.Parse(fish_info_array[3]);
            float fish_start_point  = float.Parse(fish_info_array[4]);
            float move_speed        = float.Parse(fish_info_array[5]);

            int fishLine = 0;
            if (Config.isShowDebug) {
                // The line number is parsed only when Config.isShowDebug is set. A record with six
                // fields, or debug mode off, leaves it at 0.
                fishLine    = fish_info_array.Length < 7 ? 0 : int.Parse(fish_info_array[6]);
            }

            // Turns the path id into the point array the fish will follow.
            int[] pathArray = pathStore.GetPathNormal(path_id);

            FishProperty prop_temp = new FishProperty(fish_id, fish_type_id, fish_create_time, pathArray, fish_start_point, move_speed, fishLine, FISH_KIND.NORMAL);
            // A fish is skipped if an equal entry is already queued or gameLogic already holds a
            // live fish with this id. The same fish therefore cannot be spawned twice from
            // repeated messages.
            if (!listCreateFish.Contains(prop_temp)) {
                if (!gameLogic.IsExistFish(fish_id)) {
                    // Only entries that will actually be queued get SetCreateTime. Update then
                    // compares their startTimeCreated with the server time.
                    prop_temp.SetCreateTime();
                    listCreateFish.Add(prop_temp);
                }
            }
        }
        // HandleResponseNotShotInFreeTurn sets this back to false.
        MainPlayerInfo._instance.SetShotInSpecial(true);
    }

    /// <summary>
    /// Parameter 1 is a single fish record, not an array. It uses the same fields as CreateFish but
    /// is queued as FISH_KIND.TREASURE.
    /// </summary>
    public override void HandleResponseCreateTreasureFish(OperationResponse operationResponse) {
        String fishInfo = (String)operationResponse[1];
        String[] fishInfoArray = fishInfo.Split(',');
        int idFish = int.Parse(fishInfoArray[0]);
        int fishTypeId = int.Parse(fishInfoArray[1]);
        String createTimeFish = (fishInfoArray[2]);
        int fishPathId = int.Parse(fishInfoArray[3]);
        float fishStartPointId = float.Parse(fishInfoArray[4]);
        float moveSpeed = float.Parse(fishInfoArray[5]);
        int fishLine = 0;
        if (Config.isShowDebug) {
            fishLine = fishInfoArray.Length < 7 ? 0 : int.Parse(fishInfoArray[6]);
        }
        // The treasure fish gets its path from the same path store as a normal fish.
        int[] pathArray = pathStore.GetPathNormal(fishPathId);
        FishProperty props = new FishProperty(idFish,
                                              fishTypeId, createTimeFish,
                                              pathArray,
                                              fishStartPointId, moveSpeed, fishLine, FISH_KIND.TREASURE);
        // The duplicate check matches CreateFish: no entry is added if an equal one is queued or a
        // live fish already has this id.
        if (!listCreateFish.Contains(props)) {
            if (!gameLogic.IsExistFish(idFish)) {
                props.SetCreateTime();
                listCreateFish.Add(props);
            }
        }
    }


    public override void HandleResponseKillTreasureFish(OperationResponse operationResponse)
    {
        AudioManager.getInst().PlayCoinAudio();
        // Parameters: 1 is the actor id, 2 the skin bet money, 3 the new balance, 4 the skin name,
        // 5 the fish id and 6 the battle points.
        var skliBetMoney = (int)operationResponse[2];
        var fishId = (int)operationResponse[5];
        var newMoneyPlayer = (long)operationResponse[3];
        var actorId = (int)operationResponse[1];
        var nameSkin = (string)operationResponse[4];
        // Passes true as the last argument, where the headshot handler passes false.
        gameLogic.KillFish(fishId, actorId, newMoneyPlayer, nameSkin, skliBetMoney, FISH_REWARD_TYPE.NONE, true);

        // update point battle game
        if (gameLogic.gameType == GAME_TYPE.BATTLE_GAME_TYPE) {
            // Parameter 6 is read only in battle rooms, where it updates the leaderboard points.
            long money = (long)operationResponse[6];
            inGameUI.battleUI.UpdatePointPlayer(actorId, money);
        }

        // update cash
        Actor actorUpdateCash = gameLogic.actorCollection.GetActorById(actorId);
        if (actorUpdateCash != null) {
            actorUpdateCash.SetMoney(newMoneyPlayer);
        }
    }

    public override void HandleResponseShotInfo(OperationResponse operationResponse) {
        // Parameter 1 is the bullet string and parameter 2 the shooter's balance after the shot.
        // The balance travels with the bullet and is applied by Update when the bullet becomes
        // due, not on arrival.
        string bulletInfo = (string)operationResponse[1];
        long newMoneyPlayer = (long)operationResponse[2];
        BulletInfo bullInfo = new BulletInfo(bulletInfo);
        // The creation time comes from the bullet's own createTimeString field.
        bullInfo.SetCreateTime(bullInfo.createTimeString);
        bullInfo.SetMoney(newMoneyPlayer);
        listCreateBullet.Add(bullInfo);
        // In normal rooms, parameter 4 updates the progress bar of the actor in the bullet's seat,
        // if that seat is occupied.
        if (gameLogic.gameType == GAME_TYPE.NORMAL_GAME_TYPE && operationResponse[4] != null) {
            float CASH_SPEED = (float)operationResponse[4];
            Actor actorUpdateProgress = gameLogic.actorCollection.GetActorBySittingId(bullInfo.sittingId);
            if (actorUpdateProgress != null) {
                actorUpdateProgress.actorView.UpdateProgress(CASH_SPEED, actorUpdateProgress.property.peerId);
            }
        }
    }

    public override void HandleResponseFishHeadShot(OperationResponse operationResponse) {
        AudioManager.getInst().PlayCoinAudio();
        // Parameters: 1 is the fish id, 2 the actor id, 3 the new balance, 4 the skin name, 5 the
        // skin bet, 6 the battle points, 7 the jackpot and 8 the optional reward type.
        int fishId = (int)operationResponse[1];
        int actorId = (int)operationResponse[2];
        long newMoney = (long)operationResponse[3];
        string nameSkin = (string)operationResponse[4];
        int skinBetMoney = (int)operationResponse[5];
        // Only kills by the local player are reported to DetectorControler. The fish is looked up
        // before KillFish is called.
        if (MainPlayerInfo._instance.actor != null && actorId == MainPlayerInfo._instance.GetActorId()) {
            Fish fish = gameLogic.GetFishById(fishId);
            if (fish != null) {
                DetectorControler._instance.Die(fish.fishType);
            }
        }
        FISH_REWARD_TYPE rewardType = FISH_REWARD_TYPE.NONE;
        // A missing reward type is left as NONE.
        if (operationResponse[8] != null) {
            rewardType = (FISH_REWARD_TYPE)operationResponse[8];
        }
        gameLogic.KillFish(fishId, actorId, newMoney, nameSkin, skinBetMoney, rewardType, false);

        // update point battle game
        if (gameLogic.gameType == GAME_TYPE.BATTLE_GAME_TYPE) {
            long money = (long)operationResponse[6];
            inGameUI.battleUI.UpdatePointPlayer(actorId, money);
        }

        // update jackpot
        if (gameLogic.gameType == GAME_TYPE.NORMAL_GAME_TYPE && operationResponse[7] != null) {
            long jackpot = (long)operationResponse[7];
            inGameUI.UpdateValueJackpot(jackpot);
        }

        // update Cash
        Actor actorUpdateCash = gameLogic.actorCollection.GetActorById(actorId);
        if (actorUpdateCash != null) {
            actorUpdateCash.SetMoney(newMoney);
        }
    }

    public override void HandleResponseLeaveRoom(OperationResponse operationResponse) {
        // Parameter 1 is the new gem balance and parameter 2 a second balance. The second is
        // applied only when it is greater than zero.
        long gem = (long)operationResponse[1];
        long glod = (long)operationResponse[2];
        MainPlayerInfo._instance.gem = gem;
        if (glod > 0) {
            MainPlayerInfo._instance.SetNormelor(glod);
        }
        // The local actor and the shot controller are cleared before the menu screen is shown.
        MainPlayerInfo._instance.actor = null;
        inGameUI.shotController.Clear();
        ScreenManager.getInst().HideEndGamePopup();
        gameLogic.roomProperty = null;
        LOBBY_TYPE lobby_type = LOBBY_TYPE.NORMAL;
        // The player goes back to the lobby that matches the current game type. gameType itself is
        // not reset here.
        if (gameLogic.gameType == GAME_TYPE.BATTLE_GAME_TYPE) {
            lobby_type = LOBBY_TYPE.BATTLE;
        }
        ScreenManager.getInst().HideAllPopup();
        ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN, lobby_type);
        inGameUI.SetTimeCount(false, 0);
        gameLogic.startGame = false;
        // ClearInfo runs last and also resets the game state to NORMAL.
        ClearInfo();
    }

    public override void HandleResponseOtherExitRoom(OperationResponse operationResponse) {
        // Removes the actor described by the JSON in parameter 1.
        String actorInfoString = (String)operationResponse[1];
        ActorProperty actorProperty = JsonConvert.DeserializeObject<ActorProperty>(actorInfoString);
        gameLogic.actorCollection.RemoveActor(actorProperty);
    }

    // Change gun type(nòng súng)
    public override void HandleChangeTypeGun(OperationResponse operationResponse) {
        // Parameter 1 is the new gun id and parameter 2 the seat. The seat is expected to hold an
        // actor, since its result is used directly.
        var gunType = (int)operationResponse[1];
        var sittingId = (int)operationResponse[2];
        Actor actortemp = gameLogic.actorCollection.GetActorBySittingId(sittingId);
        actortemp.ChangeGunType(gunType);
    }

    public override void HandleResponseLogin(OperationResponse operationResponse) {
        // Parameter 5 is the gem balance and parameter 8 the config as JSON.
        long gemScore = (long)operationResponse[5];

        // Lưu thông tin config
        string configJson = (string)operationResponse[8];
        ConfigSetting configSettingModel = JsonConvert.DeserializeObject<ConfigSetting>(configJson);
        // The parsed ConfigSetting is handed to Config.GetInstance. The seat and gun ids read
        // elsewhere come from Config.GetInstance().configSetting.
        Config.GetInstance(configSettingModel);

        MainPlayerInfo._instance.gem = gemScore;
        inGameUI.shotController.Clear();
        MainPlayerInfo._instance.actor = null;
        ScreenManager.getInst().HiddenLoadingScreen();
        gameLogic.roomProperty = null;

        // Returns to the menu lobby that matches the current game type, then clears all room
        // state.
        if (gameLogic.gameType == GAME_TYPE.NORMAL_GAME_TYPE) {
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN, LOBBY_TYPE.NORMAL);
        }
        else {
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN, LOBBY_TYPE.BATTLE);
        }
        ClearInfo();
    }

    /// <summary>
    /// Shows the battle results. Each record in parameter 1 reads nickname,money,points,rank, so
    /// "p1,1000,250,1" gives money 1000, points 250 and rank 1. Parameter 2 is the new gem balance.
    /// The popup's final flag is true only when parameter 3 is present.
    /// </summary>
    public override void HandleEndGameBattle(OperationResponse operationResponse) {
        AudioManager.getInst().PlayEndGameBattleAudio();
        String[] LeaderboardArray = (String[])operationResponse[1];

        List<string> ListNickName = new List<string>();
        List<long> ListMoney = new List<long>();
        List<long> ListPoint = new List<long>();
        List<int> ListRank = new List<int>();
        List<int> ListPlayerId = new List<int>();

        for (var i = 0; i < LeaderboardArray.Length; i++) {
            string[] valueInfoArray = LeaderboardArray[i].Split(',');
            string nickName = valueInfoArray[0];
            long money = long.Parse(valueInfoArray[1]);
            long point = long.Parse(valueInfoArray[2]);
            int rank = int.Parse(valueInfoArray[3]);
            ListNickName.Add(nickName);
            ListMoney.Add(money);
            ListPoint.Add(point);
            ListRank.Add(rank);
            // Player ids are matched by nickname. A nickname with no actor, such as someone who
            // already left, gives id 0.
            Actor ranked = gameLogic.actorCollection.Find(actor => actor.property.nickName == nickName);
            ListPlayerId.Add(ranked == null ? 0 : (int)ranked.property.peerId);
        }
        long gem = (long)operationResponse[2];
        MainPlayerInfo._instance.gem = gem;

        if (!operationResponse.Parameters.ContainsKey(3)) {
            ScreenManager.getInst().ShowEndGamePopup(ListNickName, ListPoint, ListMoney, ListPlayerId, false);
        }
        else {
            ScreenManager.getInst().ShowEndGamePopup(ListNickName, ListPoint, ListMoney, ListPlayerId, true);
        }
        // After the popup, shooting stops, bullets and leftover fish are cleared, and the battle
        // timer is cancelled.
        inGameUI.CancelShoot();
        gameLogic.ClearBullet();
        gameLogic.RemoveListFishRedundancy();
        inGameUI.battleUI.battleTime.CancelCountTime();
    }

    /// <summary>
    /// Hides the results, clears state and starts the new round. StartBattleGame goes through
    /// SetInfoRoom, which calls ClearInfo again.
    /// </summary>
    public override void HandleStartBattleGame(OperationResponse operationResponse) {
        ScreenManager.getInst().HideEndGamePopup();
        ClearInfo();
        StartBattleGame(operationResponse);
    }

    /// <summary>
    /// Clears the room and the local actor, then hands the whole response to the waiting panel.
    /// </summary>
    public override void HandleRematchGame(OperationResponse operationResponse) {
        ScreenManager.getInst().HideEndGamePopup();
        inGameUI.shotController.Clear();
        ClearInfo();
        MainPlayerInfo._instance.actor = null;
        ScreenManager.getInst().waitingPanel.HandleRematchGame(operationResponse);
    }

    /// <summary>
    /// Starts a battle room. The room JSON is in parameter 4 here, not in 3 as for a normal join,
    /// and parameter 3 holds the start countdown. Called by HandleStartBattleGame and by Init for a
    /// cached battle response.
    /// </summary>
    public void StartBattleGame(OperationResponse operationResponse) {
        gameLogic.startGame = true;
        AudioManager.getInst().PlayChallengeGameAudio();
        string roomPropertyString = (String)operationResponse[4];
        RoomProperty roompro = JsonConvert.DeserializeObject<RoomProperty>(roomPropertyString);
        gameLogic.roomProperty = roompro;
        // roomProperty must already be set here, because SetInfoRoom reads its money and room id.
        SetInfoRoom(operationResponse);
        int startCountTime = (int)operationResponse[3];
        inGameUI.SetTimeCount(true, startCountTime);
    }

    public override void HandleCreateAI(OperationResponse operationResponse) {
        // Parameter 1 is the AI actor as JSON and parameter 2 its cash speed. It is set up and
        // announced like a joining player.
        string actorInfoString = (String)operationResponse[1];
        ActorProperty actorProperty = JsonConvert.DeserializeObject<ActorProperty>(actorInfoString);
        float CASH_SPEED = (float)operationResponse[2];
        gameLogic.actorCollection.SetupPlayer(actorProperty, CASH_SPEED);
        inGameUI.roomNotify.ShowNotifyJoinRoom(actorProperty.nickName);
    }

    public override void HandleClearAI(OperationResponse operationResponse) {
        // Parameter 1 is an array of peer ids. Each id must belong to an existing actor, because
        // the lookup result is dereferenced.
        var peerIdListAI = (long[])operationResponse[1];
        for (int i = 0; i < peerIdListAI.Length; i++) {
            var actor = gameLogic.actorCollection.GetActorById(peerIdListAI[i]);
            gameLogic.actorCollection.RemoveActor(actor.property);
        }
    }

    public override void HandleResponseShotInfoAI(OperationResponse operationResponse) {
        // For AI shots, only the balance is applied, and only to a seat whose actor is marked
        // isBoot. No bullet is queued.
        string bulletInfo = (string)operationResponse[1];
        long newMoneyPlayer = (long)operationResponse[2];
        BulletInfo bullInfo = new BulletInfo(bulletInfo);
        Actor actor = gameLogic.actorCollection.GetActorBySittingId(bullInfo.sittingId);
        if (actor != null && actor.property.isBoot) {
            actor.SetMoney(newMoneyPlayer);
        }
    }

    public override void HandleResponseTakeJackpot(OperationResponse operationResponse) {
        // Parameters: 1 is the peer id, 2 the new balance, 3 the jackpot amount, 4 the seconds
        // value and 5 the fish id. The peer must have an actor.
        long peerId = (long)operationResponse[1];
        // update money
        long newMoney = (long)operationResponse[2];
        Actor actorTmp = gameLogic.actorCollection.GetActorById(peerId);
        actorTmp.SetMoney(newMoney);

        long moneyTakeJackpot = (long)operationResponse[3];
        long secondsJackpot = (long)operationResponse[4];
        int fishId = (int)operationResponse[5];
        Fish fishTmp = gameLogic.GetFishById(fishId);
        // Only the local player's jackpot kills are reported to DetectorControler. TakeJackpot is
        // called even when the fish is no longer found.
        if (MainPlayerInfo._instance.actor != null && peerId == MainPlayerInfo._instance.GetActorId() && fishTmp != null) {
            DetectorControler._instance.Die(fishTmp.fishType);
        }
        gameLogic.TakeJackpot(fishTmp, peerId, moneyTakeJackpot, secondsJackpot);
    }

    public override void HandleResponseClearFish(OperationResponse operationResponse) {
        // Drops every pending fish, then lets gameLogic remove its leftover fish. The special-turn
        // handlers call this before changing fish.
        listCreateFish.Clear();
        for (int i = listCreateFish.Count - 1; i >= 0; i--) {
            listCreateFish.RemoveAt(i);
        }

        gameLogic.RemoveListFishRedundancy();
    }

    public override void HandleResponseTreasureAutoDie(OperationResponse operationResponse) {
        // Removes the single fish whose id is in parameter 1.
        var fishId = (int)operationResponse[1];
        gameLogic.RemoveFishRedundancy(fishId);
    }

    public override void HandleResponseShowNotify(OperationResponse operationResponse) {
        // Parameter 1 is cast to int and parameter 4 gives the notice type.
        var money = (int)operationResponse[1];
        var notifyType = (NOTIFICATION_TYPE)operationResponse[4];
        // Big-fish, take-jackpot and end-of-special-turn notices also read the gun id from
        // parameter 2 and the nickname from 3. Every other type reads a gem value from parameter
        // 12.
        if (notifyType == NOTIFICATION_TYPE.BIG_FISH || notifyType == NOTIFICATION_TYPE.TAKE_JACKPOT || notifyType == NOTIFICATION_TYPE.END_SPECIAL_TURN) {
            var gunId = (int)operationResponse[2];
            var nickname = (string)operationResponse[3];
            inGameUI.ShowGlobalNotify(money, gunId, nickname, notifyType);
        }
        else {
            var gem = (long)operationResponse[12];
            inGameUI.ShowGlobalNotify(money, gem);
        }
    }

    public override void HandleResponseConfirmMessage(OperationResponse operationResponse) {
        ScreenManager.getInst().HiddenLoadingScreen();
        // The confirm type in parameter 1 picks the action, and the full response is passed on for
        // its own parameters.
        var confirmType = (CONFIRM_MESSAGE)operationResponse[1];
        ConfirmMessageController.GetInstance().HandleProcess(confirmType, operationResponse);
    }

    public override void HandleResponseNotFindFish(OperationResponse operationResponse) {
        // Passes the fish id in parameter 1 on to gameLogic.NotFindFish.
        var fishId = (int)operationResponse[1];
        gameLogic.NotFindFish(fishId);
    }

    /// <summary>
    /// Ends a special turn. Pending fish are cleared, each id in parameter 1 is looked up with
    /// GetActorById and given the gun id at the same index in parameter 2, and the state returns to
    /// NORMAL.
    /// </summary>
    public override void HandleResponseFinishSpecialTurn(OperationResponse operationResponse) {
        HandleResponseClearFish(operationResponse);
        long[] sittingIdList = (long[])operationResponse[1];
        int[] gunIdList = (int[])operationResponse[2];
        for (var i = 0; i < sittingIdList.Length; i++) {
            Actor actortemp = gameLogic.actorCollection.GetActorById(sittingIdList[i]);
            actortemp.ChangeGunType(gunIdList[i]);
        }
        gameLogic.SetGameState(GAME_STATE.NORMAL);
    }

    public override void HandleResponseNotEnoughtMoney(OperationResponse operationResponse) {
        // Parameter 1 becomes both the local actor's balance and gem, so a local actor must exist.
        // The optional parameter 2 updates the second balance.
        var moneyBalance = (long)operationResponse[1];
        MainPlayerInfo._instance.actor.SetMoney(moneyBalance);
        MainPlayerInfo._instance.gem = moneyBalance;
        if (operationResponse.Parameters.ContainsKey(2)) {
            var rubi = (long)operationResponse[2];
            MainPlayerInfo._instance.SetNormelor(rubi);
        }
        // Buy opens the shop through inGameUI.ClickShop. The other choice sends the leave-room
        // request.
        ScreenManager.getInst().ShowOnlinePopup(10, "NOT_ENOUGH_MONEY", "BUTTON_BUY",
                                                ONLINE_POPUP_STATE.HAVE_CHOOSE,
                                                inGameUI.ClickShop, SendRequestExitGame, COMMAND_SERVER.NONE);
    }

    public override void HandleResponseNotShotInFreeTurn(OperationResponse operationResponse) {
        // Turns off shooting in the free turn that HandleResponseCreateSpecialFishTurn turned on,
        // and shows a toast.
        MainPlayerInfo._instance.SetShotInSpecial(false);
        ScreenManager.getInst().ShowToastPopup("NOT_ENOUGH_CONDITION");
    }

    public override void HandleResponseClearJackpot(OperationResponse operationResponse) {
        // Scans pending fish from the end and removes only the first one found with a type id
        // above 1000. With pending types [5, 1001, 3, 1002], only 1002 is removed.
        for (var i = listCreateFish.Count - 1; i >= 0; i--) {
            if (listCreateFish[i].fishTypeID > 1000) {
                listCreateFish.RemoveAt(i);
                break;
            }
        }
        gameLogic.RemoveJackpot();
    }

    public override void HandleResponseChatInGame(OperationResponse operationResponse) {
        // Parameter 1 is the sender's peer id and parameter 2 the text. Messages from senders with
        // no actor are dropped.
        var peerId = (int)operationResponse[1];
        var content = (string)operationResponse[2];
        var actor = gameLogic.actorCollection.GetActorById(peerId);
        if (actor == null) {
            return;
        }
        // The final flag is true only for the local player's own messages.
        if (MainPlayerInfo._instance.id != peerId) {
            inGameUI.listBtnInGame.chatInGameManager.ShowMessenger(actor.property.nickName, content, false);
        }
        else {
            inGameUI.listBtnInGame.chatInGameManager.ShowMessenger(actor.property.nickName, content, true);
        }
    }

    /// <summary>
    /// Sets up a battle as a spectator, without SetInfoRoom and without its try/catch. Parameter 2
    /// holds the actors, 3 the fish records, 4 the time remaining and 5 the room JSON. Init also
    /// calls it for a cached viewer response.
    /// </summary>
    public override void HandleResponseViewBattle(OperationResponse operationResponse) {
        CountTimeInGame.instance.OnAction();
        ScreenManager.getInst().HiddenLoadingScreen();
        if (gameLogic.actorCollection == null) {
            gameLogic.actorCollection = new ActorCollection();
        }
        ClearInfo();
        
        string roomPropertyString = (String)operationResponse[5];
        RoomProperty roomProperty = JsonConvert.DeserializeObject<RoomProperty>(roomPropertyString);
        gameLogic.roomProperty = roomProperty;
        // setup title room
        inGameUI.SetTitleBattle(gameLogic.roomProperty.money, gameLogic.roomProperty.roomId);
        // Fills the waiting panel's money and room labels, for example "#42" for room id 42.
        ScreenManager.getInst().waitingPanel.lbMoney.text = AppUtils.formatMoney4(gameLogic.roomProperty.money);
        ScreenManager.getInst().waitingPanel.roomText.text = "#" + gameLogic.roomProperty.roomId;
        // setup background
        int numberRoom = AppUtils.ConvertNumberRoomBattle(roomProperty.money);
        if (!Config.isBuildBoot) {
            inGameUI.backGround.SetBackGround(numberRoom);
        }
        String[] actorInfoStringArray = (String[])operationResponse[2];
        gameLogic.isViewer = true; // default
        for (int i = 0; i < actorInfoStringArray.Length; i++) {
            ActorProperty actorProperty = JsonConvert.DeserializeObject<ActorProperty>(actorInfoStringArray[i]);
            // Unlike SetInfoRoom, the player counts as seated here whenever their id appears at
            // all, with no sittingId check.
            if (actorProperty.peerId == MainPlayerInfo._instance.id) {
                gameLogic.isViewer = false; // update
            }
            // setup actors
            gameLogic.actorCollection.SetupPlayer(actorProperty, 0);
            // add player to lead board
            inGameUI.battleUI.AddPlayerToLeaderBoard(actorProperty.peerId, actorProperty.nickName);
            // Peer id and earned battle money are truncated to int, so values above int.MaxValue
            // would not keep their value.
            inGameUI.battleUI.UpdatePointPlayer((int)actorProperty.peerId, (int)actorProperty.earnedBattleMoney);
        }
        SetViewer();
        // Lay ra danh sach luu vi tri
        GetListSavePos();
        
        String[] fishInfoArray = (String[])operationResponse[3];
        CreateFish(fishInfoArray);
        // Hien thi thanh gio
        var timeRemaining = (int)operationResponse[4];
        // A remaining time of zero or less leaves the battle timer untouched.
        if (timeRemaining > 0) {
            inGameUI.battleUI.SetTimeCount(true, timeRemaining);
        }
    }

    public override void HandleResponseCreateJackpot(OperationResponse operationResponse) {
        // Wraps the single jackpot record in a one-element array so CreateFish can parse and queue
        // it like any other fish.
        var fishString = (string)operationResponse[1];
        string[] fisString = new string[1];
        fisString[0] = fishString;
        CreateFish(fisString);
    }

    public override void HandleResponseOpenLuckyBox(OperationResponse oprationResponse) {
        // Shows the treasure button when a lucky box opens.
        inGameUI.TurnOnOffButtonTreasure(true);
    }

    public override void HandleResponseRewardLuckyBox(OperationResponse oprationResponse) {
        // Parameter 1 is the reward type, 2 the second balance and 3 the cash. Hides the loading
        // screen and plays the treasure effect.
        var rewardType = (int)oprationResponse[1];
        var nNormelor = (long)oprationResponse[2];
        var cash = (long)oprationResponse[3];

        ScreenManager.getInst().HiddenLoadingScreen();
        ScreenManager.getInst().ShowEffectTreasure(rewardType, nNormelor, cash);
        // Auto mode is toggled only on the in-game screen, with no popup open and a local actor
        // present.
        if (ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN
            && !ScreenManager.getInst().isShowPopup && MainPlayerInfo._instance.actor != null) {
            MainPlayerInfo._instance.actor.TurnOnOffAuto();
        }
    }

    public override void HandleUpdateMoney(OperationResponse operationResponse) {
        // Parameter 1 becomes the gem balance. The cash speed in parameter 2 is read only when the
        // local id has an actor in the room.
        var gemScore = (long)operationResponse[1];
        MainPlayerInfo._instance.SetGemBalance(gemScore);
        if (gameLogic.actorCollection.GetActorById(MainPlayerInfo._instance.id) != null) {
            float CASH_SPEED = (float)operationResponse[2];
            Actor actorTmp = gameLogic.actorCollection.GetActorById(MainPlayerInfo._instance.id);
            if (actorTmp != null) {
                actorTmp.actorView.UpdateProgress(CASH_SPEED, actorTmp.property.peerId);
            }
        }
    }
    #endregion

    #region Update

    void Update() {
        // Forces a garbage collection every 90th frame, such as frame 180 but not 181.
        if (Time.frameCount % 90 == 0) {
            System.GC.Collect();
        }
        // Refreshed every frame. GetCurrentTimeServer returns 0 if the time source throws.
        GameLogic.instance.curTimeServer = GetCurrentTimeServer();

        // Both queues are drained only while SyncTimeControl reports that time updates are active.
        // Init and ReturnGame turn this on through SetUpdateTime.
        if (SyncTimeControl.instance.IsUpdateTime()) {
            // update listfishcreate
            for (int i = listCreateFish.Count - 1; i >= 0; i--) {
                if (listCreateFish[i].startTimeCreated <= GameLogic.instance.curTimeServer) {
                    // The server time is truncated to long. At 1000.7, a fish due at 1000.5 is
                    // created with time 1000.
                    gameLogic.CreateFish(listCreateFish[i], (long)GameLogic.instance.curTimeServer);
                    listCreateFish.RemoveAt(i);
                }
            }
            // update listBullet
            for (int j = listCreateBullet.Count - 1; j >= 0; j--) {
                // The two conditions below are exact opposites, so each due bullet takes exactly
                // one path and is removed either way.
                if (listCreateBullet[j].GetCreateTime() <= GameLogic.instance.curTimeServer) {
                    // chỉ tạo viên đạn, ko cập nhật tiền
                    if (listCreateBullet[j].sittingId != MainPlayerInfo._instance.GetActorSittingId() || MainPlayerInfo._instance.actor == null) {
                        Actor actorCreateBullet = gameLogic.actorCollection.GetActorBySittingId(listCreateBullet[j].sittingId);
                        // kiêm tra khi player thoát quá nhanh
                        if (actorCreateBullet != null) {
                            actorCreateBullet.CreateBulletObject(listCreateBullet[j]);
                            //◘  UPDATE MONEY VIEW
                            actorCreateBullet.actorView.UpdateMoneyView(listCreateBullet[j].GetMoney());
                        }
                    }
                    // Chỉ cập nhật tiền, ko tạo vien đạn
                    if (listCreateBullet[j].sittingId == MainPlayerInfo._instance.GetActorSittingId() && MainPlayerInfo._instance.actor != null) {
                        // A due bullet from the local seat only sets the local balance.
                        MainPlayerInfo._instance.actor.SetMoney(listCreateBullet[j].GetMoney());
                    }
                    listCreateBullet.RemoveAt(j);
                }
            }
        }
    } // end Update

    #endregion

    #region SEND REQUEST
    /// <summary>
    /// Velocities are divided by Constant.scaleX and Constant.scaleY before sending. For example,
    /// vx 3 with scaleX 1.5 is sent as 2. The bullet goes as JSON in parameter 1, and the shot is
    /// also reported to DetectorControler.
    /// </summary>
    public override void SendRequestShot(int sittingId, float velocityX, float velocityY, int gunId, String bulletId) {
        BulletInfo bulletInfo = new BulletInfo(sittingId, velocityX/Constant.scaleX, velocityY/Constant.scaleY, gunId, bulletId);
        String bulletInfoString = bulletInfo.GetInfoStringJson();
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        parameter[1] = bulletInfoString;
        SendRequest.getInst().MST_Client_Shot(parameter);
        DetectorControler._instance.Shot(gunId);
    }

    public override void SendRequestFishHeadshot(int fishId, int gunType, String bulletId, int fishType) {
        // Sends fish id, gun and bullet id as JSON in parameter 1. The fish type is used only for
        // the DetectorControler collision report.
        FishCollissionData fishCollissionData = new FishCollissionData(fishId, gunType, bulletId);
        String fishCollissionDataString = fishCollissionData.GetInfoStringJson();
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        parameter[1] = fishCollissionDataString;
        SendRequest.getInst().MST_Client_Fish_Headshot(parameter);
        DetectorControler._instance.Collision(gunType, fishType);
    }

    public override void SendRequestExitGame() {
        // The leave request carries no parameters. The reply is handled by
        // HandleResponseLeaveRoom.
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        SendRequest.getInst().MST_Client_Leave_Room(parameter);
    }

    public override void SendChatInGame(string messenger) {
      Dictionary<byte, object> parameter = new Dictionary<byte, object>();
      // The message text goes in parameter 1. The echoed chat is shown by
      // HandleResponseChatInGame.
      parameter[1] = messenger;
      SendRequest.getInst().MST_Client_Chat_In_Room(parameter);
    }

    // message nòng súng
    public override void SendRequestChangeTypeGun(int newGunId) {
        // Only sends the new gun id. The local gun changes when HandleChangeTypeGun receives the
        // reply.
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        parameter[1] = newGunId;
        SendRequest.getInst().MST_Client_Change_Type_Gun(parameter);
    }

    public override void SenRequestShotAI(int sittingId, float velocityX, float velocityY, int gunId, String bulletId)
    {
        // Built the same way as SendRequestShot, with the same velocity scaling, but sent on the
        // AI channel and not reported to DetectorControler.
        BulletInfo bulletInfo = new BulletInfo(sittingId, velocityX / Constant.scaleX, velocityY / Constant.scaleY, gunId, bulletId);
        String bulletInfoString = bulletInfo.GetInfoStringJson();
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        parameter[1] = bulletInfoString;
        SendRequest.getInst().MST_Client_AI_Shotting(parameter);
    }

    public override void SendRequestFishHeadshotAI(int fishId, int gunType, String bulletId, int fishType)
    {
        // The AI form of the headshot request. Its fishType argument is unused, and nothing is
        // reported to DetectorControler.
        FishCollissionData fishCollissionData = new FishCollissionData(fishId, gunType, bulletId);
        String fishCollissionDataString = fishCollissionData.GetInfoStringJson();
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        parameter[1] = fishCollissionDataString;
        SendRequest.getInst().MST_Client_AI_Fish_Headshoot(parameter);
    }


    public override void SendRequestShootingJackpot(int fishId, int gunType, String bulletId, int fishType) {
        // Same payload as a headshot, but sent as a jackpot hit and reported to DetectorControler.
        FishCollissionData fishCollissionData = new FishCollissionData(fishId, gunType, bulletId);
        String fishCollissionDataString = fishCollissionData.GetInfoStringJson();
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        parameter[1] = fishCollissionDataString;
        SendRequest.getInst().MST_Client_Shooting_Jackpot(parameter);
        DetectorControler._instance.Collision(gunType, fishType);
    }

    public override void SendRequestAIShootingJackpot(int fishId, int gunType, String bulletId, int fishType) {
        // The AI form of the jackpot hit, without a DetectorControler report.
        FishCollissionData fishCollissionData = new FishCollissionData(fishId, gunType, bulletId);
        String fishCollissionDataString = fishCollissionData.GetInfoStringJson();
        Dictionary<byte, object> parameter = new Dictionary<byte, object>();
        parameter[1] = fishCollissionDataString;
        SendRequest.getInst().MST_Client_AI_Shooting_Jackpot(parameter);
    }
    #endregion

    #region OTHER FUNCTIONS

    /// <summary>
    /// Rebuilds the room when the player returns. Time sync and a ping start first, and an OUT_GAME
    /// status stops there with nothing cleared. Otherwise, parameter 11 holds the actors, 12 the
    /// cash speeds, 13 the optional fish records and 31 the battle countdown.
    /// </summary>
    public override void ReturnGame(OperationResponse operationResponse) {
        SyncTimeControl.instance.SetUpdateTime();
        PhotonServer.Instance.SendPing();
        var statusReturn = (UPDATE_INFO_STATUS)operationResponse[1];
        if (statusReturn == UPDATE_INFO_STATUS.OUT_GAME) {
            return;
        }
        inGameUI.CancelShoot();
        inGameUI.ResetUI();
        inGameUI.shotController.Clear();
        MainPlayerInfo._instance.actor = null;
        
        // clear actor
        ClearActor();
        String[] actorInfoStringArray = (String[])operationResponse[11];
        float[] CASH_SPEED_ARRAY = new float[4];
        if (gameLogic.gameType == GAME_TYPE.NORMAL_GAME_TYPE && operationResponse[12] != null) {
            CASH_SPEED_ARRAY = (float[])operationResponse[12];
        }
        // Pending and live fish are replaced only when parameter 13 is present. Otherwise the
        // existing fish stay.
        if (operationResponse.Parameters.ContainsKey(13)) {
            listCreateFish.Clear();
            gameLogic.ClearFish();
            String[] fishInfoArray = (String[])operationResponse[13];
            CreateFish(fishInfoArray);
        }
       
        gameLogic.isViewer = true; // default
        for (int i = 0; i < actorInfoStringArray.Length; i++) {
            ActorProperty actorProperty = JsonConvert.DeserializeObject<ActorProperty>(actorInfoStringArray[i]);
            if (actorProperty.peerId == MainPlayerInfo._instance.id) {
                gameLogic.isViewer = false; // update
            }
            // The cash-speed array is indexed for every game type. Outside normal rooms it keeps
            // its four zeros, so more than four actors would overrun it.
            gameLogic.actorCollection.SetupPlayer(actorProperty, CASH_SPEED_ARRAY[i]);
        }
        // check user viewer
        SetViewer();

        // Check loại Màn chơi battle
        if (statusReturn == UPDATE_INFO_STATUS.IN_GAME_BATTLE) {
            // The battle timer is restarted only for a battle status with a positive countdown.
            int startCountTime = (int)operationResponse[31];
            if (startCountTime > 0) {
                inGameUI.battleUI.SetTimeCount(true, startCountTime);
            }
            return;
        }
    }

    /// <summary>
    /// Any exception from the time source is logged and shows the BLOCK_USER error popup, and 0 is
    /// returned in its place.
    /// </summary>
    public override double GetCurrentTimeServer() {
        try {
            return SyncTimeControl.instance.GetCurrentTimeServer();
        }
        catch (Exception xx) {
            AppUtils.DebugLog(xx + "");
            ScreenManager.getInst().ShowCommandPopup("ERROR_UNKNOW", COMMAND_SERVER.BLOCK_USER);
        }
        return 0;
    }

    /// <summary>
    /// Removes each actor from last to first through RemoveActor, then clears the collection. Does
    /// nothing if the collection was never created.
    /// </summary>
    public void ClearActor() {
        if (gameLogic.actorCollection != null) {
            for (int i = gameLogic.actorCollection.Count - 1; i >= 0; i--) {
                gameLogic.actorCollection.RemoveActor(gameLogic.actorCollection[i].property);
            }
            gameLogic.actorCollection.Clear();
        }
    }

    /// <summary>
    /// Resets the UI and shooting, then actors, prefabs, both pending queues and the battle panel,
    /// and finally sets the state to NORMAL. Every room entry and exit goes through here.
    /// </summary>
    public void ClearInfo() {
        inGameUI.ResetUI();
        inGameUI.CancelShoot();
        ClearActor();
        gameLogic.ClearAllPrefabs();

        listCreateFish.Clear();
        listCreateBullet.Clear();

        inGameUI.battleUI.ResetInfo();

        gameLogic.SetGameState(GAME_STATE.NORMAL);
    }

    /// <summary>
    /// Cycles the local gun id through 1 to 7 and wraps at both ends. Adding from 7 asks for 1,
    /// subtracting from 1 asks for 7, and adding from 4 asks for 5. Ignored during a special turn.
    /// The local actor must have a seat.
    /// </summary>
    public void ChangeGunButtonClick(bool isAdd) {
        if (gameLogic.gameState == GAME_STATE.SPECIAL) {
            return;
        }
        var sittingId = MainPlayerInfo._instance.GetActorSittingId();

        if (isAdd) {
          if (gameLogic.actorCollection.GetActorBySittingId(sittingId).property.currentGunID < 7) {
            SendRequestChangeTypeGun(gameLogic.actorCollection.GetActorBySittingId(sittingId).property.currentGunID + 1);
          } else {
            SendRequestChangeTypeGun(1);
          }
        } else {
          if (gameLogic.actorCollection.GetActorBySittingId(sittingId).property.currentGunID > 1) {
            SendRequestChangeTypeGun(gameLogic.actorCollection.GetActorBySittingId(sittingId).property.currentGunID - 1);
          } else {
            SendRequestChangeTypeGun(7);
          }
        }
    }

    /// <summary>
    /// Parses each comma record (id, type, creation time, path id, start point, speed, optional
    /// debug line) and queues it as FISH_KIND.NORMAL. A record already queued, or whose id
    /// gameLogic already holds, is skipped. A malformed number throws a FormatException.
    /// </summary>
    public void CreateFish(String[] fishInfoArray) {
        for (int i = 0; i < fishInfoArray.Length; i++) {
            string[] fishInfo = fishInfoArray[i].Split(',');
            int idFish = int.Parse(fishInfo[0]);
            int fishTypeId = int.Parse(fishInfo[1]);
            String createTimeFish = (fishInfo[2]);
            int fishPathId = int.Parse(fishInfo[3]);
            float fishStartPointId = float.Parse(fishInfo[4]);
            float moveSpeed = float.Parse(fishInfo[5]);
            int fishLine = 0;
            if (Config.isShowDebug) {
                fishLine = fishInfo.Length < 7 ? 0 : int.Parse(fishInfo[6]);
            }
            int[] pathArray = pathStore.GetPathNormal(fishPathId);
            FishProperty props = new FishProperty(idFish,
                                                  fishTypeId, createTimeFish,
                                                  pathArray,
                                                  fishStartPointId, moveSpeed, fishLine, FISH_KIND.NORMAL);
            if (!listCreateFish.Contains(props)) {
                if (!gameLogic.IsExistFish(idFish)) {
                    props.SetCreateTime();
                    listCreateFish.Add(props);
                }
            }
        }
    }

    /// <summary>
    /// For a viewer, sets up the null seat, hides the first info view's change-gun button, switches
    /// the buttons to viewer mode and hides chat input. For a seated player, it only shows the
    /// chat.
    /// </summary>
    private void SetViewer() {
        if (gameLogic.isViewer) {
            gameLogic.actorCollection.SetupPlayer(null, 0);
            inGameUI.infoActorViewArray[0].TurnOnOffButtonChangeGun(false);
            inGameUI.BtnViewer();
            inGameUI.listBtnInGame.chatInGameManager.HideChatViewer();
        }
        else {
            inGameUI.listBtnInGame.chatInGameManager.ShowChatNotViewer();
        }
    }

    void OnEnable() {
        // Links to the shared references first, then registers with ReceiveResponse only when that
        // receiver exists and the Photon server is connected.
        SetReferenceControl();
        if (ReceiveResponse._instance && Singleton<PhotonServer>.Instance.isConnect) {
            ReceiveResponse._instance.SetGameControlReference(this);
        }
    }

    /// <summary>
    /// Prepares the room screen each time it is opened. It starts time sync, clears the local actor
    /// and shots, builds one-time state, then replays any cached join response: battle first, then
    /// viewer, then normal.
    /// </summary>
    public void Init() {
        gameObject.SetActive(true);
        SyncTimeControl.instance.SetUpdateTime();
        PhotonServer.Instance.SendPing();

        MainPlayerInfo._instance.actor = null;
        inGameUI.shotController.Clear();

        // Pools, queues and the gameLogic and pathStore references are built once. pathStore
        // staying null is what marks the first call.
        if (pathStore == null) {
            listCreateFish = new System.Collections.Generic.List<FishProperty>();
            listCreateBullet = new System.Collections.Generic.List<BulletInfo>();
            // Each prefab's pool is created, with the listed count, only when it currently holds
            // no objects. A pool that already exists is left as it is.
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.gun) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.gun, 2);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.bullet) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.bullet, 30);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[0]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[0], 10);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[1]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[1], 10);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[2]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[2], 8);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[3]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[3], 7);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[4]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[4], 5);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[5]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[5], 3);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[6]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[6], 3);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[7]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[7], 3);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[8]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[8], 3);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[9]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[9], 2);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[10]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[10], 2);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[11]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[11], 2);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[12]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[12], 1);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[13]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[13], 1);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[14]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[14], 1);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.fish[15]) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.fish[15], 20);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.snare) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.snare, 10);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.boomEffect) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.boomEffect, 2);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.score) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.score, 7);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.jackpotEffect) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.jackpotEffect, 1);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.coin) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.coin, 20);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.startFreeGame) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.startFreeGame, 1);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.startJackpotGame) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.startJackpotGame, 1);
            }
            if (ObjectPool.CountPooled(Singleton<PrefabsControl>.Instance.coinTreasure) == 0) {
                ObjectPool.CreatePool(Singleton<PrefabsControl>.Instance.coinTreasure, 1);
            }
            // Found on the same GameObject, with the viewer flag reset for the first room.
            gameLogic = transform.GetComponent<GameLogic>();
            gameLogic.isViewer = false;
            pathStore = PathStore.GetInstance();
        }

        // A cached battle start makes this a battle room. The cache is cleared after replay so it
        // is not used twice.
        if (CacheResponseControl.GetInstance().battleInfo != null) {
            gameLogic.gameType = GAME_TYPE.BATTLE_GAME_TYPE;
            StartBattleGame(CacheResponseControl.GetInstance().battleInfo);
            CacheResponseControl.GetInstance().battleInfo = null;
        } else if (CacheResponseControl.GetInstance().viewerInfo!=null) {
            gameLogic.gameType = GAME_TYPE.BATTLE_GAME_TYPE;
            HandleResponseViewBattle(CacheResponseControl.GetInstance().viewerInfo);
            CacheResponseControl.GetInstance().viewerInfo = null;
        }
        else {
            // The gameType is set before the replay so SetInfoRoom takes the normal branch. It is
            // set again afterwards, so the type stays normal even with no cached join.
            if (CacheResponseControl.GetInstance().normalInfo != null) {
                gameLogic.gameType = GAME_TYPE.NORMAL_GAME_TYPE;
                HandleResponseOnJoinRoom(CacheResponseControl.GetInstance().normalInfo);
                CacheResponseControl.GetInstance().normalInfo = null;
            }
            gameLogic.gameType = GAME_TYPE.NORMAL_GAME_TYPE;
            inGameUI.SetTimeCount(false, 0);
        }
        // UI positions are applied last, after whichever room setup ran.
        inGameUI.SetPositionUI();
    }

    void OnDestroy() {
        // Drops both queues. Handlers or Update that run after this would find them null.
        listCreateFish = null;
        listCreateBullet = null;
    }

    #endregion

}

}
