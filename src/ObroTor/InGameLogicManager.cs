/*
 * Routes server responses received while in a game room to the board state and the in-game UI.
 * InGameHandleResponse reads the response code from key 200 and calls one private handler per
 * known code; a code with no branch is dropped. Each handler casts numbered payload keys to fixed
 * types, deserializes JSON strings where present, and passes the values to the shared
 * bancaGameLogic instance or to UIManager panels. The join response replaces bancaGameLogic with a
 * new board, and most later handlers use that instance as it stands, so a room must be joined
 * before other gameplay packets arrive. Login and exchange responses reach here through
 * TogetherLogicManager only while the current screen is INGAME.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using Newtonsoft.Json;

namespace ObroTor
{
    /// <summary>
    /// Used to handle all packet from server and re-call method
    /// InGame State
    /// </summary>
    public class InGameLogicManager
    {
        // Singleton
        private static InGameLogicManager inst;
        // BanCa Game Logic
        public BancaGameLogic bancaGameLogic;

        /// <summary>
        /// Private so the only instance is the one created lazily by Instance.
        /// </summary>
        private InGameLogicManager() { }

        #region Instance

        public static InGameLogicManager Instance
        {
            get
            {
                // Created on first access and reused afterwards, so bancaGameLogic lives across
                // rooms and screen changes until a join replaces it.
                if (inst == null)
                {
                    inst = new InGameLogicManager();
                }
                return (inst);
            }
        }

        #endregion

        #region Handler

        /// <summary>
        /// Handler all packet come from server
        /// </summary>
        /// <param name="operationResponse"></param>
        public void InGameHandleResponse(OperationResponse operationResponse)
        {
            // Key 200 carries the response code on every packet; keys from 1 upward carry the
            // payload, whose layout depends on the code.
            RESPONSE_CODE responseCode = (RESPONSE_CODE)operationResponse[200];
            // An if/else chain: the first matching code wins, and a code with no branch here, such
            // as the gem-to-normelor exchange, passes through with no effect.
            if (responseCode == RESPONSE_CODE.MST_SERVER_LOGIN)
            {
                HandleLoginResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_PING)
            {
                // Ping replies go straight to SyncTimeControl; they answer the SendPing calls made
                // on join and on info updates.
                SyncTimeControl.Instance.HandlePing(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_JOINROOM)
            {
                // Join builds a new board; most other handlers below depend on the board it
                // creates.
                HandleJoinGameResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_LEAVEROOM)
            {
                HandlePlayerLeaveRoomResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_OTHERPLAYER_JOINBOARD)
            {
                HandleOtherPlayerJoinRoomResponse(operationResponse);

            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_OTHERPLAYER_EXIT)
            {
                HandleOtherPlayerExitResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_SHOOTING_INFO)
            {
                HandleShotingInfoResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_FISH_HEAD_SHOOT)
            {
                HandleFishDieResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_FISH)
            {
                HandleCreateFishResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_TAKE_JACKPOT)
            {
                HandleTakeJackpotResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CLEAR_FISH)
            {
                HandleClearFishResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CLEAR_JACKPOT)
            {
                HandleClearJackpotResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CHANGE_TYPE_GUN)
            {
                HandleChangeGunResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CHAT_IN_ROOM)
            {
                HandleResponseChatInGameResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_JACKPOT_FISH)
            {
                HandleCreateJackpotResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_ELECTRIC_FISH_HEAD_SHOOT)
            {
                HandleRewardElectricFishResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_GIFT_ITEM)
            {
                HandleGiftItemResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CHOOSE_TARGET_ITEM)
            {
                HandleChooseTargetItemResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_END_TURN_TARGET_ITEM)
            {
                HandleEndTurnTargetResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_DOUBLE_FISH)
            {
                HandleCreateDoubleFishResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CLEAR_DOUBLE_FISH)
            {
                HandleClearDoubleFishResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_UPDATE_INFO)
            {
                HandleUpdateInfoResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_DOUBLE_FISH_HEAD_SHOOT)
            {
                HandleDoubleFishHeadShootResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_DOUBLE_MONEY)
            {
                HandleDoubleMoneyResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_REWARD_DOUBLE_MONEY)
            {
                HandleDoubleRewardMoneyResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_NOTIFICATION_MESSAGE)
            {
                HandleNotifyResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_EXCHANGE_NORMELOR_TO_GEM)
            {
                HandleExchangeNormelorToGemResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_NOT_ENOUGHT_MONEY_TO_SHOOTING)
            {
                HandleNotEnoughtMoneyResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CAN_GAMBLING_DOUBLE_MONEY)
            {
                HandleCanGamBlingDoubleMoneyResponce(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_NOT_FIND_FISH)
            {
                HandleNotFindFishResponse(operationResponse);
            }
        }

        /// <summary>
        /// Handle login response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleLoginResponse(OperationResponse operationResponse)
        {
            // The board is cleared but the bancaGameLogic reference is kept; the next join
            // response discards it and builds a new one.
            bancaGameLogic.HandleClearInGame();
            Singleton<ScreenManager>.Instance.ShowScreen(SCREEN_CODE.LOBBY);
        }

        /// <summary>
        /// Handle start game response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleJoinGameResponse(OperationResponse operationResponse)
        {
            // Loading and popups are hidden and the in-game screen shown first; from then on login
            // and exchange packets are routed here by TogetherLogicManager.
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();
            Singleton<UIManager>.Instance.PopupPanel.HideAllPopup();
            Singleton<ScreenManager>.Instance.ShowScreen(SCREEN_CODE.INGAME);
            // send ping
            SyncTimeControl.Instance.SendPing();
            // Payload layout: 1 other players as JSON strings, 2 fish strings, 3 room JSON, 4
            // jackpot fund, 5 main player JSON, 6 target item count, 7 value for the jackpot
            // display.
            string[] ortherPlayerInfo = (string[])operationResponse[1];
            string[] fishString = (string[])operationResponse[2];
            string roomProperties = (string)operationResponse[3];
            long fundJackpot = (long)operationResponse[4];
            string actorInfo1Str = (string)operationResponse[5];
            int numberItemTarget = (int)operationResponse[6];
            long currentSnackValue = (long)operationResponse[7];
            // Any board left from an earlier room is cleared and dropped, so its actors and fish
            // do not carry into the new room.
            if (bancaGameLogic != null)
            {
                bancaGameLogic.HandleClearInGame();
                bancaGameLogic = null;
            }
            // create new board 
            bancaGameLogic = new BancaGameLogic();
            // The fresh board is cleared too, so HandleCreateInGame always starts from the cleared
            // state.
            bancaGameLogic.HandleClearInGame();
            // Each other-player JSON string becomes one ActorProperties at the same index; an
            // empty array yields an empty array, not null.
            ActorProperties[] actorPrototies = new ActorProperties[ortherPlayerInfo.Length];
            for (int i = 0; i < ortherPlayerInfo.Length; i++)
            {
                actorPrototies[i] = Newtonsoft.Json.JsonConvert.DeserializeObject<ActorProperties>(ortherPlayerInfo[i]);
            }
            // The main player and the room are deserialized separately from the others and passed
            // as their own arguments.
            ActorProperties mainActorProperties = Newtonsoft.Json.JsonConvert.DeserializeObject<ActorProperties>(actorInfo1Str);
            RoomProperties roomProperty = Newtonsoft.Json.JsonConvert.DeserializeObject<RoomProperties>(roomProperties);
            // Setup button in game
            Singleton<UIManager>.Instance.InGamePanel.SetupButtonInGame();
            // create banca game with player
            bancaGameLogic.HandleCreateInGame(actorPrototies, roomProperty, mainActorProperties, fishString);
            // Jackpot display and target item count are set only after the board exists, and the
            // in-game timer is started last.
            Singleton<UIManager>.Instance.InGamePanel.UpdateValueJackpot(currentSnackValue);
            Singleton<UIManager>.Instance.InGamePanel.UpdateNumberItemTargetInGame(numberItemTarget);
            ObroTorCountTimeInGame._instance.OnAction();
        }

        /// <summary>
        /// Create Jackpot when start game
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleCreateJackpotResponse(OperationResponse operationResponse)
        {
            // This and the other create handlers read the payload first, then return without
            // effect when no board exists yet, so packets arriving before a join are dropped.
            string jackpotCreateInfo = (string)operationResponse[1];
            if (bancaGameLogic == null)
                return;
            bancaGameLogic.HandleCreateJackpot(jackpotCreateInfo);
        }

        /// <summary>
        /// If main player exit room
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandlePlayerLeaveRoomResponse(OperationResponse operationResponse)
        {
            // Key 1 is the jackpot display value and key 2 the player's balance; the board handles
            // both before the lobby screen is shown.
            long currentSnackValue = (long)operationResponse[1];
            long playerBalance = (long)operationResponse[2];
            bancaGameLogic.HandleLeaveRoom(currentSnackValue, playerBalance);
            Singleton<ScreenManager>.Instance.ShowScreen(SCREEN_CODE.LOBBY);
        }

        /// <summary>
        /// Handle other player exit room response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleOtherPlayerExitResponse(OperationResponse operationResponse)
        {
            string playerInfo = (string)operationResponse[1];
            ActorProperties actorPro = JsonConvert.DeserializeObject<ActorProperties>(playerInfo);
            // The leaving player's data is deserialized to the same ActorProperties type used at
            // join and passed whole to the board.
            bancaGameLogic.HandleOtherPlayerExit(actorPro);
        }

        /// <summary>
        /// Handle other player join room response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleOtherPlayerJoinRoomResponse(OperationResponse operationResponse)
        {
            string ortherPlayerInfo = (string)operationResponse[1];
            ActorProperties actorPro = JsonConvert.DeserializeObject<ActorProperties>(ortherPlayerInfo);
            // A joining player arrives as a single JSON string, unlike the array sent at join
            // time, and is added as one actor.
            bancaGameLogic.HandleCreateOtherActor(actorPro);
        }

        /// <summary>
        /// Handle create fish response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleCreateFishResponse(OperationResponse operationResponse)
        {
            string[] fishStrings = (string[])operationResponse[1];
            if (bancaGameLogic == null)
                return;
            bancaGameLogic.HandleCreateFish(fishStrings);
        }

        /// <summary>
        /// Unlike normal fish, the double fish arrives as one string, together with a round count
        /// in key 2.
        /// </summary>
        private void HandleCreateDoubleFishResponce(OperationResponse operationResponse)
        {
            string fishStrings = (string)operationResponse[1];
            int numberRound = (int)operationResponse[2];
            if (bancaGameLogic == null)
                return;
            bancaGameLogic.HandleCreateDoubleFish(fishStrings, numberRound);
        }

        /// <summary>
        /// Xử lý khi quay cứ trỏ vào 1 điểm nào đó trên tọa đô A,B
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleShotingInfoResponse(OperationResponse operationResponse)
        {
            string dataShooting = (string)operationResponse[1];
            long transforf_new_Id = (long)operationResponse[2];
            // Key 1 is the shot data string and key 2 a long id; both are passed to the board
            // without parsing here.
            bancaGameLogic.HandleOtherPlayerShooting(dataShooting, transforf_new_Id);
        }

        /// <summary>
        /// Handle Double fish die response, 
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleDoubleFishHeadShootResponce(OperationResponse operationResponse)
        {
            int fishId = (int)operationResponse[1];
            long ortherPlayerBalance = (long)operationResponse[2];
            int playerId = (int)operationResponse[3];

            // The board receives the player id from key 3 first and the balance from key 2 second.
            bancaGameLogic.HandleDoubleFishHeadShoot(playerId, ortherPlayerBalance);
        }

        /// <summary>
        /// Handle fish die response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleFishDieResponse(OperationResponse operationResponse)
        {
            // Payload: 1 fish collision data string, 2 killer peer id, 3 killer balance, 4 money
            // earned, 5 jackpot fund, 6 x2 energy time, 7 jackpot display value.
            string fishData = (string)operationResponse[1];
            int killerId = (int)operationResponse[2];
            long ortherPlayerBalance = (long)operationResponse[3];
            int moneyEarn = (int)operationResponse[4];
            long fundJackpot = (long)operationResponse[5];
            float countTimeHit2x = (float)operationResponse[6];
            long chiemtinhValue = (long)operationResponse[7];
            // FishCollissionData parses the string; only its fishId is passed on.
            FishCollissionData fishCollissionData = new FishCollissionData(fishData);
            bancaGameLogic.HandleKillFish(fishCollissionData.fishId, killerId, ortherPlayerBalance, moneyEarn);
            // The x2 energy bar belongs to the main player, so it changes only when the main
            // actor's peerId equals killerId; the jackpot display updates for every kill, whoever
            // the killer is.
            if (bancaGameLogic.mainActor.ActorProperties.peerId == killerId)
            {
                Singleton<UIManager>.Instance.InGamePanel.UpdateEnergyX2(countTimeHit2x);
            }
            Singleton<UIManager>.Instance.InGamePanel.UpdateValueJackpot(chiemtinhValue);
        }

        /// <summary>
        /// Handle take jackpot response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleTakeJackpotResponse(OperationResponse operationResponse)
        {
            // Payload: 1 killer id, 2 money won, 3 killer balance, 4 jackpot display value, 5
            // jackpot fund.
            int killerId = (int)operationResponse[1];
            long money = (long)operationResponse[2];
            long ortherBalance = (long)operationResponse[3];
            long chiemtinhValue = (long)operationResponse[4];
            long fundJackpot = (long)operationResponse[5];
            
            // The jackpot display is refreshed before the board awards the money to the killer.
            Singleton<UIManager>.Instance.InGamePanel.UpdateValueJackpot(chiemtinhValue);
            bancaGameLogic.HandleTakeJackpot(killerId,money,ortherBalance);
        }

        private void HandleRewardElectricFishResponse(OperationResponse operationResponse)
        {
            // Payload: 1 killed fish ids, 2 money amounts, 3 fish kinds, 4 fund money, 5 killer
            // id, 6 killer balance, 7 x2 energy time, 8 fish strings to spawn, 9 text shown in
            // textTestData.
            int[] fishtaikaId = (int[])operationResponse[1];
            int[] money = (int[])operationResponse[2];
            int[] kindFishList = (int[])operationResponse[3];
            int fundMoney =(int)operationResponse[4];
            int killerId = (int)operationResponse[5];
            long ortherBalance = (long)operationResponse[6];
            float countTimeHit2x = (float)operationResponse[7];
            string[] fishItmes =(string[]) operationResponse[8];
            // Test
            string testData = (string)operationResponse[9];
            Singleton<UIManager>.Instance.InGamePanel.textTestData.text = testData;
            // Rewards for the killed fish are applied before the fish from key 8 are created,
            // using the same HandleCreateFish path as a create-fish packet.
            bancaGameLogic.HandleRewardElectricFish(fishtaikaId, money, kindFishList, fundMoney, killerId, ortherBalance);
            // create fish 
            bancaGameLogic.HandleCreateFish(fishItmes);
            // Same rule as a normal kill: only the main player's own kill updates the x2 energy
            // bar.
            if (bancaGameLogic.mainActor.ActorProperties.peerId == killerId)
            {
                Singleton<UIManager>.Instance.InGamePanel.UpdateEnergyX2(countTimeHit2x);
            }
        }
        /// <summary>
        /// Clear all fish
        /// </summary>
        /// <param name="oprationResponse"></param>
        private void HandleClearFishResponse(OperationResponse oprationResponse)
        {
            // The payload is not read; the board clears all of its fish.
            bancaGameLogic.HandleClearFish();
        }

        /// <summary>
        /// Handle clear jackpot response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleClearJackpotResponse(OperationResponse operationResponse)
        {
            // The payload is not read; the board clears its jackpot.
            bancaGameLogic.HandleClearJackpot();
        }
        
        private void HandleClearDoubleFishResponce(OperationResponse operationResponse)
        {
            // Clearing the double fish also hides the x2 box and the double reward popup, so
            // neither stays on screen without the fish.
            bancaGameLogic.HandleClearDoubleFish();
            Singleton<UIManager>.Instance.InGamePanel.HideBoxX2();
            Singleton<UIManager>.Instance.PopupPanel.HideDoubleRewardPopup();
        }

        /// <summary>
        /// Handle change gun response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleChangeGunResponce(OperationResponse operationResponse)
        {
            // Payload: 1 player id, 2 gun type, 3 jackpot display value, 4 jackpot fund; note the
            // board takes gun type before player id.
            int playerId = (int)operationResponse[1];
            int gunType = (int)operationResponse[2];
            long chiemtinhValue = (long)operationResponse[3];
            long fundJackpot = (long)operationResponse[4];
            bancaGameLogic.ChangeGunInGame(gunType, playerId);
            // The jackpot display is refreshed from the display value in key 3 on every gun change.
            Singleton<UIManager>.Instance.InGamePanel.UpdateValueJackpot(chiemtinhValue);
        }

        /// <summary>
        /// Handle Chat play in game response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleResponseChatInGameResponce(OperationResponse operationResponse)
        {
            int playerID = (int)operationResponse[1];

            string message = (string)operationResponse[2];

            // The sender's id and the text go to the board, which shows the message for that
            // player.
            bancaGameLogic.HandleResponseChatInGame(playerID, message);
        }

        /// <summary>
        /// Handle gift item response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleGiftItemResponce(OperationResponse operationResponse)
        {
            // Key 1 unboxes to ITEM_TYPE; the count in key 2 updates only the in-game item text,
            // not the board.
            ITEM_TYPE type = (ITEM_TYPE)operationResponse[1];

            int number = (int)operationResponse[2];

            Singleton<UIManager>.Instance.InGamePanel.ChangeNumberItemText(type, number);
        }

        private void HandleChooseTargetItemResponce(OperationResponse operationResponse)
        {
            int playerID = (int)operationResponse[1];

            // Start and end of a target turn share one board method; the flag is true here and
            // false in HandleEndTurnTargetResponce.
            bancaGameLogic.HandleResponseTurnTarget(playerID, true);
        }

        private void HandleEndTurnTargetResponce(OperationResponse operationResponse)
        {
            int playerID = (int)operationResponse[1];

            bancaGameLogic.HandleResponseTurnTarget(playerID, false);
        }

        private void HandleNotifyResponse(OperationResponse operationResponse)
        {
            // Payload: 1 message type, 2 parameter string, 3 notification type; the panel takes
            // the parameter string before the message type.
            int messageType = (int)operationResponse[1];
            string paramsStringValue = (string)operationResponse[2];
            NOTIFICATION_TYPE notifyType = (NOTIFICATION_TYPE)operationResponse[3];
            Singleton<UIManager>.Instance.InGamePanel.ShowMessengerServerNotify(paramsStringValue, messageType, notifyType);
        }

        private void HandleDoubleMoneyResponce(OperationResponse operationResponse)
        {
            // Keys 1 and 2 hold the double options and their selected flags for the popup; key 3
            // sets the main actor's in-game balance after the popup is shown.
            long[] doubleList = (long[])operationResponse[1];
            bool[] haveSelected = (bool[])operationResponse[2];
            long playerBalance = (long)operationResponse[3];
            Singleton<UIManager>.Instance.InGamePanel.ShowDoubleBetPopup(doubleList, haveSelected);
            bancaGameLogic.mainActor.SetInGameBalance(playerBalance);
        }

        private void HandleDoubleRewardMoneyResponce(OperationResponse operationResponse)
        {
            int playerId = (int)operationResponse[1];
            long playerBalance = (long)operationResponse[2];
            long doubleValue = (long)operationResponse[3];
            // Key 1 is the player id, key 2 that player's balance and key 3 the doubled value,
            // passed in that order.
            bancaGameLogic.HandleDoubleRewardMoney(playerId, playerBalance, doubleValue);
        }

        private void HandleNotEnoughtMoneyResponse(OperationResponse operationResponse)
        {
            // The payload is not read; the board reacts to the failed shot.
            bancaGameLogic.HandleNotEnoughtMoney();
        }

        private void HandleNotFindFishResponse(OperationResponse operationResponse)
        {
            int fishId = (int)operationResponse[1];
            // Key 1 is the id of a fish the server did not find; the board handles that fish.
            bancaGameLogic.HandleNotFindFish(fishId);
        }

        private void HandleExchangeNormelorToGemResponse(OperationResponse operationResponse)
        {
            long chiemtinhValue = (long)operationResponse[1];
            long playerInGameBalance = (long)operationResponse[2];
            // The board receives the in-game balance from key 2.
            bancaGameLogic.HandleExchangeNormelorToGem(playerInGameBalance);
        }

        private void HandleCanGamBlingDoubleMoneyResponce(OperationResponse operationResponse)
        {
            // No payload is read; the response only switches on the shining effect.
            Singleton<UIManager>.Instance.InGamePanel.ActiveShiningEffect(true);
        }

        /// <summary>
        /// Use for get update val from striation and deflation
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleUpdateInfoResponse(OperationResponse operationResponse)
        {
            // send ping server
            SyncTimeControl.Instance.SendPing();
            // A new ping is sent first, then keys 1 and 2 carry other players as JSON and fish
            // strings, deserialized the same way as on join.
            string[] ortherPlayerInfo = (string[])operationResponse[1];
            ActorProperties[] actorPropertys = new ActorProperties[ortherPlayerInfo.Length];
            for (int i = 0; i < ortherPlayerInfo.Length; i++)
            {
                actorPropertys[i] = Newtonsoft.Json.JsonConvert.DeserializeObject<ActorProperties>(ortherPlayerInfo[i]);
            }
            string[] fishString = (string[])operationResponse[2];
            // Unlike join, the existing board is updated in place rather than replaced.
            bancaGameLogic.HandleUpdateInfoGame(actorPropertys, fishString);
            // Key 3 is only cast when the main actor is not a viewer; for viewers it is neither
            // read nor shown.
            if (!bancaGameLogic.mainActor.ActorProperties.isViewer)
            {
                int itemTarget = (int)operationResponse[3];
                Singleton<UIManager>.Instance.InGamePanel.UpdateNumberItemTargetInGame(itemTarget);
            }
        }
        #endregion
    }
}
