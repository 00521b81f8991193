/*
 * Handles server responses while the player is outside a match: login, room and waiting-room
 * joins, battle starts, kicks, currency exchanges, viewer requests and invites. Each handler reads
 * values from the Photon OperationResponse by byte key, then updates MainPlayerInfo or
 * CacheResponseControl. It then routes the result to ScreenManager and its panels and popups.
 * OnEnable registers this instance with ReceiveResponse. QuickJoinRoom sends a join request when
 * an invite is accepted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Newtonsoft.Json;
using Lean;

namespace CytaLor
{
    public class OutGameControl : GameControl
    {
        public override void HandleResponseLogin(OperationResponse operationResponse)
        {
            ModeController.instance.SetFakeInfo(operationResponse);

            // Key 8 holds the server settings as JSON; they are passed to Config.GetInstance
            // before the menu screen is shown.
            string configSettingString = (string)operationResponse[8];
            ConfigSetting configSetting = JsonConvert.DeserializeObject<ConfigSetting>(configSettingString);
            Config gameConfig = Config.GetInstance(configSetting);

            // The menu reopens with the lobby type already stored on menuPanel.
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.MENU_SCREEN, ScreenManager.getInst().menuPanel.connectLobbyType);
        }

        //---- CONFIRM OTHER CLIENT
        public override void HandleStartBattleGame(OperationResponse operationResponse)
        {
            // The battle response is cached and all popups are closed before the screen switch.
            CacheResponseControl.GetInstance().battleInfo = operationResponse;
            ScreenManager.getInst().HideAllPopup();
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.IN_GAME_SCREEN, LOBBY_TYPE.NONE);
        }

        public override void HandleJoinWaitingRoom(OperationResponse operationResponse)
        {
            // The challenge selector and the loading screen are closed before the waiting panel
            // takes the player's join data.
            ScreenManager.getInst().menuPanel.selectChallengePopup.Hide();
            ScreenManager.getInst().HiddenLoadingScreen();
            ScreenManager.getInst().waitingPanel.HandlePlayerJoinWaitingRoom(operationResponse);
        }

        public override void HandleOtherPlayerJoinWaitingRoom(OperationResponse operationResponse)
        {
            ScreenManager.getInst().waitingPanel.HandleOtherPlayerJoinWaitingRoom(operationResponse);
        }

        public override void HandleOtherLeaveRoomInWaiting(OperationResponse operationResponse)
        {
            ScreenManager.getInst().waitingPanel.HandleOtherLeaveRoomInWaiting(operationResponse);
        }

        public override void HandleResponseOnJoinRoom(OperationResponse operationResponse)
        {
            // The response is cached as normal-room data before the in-game screen opens; QuitGame
            // of the room popup is passed to ShowLoadingScreen.
            CacheResponseControl.GetInstance().normalInfo = operationResponse;
            ScreenManager.getInst().menuPanel.sellectNomalRoomPopup.Hide();

            ScreenManager.getInst().ShowLoadingScreen(ScreenManager.getInst().menuPanel.sellectNomalRoomPopup.QuitGame);
            ScreenManager.getInst().ShowScreen(SCREEN_CODE.IN_GAME_SCREEN, LOBBY_TYPE.NONE);
        }

        public override void HandleResponseLeaveRoom(OperationResponse operationResponse)
        {
            // Key 1 is the gem balance and key 2 the normelor change. Normelor is updated only for a
            // positive change.
            long balance = (long)operationResponse[1];
            long normelorChange = (long)operationResponse[2];
            MainPlayerInfo._instance.SetGemBalance(balance);
            if (normelorChange > 0)
            {
                MainPlayerInfo._instance.SetNormelor(normelorChange);
            }
            ScreenManager.getInst().waitingPanel.HandleResponseLeaveRoom(operationResponse);
        }

        public override void HandleResponseKickPlayer(OperationResponse operationResponse)
        {
            // Key 1 is the command, whose enum name is also used as the popup text; key 2 is the
            // new gem balance.
            COMMAND_SERVER command = (COMMAND_SERVER)operationResponse[1];
            long balance = (long)operationResponse[2];
            MainPlayerInfo._instance.SetGemBalance(balance);
            ScreenManager.getInst().ShowCommandPopup(command.ToString(), command);
        }

        public override void HandleResponseJoinNormalGame(OperationResponse operationResponse)
        {
            // Keys 1 and 2 are parallel arrays of room ids and their jackpot values, passed on
            // together.
            int[] roomIdArray = (int[])operationResponse[1];
            long[] jackPotValueArray = (long[])operationResponse[2];

            ScreenManager.getInst().menuPanel.sellectNomalRoomPopup.UpdateJackpotValue(roomIdArray, jackPotValueArray);
        }

        private void OnEnable()
        {
            // This runs on every enable, so the control registers itself again each time it
            // becomes active; the ReceiveResponse step is skipped while that instance is null.
            this.SetReferenceControl();
            if (ReceiveResponse._instance != null)
            {
                ReceiveResponse._instance.SetGameControlReference(this);
            }
        }

        public override void HandleResponseConfirmMessage(OperationResponse operationResponse)
        {
            // The loading screen is hidden before the message code in key 1 is sent to
            // ConfirmMessageController.
            ScreenManager.getInst().HiddenLoadingScreen();
            CONFIRM_MESSAGE confirmMessage = (CONFIRM_MESSAGE)operationResponse[1];
            ConfirmMessageController.GetInstance().HandleProcess(confirmMessage, operationResponse);
        }

        public override void ReturnGame(OperationResponse operationResponse)
        {
            base.ReturnGame(operationResponse);

            // Key 1 tells where the player was: OUT_GAME needs nothing more, and waiting for a
            // battle restores the countdown; other statuses get no extra handling here.
            UPDATE_INFO_STATUS infoStatus = (UPDATE_INFO_STATUS)operationResponse[1];
            if (infoStatus == UPDATE_INFO_STATUS.OUT_GAME)
            {
                return;
            }

            if (infoStatus == UPDATE_INFO_STATUS.IN_GAME_WAITING_BATTLE)
            {
                int timeOut = (int)operationResponse[31];

                // Key 31 is the remaining countdown; zero or less leaves the waiting panel's
                // countdown unchanged.
                if (timeOut > 0)
                {
                    ScreenManager.getInst().waitingPanel.SetCountDown(timeOut);
                }

                return;
            }
        }

        public override void HandleResponseExchangeGemToNormelor(OperationResponse operationResponse)
        {
            // Key 1 is the new normelor amount and key 2 the new gem balance; both are given to
            // the shop popup.
            long newNormelor = (long)operationResponse[1];
            long newBalance = (long)operationResponse[2];

            ScreenManager.getInst().shopPopup.UpdateNewBalance(newNormelor, newBalance);

            ScreenManager.getInst().HiddenLoadingScreen();

            ScreenManager.getInst().ShowCommandPopup(COMMAND_SERVER.CONTENT_SERVER_SUCCESS.ToString());
        }

        public override void HandleResponseExchangeNormelorToGem(OperationResponse operationResponse)
        {
            long newGem = (long)operationResponse[1];
            long newBalance = (long)operationResponse[2];

            ScreenManager.getInst().shopPopup.UpdateNewBalance(newBalance, newGem);
            ScreenManager.getInst().HiddenLoadingScreen();
            ScreenManager.getInst().ShowCommandPopup(COMMAND_SERVER.CONTENT_SERVER_SUCCESS.ToString());

            // A BAD_VIEWER watching on the in-game screen who exchanges this way is marked through
            // CountTimeInGame.isBuyMoney.
            if (ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN && GameLogic.instance.isViewer == true && GameLogic.instance.actorCollection.GetActorById(MainPlayerInfo._instance.id).property.viewerType == VIEWER_TYPE.BAD_VIEWER)
            {
                CountTimeInGame.instance.isBuyMoney = true;
            }

        }

        public override void HandleResponseViewBattle(OperationResponse operationResponse)
        {
            ROOM_STATUS roomStatus = (ROOM_STATUS)operationResponse[1];

            // For a playing room the viewer data is cached and the in-game screen opens. For a
            // waiting room the waiting screen opens and the response then goes to its panel. Any
            // other status does nothing.
            if (roomStatus == ROOM_STATUS.PLAYING)
            {
                CacheResponseControl.GetInstance().viewerInfo = operationResponse;
                ScreenManager.getInst().ShowLoadingScreen(null);
                ScreenManager.getInst().ShowScreen(SCREEN_CODE.IN_GAME_SCREEN, LOBBY_TYPE.NONE);
            }
            else if (roomStatus == ROOM_STATUS.WAITING)
            {
                ScreenManager.getInst().ShowScreen(SCREEN_CODE.WAITING_ROOM_SCREEN, LOBBY_TYPE.NONE);
                ScreenManager.getInst().waitingPanel.HandleViewer(operationResponse);
            }
        }

        public override void HandleResponseInviteJoinRoom(OperationResponse operationResponse)
        {
            // Invites that arrive outside the menu screen are dropped without a popup.
            if (ScreenManager.getInst().GetCurrentScreenCode() != SCREEN_CODE.MENU_SCREEN)
            {
                return;
            }
            GAME_TYPE gameType = (GAME_TYPE)operationResponse[1];
            string message = string.Empty;

            if (gameType == GAME_TYPE.NORMAL_GAME_TYPE)
            {
                TYPE_ROOM type = (TYPE_ROOM)operationResponse[2];
                message += " <color=#ffff00ff>" +  LeanLocalization.GetTranslationText(GetNameNormalRoom(type));
            }
            else if (gameType == GAME_TYPE.BATTLE_GAME_TYPE)
            {
                BATTLE_ROOM_TYPE battle = (BATTLE_ROOM_TYPE)operationResponse[2];
                // Battle room types start at 1, so type 2 shows battleBetArray[1].
                message += " <color=#ffff00ff>" + LeanLocalization.GetTranslationText("ARENA") + " - " + Config.GetInstance(null).configSetting.battleBetArray[(int)battle - 1];
            }
            long roomId = (long)operationResponse[3];
            // The yellow colour tag opened in either branch closes after the room id, which is
            // read from key 3.
            message +="(#" + roomId + ")</color>\n" +  LeanLocalization.GetTranslationText("ACCEPT_INVITE");
            // The lambda captures roomId, so accepting joins the invited room through
            // QuickJoinRoom.
            ScreenManager.getInst().ShowInvitePopup(message, delegate () { QuickJoinRoom(roomId); }, null);
        }

        public override void HandleResponseServerRejectViewer(OperationResponse operationResponse)
        {
            string message = string.Empty;
            int code;
            // Key 1 is first read as an int code and translated; if that cast throws, key 1 is
            // read as a ready message string.
            try
            {
                code = (int)operationResponse[1];
                message = ServerMessageAdapter.GetMessageFromServer(code, MESSAGE_TYPE.MESSAGE_SERVER_LOGIC);
            }
            catch (System.Exception)
            {
                message = (string)operationResponse[1];
            }

            long balance = (long)operationResponse[2];
            // Key 2 is the new gem balance and key 3 the normelor change, which is applied only
            // when positive.
            long normelorChange = (long)operationResponse[3];

            MainPlayerInfo._instance.SetGemBalance(balance);
            if (normelorChange > 0)
            {
                MainPlayerInfo._instance.SetNormelor(normelorChange);
            }
            ScreenManager.getInst().ShowCommandPopup(message, COMMAND_SERVER.WAITTING_REJECT_VIEWER);
        }

        private void QuickJoinRoom(long roomId)
        {
            // The request carries the id as an int under key 1.
            int genericRoomId = (int)roomId;
            Dictionary<byte, object> messageData = new Dictionary<byte, object>();
            messageData[1] = genericRoomId;
            SendRequest.getInst().MST_Client_Fast_Join_Board(messageData);
        }

        private string GetNameNormalRoom(TYPE_ROOM typeRoom)
        {
            // Maps a normal room type to its localization key; any other type gives an empty
            // string, which the caller then translates.
            switch (typeRoom)
            {
                case TYPE_ROOM.NGU_SI:
                    return "FISH_SOLDIER";
                case TYPE_ROOM.NGU_TUONG:
                    return "FISH_TYCOON";
                case TYPE_ROOM.NGU_THAN:
                    return "FISH_GOD";
                default:
                    return string.Empty;
            }
        }
    }
}
