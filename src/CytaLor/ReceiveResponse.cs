/*
 * Routes each operation response that PhotonServer passes on to a handler, choosing it by the
 * response code stored under parameter key 200. The object is a scene-surviving singleton, and
 * almost every handler lives on the GameControl reference captured in Awake. Ping replies are the
 * one branch sent back to PhotonServer.HandlePing. The whole response, with its Parameters
 * dictionary, is handed on unchanged, so each handler reads its own keys. Codes with no matching
 * branch are ignored.
 */
using UnityEngine;
using DG.Tweening;

namespace CytaLor
{
	/// <summary>
	/// An instance must exist in a loaded scene before the first response arrives, because
	/// PhotonServer calls handleOperation through the static _instance.
	/// </summary>
	public class ReceiveResponse : MonoBehaviour
	{
		/// <summary>
		/// Set only by the first Awake; later copies destroy themselves and leave it unchanged.
		/// </summary>
		public static ReceiveResponse _instance;
		/// <summary>
		/// Target of every branch except ping, so it must be set before any of those branches runs.
		/// </summary>
		private GameControl gameControlReference;

		void Awake ()
		{
			if (_instance == null) {
				_instance = this;
				DontDestroyOnLoad (gameObject);
			} else {
				Destroy (gameObject);
			}
			// This line runs on both paths. A duplicate whose destruction is still pending
			// therefore also refreshes the surviving instance's reference to whatever
			// GameControl.getInst returns at that moment.
			_instance.SetGameControlReference (GameControl.getInst ());
		}

		public void handleOperation (ExitGames.Client.Photon.OperationResponse operationResponse)
		{
			// The Parameters indexer throws if key 200 is missing, so every response with
			// operation code 100 must carry a response code there.
			RESPONSE_CODE responseCode = (RESPONSE_CODE)operationResponse.Parameters [200];
			// One linear if-else chain in which the first equal code wins. REGISTER, two branches
			// down, is matched and consumed with no action.
			if (responseCode == RESPONSE_CODE.LOGIN) {
				AppUtils.DebugLog ("LOGIN");
				gameControlReference.HandleResponseLogin (operationResponse);
			} else if (responseCode == RESPONSE_CODE.REGISTER) {
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_COMMANDING) {
				AppUtils.DebugLog ("RESPONSE_CODE.MST_SERVER_COMMANDING");
				// Server commands go to GameControl, which decides what each command means.
				gameControlReference.HandeResponseCommandFromServer (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_JOINROOM) {
				AppUtils.DebugLog ("MST_SERVER_JOINROOM");
				gameControlReference.HandleResponseOnJoinRoom (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_LEAVEROOM) {
				AppUtils.DebugLog ("MST_SERVER_LEAVEROOM");
				gameControlReference.HandleResponseLeaveRoom (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_OTHERPLAYER_EXIT) {
				AppUtils.DebugLog ("MST_SERVER_OTHER_EXIT");
				gameControlReference.HandleResponseOtherExitRoom (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_OTHERPLAYER_JOINBOARD) {
				AppUtils.DebugLog ("MST_SERVER_OTHERPLAYER_JOINBOARD");
				gameControlReference.HandleResponseOtherPlayerJoinBoard (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_UPDATE_TIME) {
				// Update-time, shooting-info and head-shot responses are dispatched without a
				// debug log, unlike most branches.
				gameControlReference.HandleResponseUpdateTime (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_FISH) {
				AppUtils.DebugLog ("MST_SERVER_CREATE_FISH");
				gameControlReference.HandleResponseCreateFish (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_TREASURE_FISH) {
				AppUtils.DebugLog ("MST_SERVER_TREASURE_FISH");
				gameControlReference.HandleResponseCreateTreasureFish (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_TREASURE_DIE) {
				AppUtils.DebugLog ("MST_SERVER_TREASURE_DIE");
				gameControlReference.HandleResponseKillTreasureFish (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_SHOOTING_INFO) {
				gameControlReference.HandleResponseShotInfo (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_FISH_HEAD_SHOOT) {
				gameControlReference.HandleResponseFishHeadShot (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_UPDATE_MONEY) {
			AppUtils.DebugLog("MST_SERVER_UPDATE_MONEY");
				gameControlReference.HandleUpdateMoney (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_CHANGE_TYPE_GUN) {
				AppUtils.DebugLog ("MST_SERVER_CHANGE_TYPE_GUN");
				gameControlReference.HandleChangeTypeGun (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_PING) {
				// The only branch outside GameControl: PhotonServer.HandlePing reads the
				// SERVER_TIME and CLIENT_TIME strings and ignores them unless the in-game screen
				// is shown.
				PhotonServer.Instance.HandlePing (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_PLAYER_WAITING_ROOM) {
				AppUtils.DebugLog ("MST_SERVER_PLAYER_WAITING_ROOM");
				// Joining the waiting room, another player joining it, battle start, leaving while
				// waiting, battle end and rematch each have their own GameControl handler.
				gameControlReference.HandleJoinWaitingRoom (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_OTHERPLAYER_WAITING_ROOM) {
				AppUtils.DebugLog ("MST_SERVER_OTHERPLAYER_WAITING_ROOM");
				gameControlReference.HandleOtherPlayerJoinWaitingRoom (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_START_BATTLE_GAME) {
				AppUtils.DebugLog ("MST_SERVER_START_BATTLE_GAME");
				gameControlReference.HandleStartBattleGame (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_LEAVE_WAITINT_BATTLE_GAME) {
				AppUtils.DebugLog ("MST_SERVER_LEAVE_WAITINT_BATTLE_GAME");
				gameControlReference.HandleOtherLeaveRoomInWaiting (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_END_BATTLE_GAME) {
				AppUtils.DebugLog ("MST_SERVER_END_BATTLE_GAME");
				gameControlReference.HandleEndGameBattle (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_REMATCH_GAME) {
				AppUtils.DebugLog ("MST_SERVER_REMATCH_GAME");
				gameControlReference.HandleRematchGame (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_SPECIAL_FISH_TURN) {
				AppUtils.DebugLog ("MST_SERVER_SPECIAL_FISH_TURN");
				gameControlReference.HandleResponseCreateSpecialFishTurn (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_UPDATE_INFO) {
				AppUtils.DebugLog ("MST_SERVER_UPDATE_INFO");
				// The update-info code is handed to ReturnGame rather than to a handler named
				// after the code.
				gameControlReference.ReturnGame (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_AI) {
				AppUtils.DebugLog ("MST_SERVER_CREATE_AI");
				// AI creation, AI shots and AI exit arrive as separate codes, and each one goes to
				// its own handler.
				gameControlReference.HandleCreateAI (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_AI_SHOOTING) {
				gameControlReference.HandleResponseShotInfoAI (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_AI_EXIT_ROOM) {
				AppUtils.DebugLog ("MST_SERVER_AI_EXIT_ROOM");
				gameControlReference.HandleClearAI (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_CLEAR_FISH) {
				AppUtils.DebugLog ("MST_SERVER_CLEAR_FISH");
				gameControlReference.HandleResponseClearFish (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_KICK_PLAYER) {
				AppUtils.DebugLog ("MST_SERVER_KICK_PLAYER");
				gameControlReference.HandleResponseKickPlayer (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_TREASURE_FISH_AUTO_DIE) {
				AppUtils.DebugLog ("MST_SERVER_TREASURE_FISH_AUTO_DIE");
				gameControlReference.HandleResponseTreasureAutoDie (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_DEATH_FISH_STORE) {
				AppUtils.DebugLog ("MST_SERVER_DEATH_FISH_STORE");
				gameControlReference.HandleResponseDeathFishStore (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_NOTIFICATION_MESSAGE) {
				// Notification, confirm and not-found-fish responses are dispatched without a
				// debug log.
				gameControlReference.HandleResponseShowNotify (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_CONFIRM_MESSAGE) {
				gameControlReference.HandleResponseConfirmMessage (operationResponse);
			}else if (responseCode == RESPONSE_CODE.MST_SERVER_NOT_FIND_FISH) {
				gameControlReference.HandleResponseNotFindFish (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_FINISH_SPECIAL_TURN) {
				AppUtils.DebugLog ("MST_SERVER_FINISH_SPECIAL_TURN");
				gameControlReference.HandleResponseFinishSpecialTurn (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_TAKE_JACKPOT) {
				AppUtils.DebugLog ("MST_SERVER_TAKE_JACKPOT");
				gameControlReference.HandleResponseTakeJackpot (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_JOIN_NORMAL_GAME) {
				AppUtils.DebugLog ("MST_SERVER_JOIN_NORMAL_GAME");
				// The two gem exchange directions use separate codes and separate handlers.
				gameControlReference.HandleResponseJoinNormalGame (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_EXCHANGE_GEM_TO_NORMELOR) {
				AppUtils.DebugLog ("MST_SERVER_RESPONSE_EXCHANGE_GEM_TO_NORMELOR");
				gameControlReference.HandleResponseExchangeGemToNormelor (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_EXCHANGE_NORMELOR_TO_GEM) {
				AppUtils.DebugLog ("MST_SERVER_RESPONSE_EXCHANGE_NORMELOR_TO_GEM");
				gameControlReference.HandleResponseExchangeNormelorToGem (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_NOT_ENOUGHT_MONEY_TO_SHOOTING) {
				AppUtils.DebugLog ("MST_SERVER_NOT_ENOUGHT_MONEY_TO_SHOOTING");
				// Refusals to shoot, whether for lack of money or an unmet free-turn condition,
				// come back as their own codes.
				gameControlReference.HandleResponseNotEnoughtMoney (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_NOT_ENOUGHT_CONDITION_FREE_TURN_SHOOTING) {
				AppUtils.DebugLog ("MST_SERVER_NOT_ENOUGHT_CONDITION_FREE_TURN_SHOOTING");
				gameControlReference.HandleResponseNotShotInFreeTurn (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_CLEAR_JACKPOT) {
				AppUtils.DebugLog ("MST_SERVER_CLEAR_JACKPOT");
				gameControlReference.HandleResponseClearJackpot (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_CHAT_IN_ROOM) {
				AppUtils.DebugLog ("MST_SERVER_CHAT_IN_ROOM");
				gameControlReference.HandleResponseChatInGame (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_VIEWER_JOIN_ROOM) {
				AppUtils.DebugLog ("MST_SERVER_VIEWER_JOIN_ROOM");
				gameControlReference.HandleResponseViewBattle (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_INVITE_JOIN_ROOM_REQUEST) {
				AppUtils.DebugLog ("MST_SERVER_INVITE_JOIN_ROOM_REQUEST");
				gameControlReference.HandleResponseInviteJoinRoom (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_REJECT_VIEWER) {
				AppUtils.DebugLog ("MST_SERVER_REJECT_VIEWER");
				gameControlReference.HandleResponseServerRejectViewer (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_JACKPOT_FISH) {
				AppUtils.DebugLog ("MST_SERVER_CREATE_JACKPOT_FISH");
				gameControlReference.HandleResponseCreateJackpot (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_ENOUGHT_ENEGY_TO_OPEN_LUCKY_BOX) {
				AppUtils.DebugLog ("MST_SERVER_ENOUGHT_ENEGY_TO_OPEN_LUCKY_BOX");
				gameControlReference.HandleResponseOpenLuckyBox (operationResponse);
			} else if (responseCode == RESPONSE_CODE.MST_SERVER_REWARD_LUCKY_BOX) {
				AppUtils.DebugLog ("MST_SERVER_REWARD_LUCKY_BOX");
				gameControlReference.HandleResponseRewardLuckyBox (operationResponse);
			}
		}

		/// <summary>
		/// Public so the reference can be replaced after Awake; Awake itself calls it on the
		/// surviving instance.
		/// </summary>
		public void SetGameControlReference (GameControl gameControl)
		{
			gameControlReference = gameControl;
		}
	}
}
