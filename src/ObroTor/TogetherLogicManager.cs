/*
 * Handles responses that can arrive on any screen and, for login and both balance exchanges,
 * forwards them to InGameLogicManager or OutGameLogicManager depending on whether ScreenManager's
 * current screen is INGAME. Commands and confirmations are handled here directly: both hide the
 * loading popup, then either show a command popup or pass the response to MessageController. Codes
 * other than these five are ignored.
 */
using UnityEngine;
using ExitGames.Client.Photon;

namespace ObroTor
{
    /// <summary>
    /// used to handle together packet 
    /// Like: Login, Confirm, etc
    /// </summary>
    public class TogetherLogicManager
    {
        // Singleton
        private static TogetherLogicManager inst;

        /// <summary>
        /// Private so Instance is the only way to obtain the handler.
        /// </summary>
        private TogetherLogicManager() { }
        #region Instance
        public static TogetherLogicManager Instance
        {
            get
            {
                if (inst == null)
                {
                    inst = new TogetherLogicManager();
                }
                return (inst);
            }
        }
        #endregion
        #region Handler
        /// <summary>
        /// Handle together packet when player in any scene
        /// </summary>
        /// <param name="operationResponse"></param>
        public void TogetherHandleResponse(OperationResponse operationResponse)
        {
            // Key 200 holds the code, the same key the in-game and out-game managers read again
            // when a packet is forwarded.
            RESPONSE_CODE responseCode = (RESPONSE_CODE)operationResponse[200];
            if (responseCode == RESPONSE_CODE.MST_SERVER_LOGIN)
            {
                HandleLoginResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_COMMANDING)
            {
                HandleCommandResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_CONFIRM_MESSAGE)
            {
                HandleConfirmResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_EXCHANGE_GEM_TO_NORMELOR)
            {
                HandleResponseExchangeGemToNormelor(operationResponse);
            }
            else if(responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_EXCHANGE_NORMELOR_TO_GEM)
            {
                HandleResponseExchangeNormelorToGem(operationResponse);
            }
        }

        /// <summary>
        /// Handle login response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleLoginResponse(OperationResponse operationResponse)
        {
            // The screen at arrival decides the effect: in game the board is cleared and the lobby
            // shown, otherwise the config and player info are loaded and the lobby filled.
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
            }
            else
            {
                OutGameLogicManager.Instance.OutGameHandleResponse(operationResponse);
            }
        }

        /// <summary>
        /// Handle all command response from server
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleCommandResponse(OperationResponse operationResponse)
        {
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();
            // Key 1 is the message text and key 2 the command the popup carries, shown with no
            // priority level.
            string message = (string)operationResponse[1];
            COMMAND_SERVER command = (COMMAND_SERVER)operationResponse[2];
            Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup(message, command, POPUP_LEVEL_PRIORITY.NONE);
        }

        /// <summary>
        /// Handle confirm message
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleConfirmResponse(OperationResponse operationResponse)
        {
            // The loading popup is hidden before MessageController handles the whole response.
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();
            MessageController.Instance.HandleProcess(operationResponse);
        }

        private void HandleResponseExchangeNormelorToGem(OperationResponse operationResponse)
        {
            ExchangeBalance(operationResponse);
        }

        private void HandleResponseExchangeGemToNormelor(OperationResponse operationResponse)
        {
            ExchangeBalance(operationResponse);
        }

        private void ExchangeBalance(OperationResponse operationResponse)
        {
            // Both exchange directions route the same way; in game only normelor-to-gem has a
            // branch in InGameHandleResponse, so a gem-to-normelor response received on the
            // in-game screen has no effect.
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                InGameLogicManager.Instance.InGameHandleResponse(operationResponse);
            }
            else
            {
                OutGameLogicManager.Instance.OutGameHandleResponse(operationResponse);
            }
        }
        #endregion

    }
}
