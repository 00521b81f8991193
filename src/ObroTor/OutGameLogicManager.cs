/*
 * Handles server responses while the player is outside a game room: login and the two balance
 * exchanges. TogetherLogicManager forwards these codes here whenever the current screen is not
 * INGAME, and OutGameHandleResponse dispatches on the code in key 200, ignoring any other. Login
 * stores the server config globally and fills ObroTorMainPlayerInfo before refreshing the lobby;
 * both exchange paths share one balance update, then show a success popup whose command depends on
 * the exchange and the shop state.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using Newtonsoft.Json;

namespace ObroTor
{
    /// <summary>
    /// Used to handle all packet from server and re-call method
    /// OutGame State
    /// </summary>
    public class OutGameLogicManager
    {
        // Singleton
        private static OutGameLogicManager inst;
        #region Instance

        /// <summary>
        /// Private so Instance is the only way to obtain the handler.
        /// </summary>
        private OutGameLogicManager() { }
        public static OutGameLogicManager Instance
        {
            get
            {
                if (inst == null)
                {
                    inst = new OutGameLogicManager();
                }
                return (inst);
            }
        }

        #endregion
        #region ObserverHandler

        /// <summary>
        /// Handler outgame packet
        /// </summary>
        /// <param name="operationResponse"></param>
        public void OutGameHandleResponse(OperationResponse operationResponse)
        {
            RESPONSE_CODE responseCode = (RESPONSE_CODE)operationResponse[200];
            if (responseCode == RESPONSE_CODE.MST_SERVER_LOGIN)
            {
                HandleLoginResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_EXCHANGE_GEM_TO_NORMELOR)
            {
                HandleUpdateBalanceNormelorResponse(operationResponse);
            }
            else if (responseCode == RESPONSE_CODE.MST_SERVER_RESPONSE_EXCHANGE_NORMELOR_TO_GEM)
            {
                HandleUpdateBalanceGemResponse(operationResponse);
            }
        }

        /// <summary>
        /// Handle login response
        /// </summary>
        /// <param name="operationResponse"></param>
        private void HandleLoginResponse(OperationResponse operationResponse)
        {
            bool ruleOpened = (bool)operationResponse[1];
            // Keys 2 and 3 are JSON for the account and the config; the config is stored in
            // CONFIG.ConfigSetting and the player info filled before the lobby panel is set up and
            // the loading popup hidden.
            string clientAccountModelStr = (string)operationResponse[2];
            string configSettingStr = (string)operationResponse[3];
            ClientAccountModel clientAccountModel = JsonConvert.DeserializeObject<ClientAccountModel>(clientAccountModelStr);
            ConfigSetting configSetting = JsonConvert.DeserializeObject<ConfigSetting>(configSettingStr);
            CONFIG.ConfigSetting = configSetting;
            ObroTorMainPlayerInfo.Instance.SetupInfo(clientAccountModel);
            Singleton<UIManager>.Instance.LobbyPanel.SetupInfo(true);
            Singleton<UIManager>.Instance.LobbyPanel.SetCountTimeInLobby();
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();
        }

        private void HandleUpdateBalanceGemResponse(OperationResponse oprationResponse)
        {
            HandleUpdateBalanceResponse(oprationResponse);
            // After a normelor-to-gem exchange the popup uses CLOSE_POPUP when the shop viewer is
            // open, otherwise SHOW_MARK like the gem-to-normelor path.
            if (Singleton<UIManager>.Instance.PopupPanel.CheckShopOpenViewer())
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Thành công", COMMAND_SERVER.CLOSE_POPUP, POPUP_LEVEL_PRIORITY.NONE);
            }
            else
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Thành công", COMMAND_SERVER.SHOW_MARK, POPUP_LEVEL_PRIORITY.NONE);
            }
        }
        private void HandleUpdateBalanceNormelorResponse(OperationResponse oprationResponse)
        {
            HandleUpdateBalanceResponse(oprationResponse);
            Singleton<UIManager>.Instance.PopupPanel.ShowCommandPopup("Thành công", COMMAND_SERVER.SHOW_MARK, POPUP_LEVEL_PRIORITY.NONE);
        }

        private void HandleUpdateBalanceResponse(OperationResponse operationResponse)
        {
            // Key 1 is the in-game and key 2 the out-game balance; SetupMoney clamps negatives to
            // 0, then the lobby is refreshed with false, unlike the true passed at login.
            long inGameBalance = (long)operationResponse[1];
            long outGameBalance = (long)operationResponse[2];
            ObroTorMainPlayerInfo.Instance.SetupMoney(inGameBalance, outGameBalance);
            Singleton<UIManager>.Instance.LobbyPanel.SetupInfo(false);
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();
            BSingleton<AudioManager>.Instance.PlaySuccessSound();
        }
        #endregion
    }
}
