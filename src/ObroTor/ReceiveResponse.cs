/*
 * Routes each Photon operation response from the server to one of three logic managers by the
 * response code it carries. handleOperation reads the code, then walks a chain of equality checks.
 * The first match logs the code name in most branches and hands the whole response on unchanged,
 * and the rest of the chain is skipped. Login, commanding, confirm-message and both
 * currency-exchange replies go to TogetherLogicManager, and the room invite goes to
 * OutGameLogicManager. Every other listed code goes to InGameLogicManager, and a code with no
 * matching check is dropped without any log or call.
 */
namespace ObroTor
{
    internal sealed class ReceiveResponse : Singleton<ReceiveResponse>
    {
        /// <summary>
        /// The whole OperationResponse object is handed on, so this method looks at only parameter
        /// 200 and leaves every other parameter to the receiving manager.
        /// </summary>
        public void handleOperation(ExitGames.Client.Photon.OperationResponse operationResponse)
        {
            // Parameter key 200 holds the code. The cast unboxes it, so the value must be boxed as
            // RESPONSE_CODE or its underlying integer type, or the cast throws
            // InvalidCastException before any branch runs.
            RESPONSE_CODE responseCode = (RESPONSE_CODE)operationResponse[200];
            // Login and commanding replies go to TogetherLogicManager; the logged text is only a
            // label and plays no part in routing.
            if (responseCode == RESPONSE_CODE.MST_SERVER_LOGIN)
            {
                AppUtils.DebugLog("LOGIN");
                TogetherLogicManager.Instance.TogetherHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_COMMANDING)
            {
                AppUtils.DebugLog("RESPONSE_CODE.MST_SERVER_COMMANDING");
                TogetherLogicManager.Instance.TogetherHandleResponse(operationResponse);
                return;
            }
            // The room lifecycle codes that follow (join, leave, another player's exit and another
            // player joining a board) all go to InGameLogicManager.
            if (responseCode == RESPONSE_CODE.MST_SERVER_JOINROOM)
            {
                AppUtils.DebugLog("MST_SERVER_JOINROOM");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_LEAVEROOM)
            {
                AppUtils.DebugLog("MST_SERVER_LEAVEROOM");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_OTHERPLAYER_EXIT)
            {
                // The log label here is MST_SERVER_OTHER_EXIT, not the full code name, which
                // matters when searching the debug output.
                AppUtils.DebugLog("MST_SERVER_OTHER_EXIT");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_OTHERPLAYER_JOINBOARD)
            {
                AppUtils.DebugLog("MST_SERVER_OTHERPLAYER_JOINBOARD");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_FISH)
            {
                AppUtils.DebugLog("MST_SERVER_CREATE_FISH");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            // SHOOTING_INFO, FISH_HEAD_SHOOT, PING, NOT_FIND_FISH, CHAT_IN_ROOM and
            // DOUBLE_FISH_HEAD_SHOOT are the six branches that forward without calling
            // AppUtils.DebugLog.
            if (responseCode == RESPONSE_CODE.MST_SERVER_SHOOTING_INFO)
            {
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_FISH_HEAD_SHOOT)
            {
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_CHANGE_TYPE_GUN)
            {
                AppUtils.DebugLog("MST_SERVER_CHANGE_TYPE_GUN");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            // This method checks no screen or game state, so a ping, like any in-game code,
            // reaches InGameLogicManager wherever the player is.
            if (responseCode == RESPONSE_CODE.MST_SERVER_PING)
            {
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_UPDATE_INFO)
            {
                AppUtils.DebugLog("MST_SERVER_UPDATE_INFO");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_CLEAR_FISH)
            {
                AppUtils.DebugLog("MST_SERVER_CLEAR_FISH");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_NOTIFICATION_MESSAGE)
            {
                AppUtils.DebugLog("MST_SERVER_NOTIFICATION_MESSAGE");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            // CONFIRM_MESSAGE breaks the in-game run and goes to TogetherLogicManager, unlike
            // NOTIFICATION_MESSAGE just above, so moving it into the in-game group would change
            // which manager sees it.
            if (responseCode == RESPONSE_CODE.MST_SERVER_CONFIRM_MESSAGE)
            {
                AppUtils.DebugLog("MST_SERVER_CONFIRM_MESSAGE");
                TogetherLogicManager.Instance.TogetherHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_NOT_FIND_FISH)
            {
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_TAKE_JACKPOT)
            {
                AppUtils.DebugLog("MST_SERVER_TAKE_JACKPOT");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_JOIN_NORMAL_GAME)
            {
                AppUtils.DebugLog("MST_SERVER_JOIN_NORMAL_GAME");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            // Both exchange replies go to TogetherLogicManager; together with login, commanding
            // and confirm-message, these are the only codes routed there.
            if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_EXCHANGE_GEM_TO_NORMELOR)
            {
                AppUtils.DebugLog("MST_SERVER_RESPONSE_EXCHANGE_GEM_TO_NORMELOR");
                TogetherLogicManager.Instance.TogetherHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_EXCHANGE_NORMELOR_TO_GEM)
            {
                AppUtils.DebugLog("MST_SERVER_RESPONSE_EXCHANGE_NORMELOR_TO_GEM");
                TogetherLogicManager.Instance.TogetherHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_NOT_ENOUGHT_MONEY_TO_SHOOTING)
            {
                AppUtils.DebugLog("MST_SERVER_NOT_ENOUGHT_MONEY_TO_SHOOTING");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_CLEAR_JACKPOT)
            {
                AppUtils.DebugLog("MST_SERVER_CLEAR_JACKPOT");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_CHAT_IN_ROOM)
            {
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            // The room invite is the one code routed to OutGameLogicManager.
            if (responseCode == RESPONSE_CODE.MST_SERVER_INVITE_JOIN_ROOM_REQUEST)
            {
                AppUtils.DebugLog("MST_SERVER_INVITE_JOIN_ROOM_REQUEST");
                OutGameLogicManager.Instance.OutGameHandleResponse(operationResponse);
                return;
            }
            // Jackpot-fish creation, electric and double fish shots, gift and target items, and
            // the double-money codes below all go back to the in-game manager.
            if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_JACKPOT_FISH)
            {
                AppUtils.DebugLog("MST_SERVER_CREATE_JACKPOT_FISH");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_ELECTRIC_FISH_HEAD_SHOOT)
            {
                AppUtils.DebugLog("RESPONSE_CODE.MST_SERVER_ELECTRIC_FISH_HEAD_SHOOT");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_GIFT_ITEM)
            {
                AppUtils.DebugLog("RESPONSE_CODE.MST_SERVER_GIFT_ITEM");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_CHOOSE_TARGET_ITEM)
            {
                AppUtils.DebugLog("RESPONSE_CODE.MST_SERVER_CHOOSE_TARGET_ITEM");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_END_TURN_TARGET_ITEM)
            {
                AppUtils.DebugLog("RESPONSE_CODE.MST_SERVER_END_TURN_TARGET_ITEM");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_CREATE_DOUBLE_FISH)
            {
                AppUtils.DebugLog("RESPONSE_CODE.MST_SERVER_CREATE_DOUBLE_FISH");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_CLEAR_DOUBLE_FISH)
            {
                AppUtils.DebugLog("RESPONSE_CODE.MST_SERVER_CLEAR_DOUBLE_FISH");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_DOUBLE_FISH_HEAD_SHOOT)
            {
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_DOUBLE_MONEY)
            {
                AppUtils.DebugLog("RESPONSE_CODE.MST_SERVER_RESPONSE_DOUBLE_MONEY");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
                return;
            }
            // The last two checks use if/else without return. Nothing follows them, so the effect
            // matches the earlier early returns, and a code still unmatched here falls out with no
            // action.
            if (responseCode == RESPONSE_CODE.MST_SERVER_CAN_GAMBLING_DOUBLE_MONEY)
            {
                AppUtils.DebugLog("MST_SERVER_CAN_GAMBLING_DOUBLE_MONEY");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_REWARD_DOUBLE_MONEY)
            {
                AppUtils.DebugLog("MST_SERVER_RESPONSE_REWARD_DOUBLE_MONEY");
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
            }
        }
    }
}
