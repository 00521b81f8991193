/*
 * Base class for the controllers that take the server's replies and send the game's requests. A
 * controller calls SetReferenceControl to become the one getInst returns, so the most recent
 * caller holds that shared static reference until another replaces it. Each reply handler and each
 * request here is an empty virtual method that a subclass overrides; a reply with no override is
 * dropped without notice. Only a server command and a kick act by default: both show a popup named
 * after the command. The time helpers count milliseconds from DateTime.MinValue.
 */
using System;
using ExitGames.Client.Photon;
using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// Base of the lobby and in-room controllers: ReceiveResponse hands each reply to the controller
    /// that last called SetReferenceControl, and the game's requests go through it.
    /// </summary>
    public class GameControl : MonoBehaviour
    {
        /// <summary>
        /// Null until some controller calls SetReferenceControl, so getInst returns null before
        /// that.
        /// </summary>
        private static GameControl instance;

        public static GameControl getInst()
        {
            return instance;
        }

        /// <summary>
        /// Replaces any earlier controller; the previous one keeps running as a component but no
        /// longer receives what is routed through getInst.
        /// </summary>
        public void SetReferenceControl()
        {
            instance = this;
        }

        /// <summary>
        /// Each handler gets the raw OperationResponse; the base does nothing, so a controller
        /// overrides only the replies its screen deals with.
        /// </summary>
        public virtual void HandleResponseLogin(OperationResponse operationResponse) { }
        public virtual void HandleResponseOnJoinRoom(OperationResponse operationResponse) { }
        public virtual void HandleResponseLeaveRoom(OperationResponse operationResponse) { }
        public virtual void HandleResponseOtherExitRoom(OperationResponse operationResponse) { }
        public virtual void HandleResponseOtherPlayerJoinBoard(OperationResponse operationResponse) { }
        public virtual void HandleResponseUpdateTime(OperationResponse operationResponse) { }
        public virtual void HandleResponseCreateFish(OperationResponse operationResponse) { }
        public virtual void HandleResponseCreateTreasureFish(OperationResponse operationResponse) { }
        public virtual void HandleResponseKillTreasureFish(OperationResponse operationResponse) { }
        public virtual void HandleResponseCreateSpecialFishTurn(OperationResponse operationResponse) { }
        public virtual void HandleResponseFinishSpecialTurn(OperationResponse operationResponse) { }
        public virtual void HandleResponseShotInfo(OperationResponse operationResponse) { }
        public virtual void HandleResponseShotInfoAI(OperationResponse operationResponse) { }
        public virtual void HandleResponseFishHeadShot(OperationResponse operationResponse) { }
        public virtual void HandleResponseDeathFishStore(OperationResponse operationResponse) { }
        public virtual void HandleChangeTypeGun(OperationResponse operationResponse) { }
        public virtual void HandleJoinWaitingRoom(OperationResponse operationResponse) { }
        public virtual void HandleOtherPlayerJoinWaitingRoom(OperationResponse operationResponse) { }
        public virtual void HandleOtherLeaveRoomInWaiting(OperationResponse operationResponse) { }
        public virtual void HandleStartBattleGame(OperationResponse operationResponse) { }
        public virtual void HandleEndGameBattle(OperationResponse operationResponse) { }
        public virtual void HandleRematchGame(OperationResponse operationResponse) { }
        public virtual void HandleCreateAI(OperationResponse operationResponse) { }
        public virtual void HandleClearAI(OperationResponse operationResponse) { }
        public virtual void HandleResponseTakeJackpot(OperationResponse operationResponse) { }
        public virtual void HandleResponseCreateJackpot(OperationResponse operationResponse) { }
        public virtual void HandleResponseClearJackpot(OperationResponse operationResponse) { }
        public virtual void HandleResponseClearFish(OperationResponse operationResponse) { }
        public virtual void HandleResponseTreasureAutoDie(OperationResponse operationResponse) { }
        public virtual void HandleResponseShowNotify(OperationResponse operationResponse) { }
        public virtual void HandleResponseConfirmMessage(OperationResponse operationResponse) { }
        public virtual void HandleResponseNotFindFish(OperationResponse operationResponse) { }
        public virtual void HandleResponseNotEnoughtMoney(OperationResponse operationResponse) { }
        public virtual void HandleResponseNotShotInFreeTurn(OperationResponse operationResponse) { }
        public virtual void HandleResponseChatInGame(OperationResponse operationResponse) { }
        public virtual void HandleResponseViewBattle(OperationResponse operationResponse) { }
        public virtual void HandleResponseServerRejectViewer(OperationResponse operationResponse) { }
        public virtual void HandleResponseInviteJoinRoom(OperationResponse operationResponse) { }
        public virtual void HandleResponseJoinNormalGame(OperationResponse operationResponse) { }
        public virtual void HandleResponseExchangeGemToNormelor(OperationResponse operationResponse) { }
        public virtual void HandleResponseExchangeNormelorToGem(OperationResponse operationResponse) { }
        public virtual void HandleResponseOpenLuckyBox(OperationResponse operationResponse) { }
        public virtual void HandleResponseRewardLuckyBox(OperationResponse operationResponse) { }
        public virtual void HandleUpdateMoney(OperationResponse operationResponse) { }
        public virtual void ReturnGame(OperationResponse operationResponse) { }

        /// <summary>A command from the server ([1] the command) shows its popup wherever the player is.</summary>
        public virtual void HandeResponseCommandFromServer(OperationResponse operationResponse)
        {
            // The command's enum name is both the popup's text and its first argument, the same
            // pairing the idle timer uses for KICK_FOR_IDLE.
            COMMAND_SERVER command = (COMMAND_SERVER)operationResponse[1];
            ScreenManager.getInst().ShowCommandPopup(command.ToString(), command);
        }

        public virtual void HandleResponseKickPlayer(OperationResponse operationResponse)
        {
            // A kick reuses the command path, so it reads its command from key 1 too and also goes
            // through any override of HandeResponseCommandFromServer.
            HandeResponseCommandFromServer(operationResponse);
        }

        /// <summary>
        /// Requests are empty here; called on a controller that does not override them, nothing is
        /// sent to the server and no error is raised.
        /// </summary>
        public virtual void SendRequestShot(int sittingId, float velocityX, float velocityY, int gunId, String bulletId) { }
        public virtual void SenRequestShotAI(int sittingId, float velocityX, float velocityY, int gunId, String bulletId) { }
        public virtual void SendRequestFishHeadshot(int fishId, int gunType, String bulletId, int fishType) { }
        public virtual void SendRequestFishHeadshotAI(int fishId, int gunType, String bulletId, int fishType) { }
        public virtual void SendRequestShootingJackpot(int fishId, int gunType, String bulletId, int fishType) { }
        public virtual void SendRequestAIShootingJackpot(int fishId, int gunType, String bulletId, int fishType) { }
        public virtual void SendRequestExitGame() { }
        public virtual void SendChatInGame(string messenger) { }
        public virtual void SendRequestChangeTypeGun(int newGunId) { }

        /// <summary>The client's clock in milliseconds.</summary>
        public virtual double GetCurrentTimeServer()
        {
            // Without an override the server time is just the local clock, so code comparing
            // against it sees no offset from the server.
            return GetCurrentTimeClient();
        }

        public double GetCurrentTimeClient()
        {
            // Milliseconds since DateTime.MinValue, the same base FishProperty.SetCreateTime uses
            // for a fish's create time, so the two can be subtracted directly. DateTime.Now is
            // local time, so the value moves with the device's clock and time zone; for example, a
            // device clock one hour ahead gives a value 3,600,000 higher.
            return (DateTime.Now - DateTime.MinValue).TotalMilliseconds;
        }
    }
}
