/*
 * Shows a server message and uses the command code to pick one action to run when the popup
 * closes. Most codes return to the login screen through QuitGame, SHOW_MARK raises the panel mark
 * and CLOSE_POPUP hides every popup. Show gates requests by priority. OnHide resets the priority,
 * clears the text, and runs and then drops the stored action. The close button reaches OnHide
 * through PopupPanel.HideCommandPopup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class CommandPopup : BasePopup
    {
        private delegate void CALLBACK_ACCEPT();
        private Text contentText;
        
        /// <summary>
        /// Priority of the message on screen; OnHide resets it to NONE so the next Show is accepted
        /// whatever its level.
        /// </summary>
        private POPUP_LEVEL_PRIORITY currentLevelPriority;

        /// <summary>
        /// Action chosen by HandleCommandServer and run once from OnHide.
        /// </summary>
        private CALLBACK_ACCEPT callBackAccpet;

        private Button btnClose;
        private void CreateReference()
        {
            btnClose = MiniDragonUtils.FindChildByName<Button>(this.gameObject, "BtnClose");
            contentText = MiniDragonUtils.FindChildByName<Text>(this.gameObject, "TextContent");
            btnClose.onClick.AddListener(ClickCloseHandle);
        }

        private void Awake()
        {
            CreateReference();
        }

        public void Show(string content, COMMAND_SERVER commandServer, POPUP_LEVEL_PRIORITY levelPriority = POPUP_LEVEL_PRIORITY.NONE)
        {
            AppUtils.DebugLog("show command");
            // While a message is showing, a request with a lower priority than the current one is
            // dropped untouched, and an equal or higher one replaces the text and the action.
            if (currentLevelPriority != POPUP_LEVEL_PRIORITY.NONE && currentLevelPriority > levelPriority)
            {
                return;
            }
            // The loading popup is taken down before this message appears.
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();
            currentLevelPriority = levelPriority;
            base.OnShow();

            // The previous action is cleared before the new code is mapped, so codes that
            // HandleCommandServer does not assign leave no action at all.
            callBackAccpet = null;

            contentText.text = content;

            HandleCommandServer(commandServer);

        }

        public override void OnHide()
        {
            // The stored action runs right after the hide starts, without waiting for the hide
            // tween to end.
            base.OnHide();
            currentLevelPriority = POPUP_LEVEL_PRIORITY.NONE;
            contentText.text = string.Empty;
            if(callBackAccpet != null)
            {
                callBackAccpet();
            }
            callBackAccpet = null;
        }

        private void HandleCommandServer(COMMAND_SERVER commandCode)
        {
            // NONE and any code not listed here assign nothing, so closing the popup only hides
            // it.
            if (commandCode == COMMAND_SERVER.CONNECT_ERROR)
            {
                callBackAccpet = delegate {
                    QuitGame();
                };
            }
            else if (commandCode == COMMAND_SERVER.LOGIN_ERROR)
            {
                callBackAccpet = delegate {
                    QuitGame();
                };
            }
            else if (commandCode == COMMAND_SERVER.OTHER_PLAYER_LOGIN)
            {
                callBackAccpet = delegate {
                    QuitGame();
                };
            }
            else if (commandCode == COMMAND_SERVER.REGISTER_ERROR)
            {
                callBackAccpet = delegate {
                    QuitGame();
                };
            }
            else if (commandCode == COMMAND_SERVER.KICK_PLAYER_FOR_NOT_ENOUGH_MONEY)
            {
                callBackAccpet = delegate {
                    QuitGame();
                };
            }
            else if (commandCode == COMMAND_SERVER.NOT_ENOUGHT_CONDITION_JOIN_GAME)
            {
                callBackAccpet = delegate {
                    QuitGame();
                };
            }
            else if (commandCode == COMMAND_SERVER.BLOCK_USER)
            {
                callBackAccpet = delegate {
                    QuitGame();
                };
            }
            else if (commandCode == COMMAND_SERVER.SHOW_MARK)
            {
                callBackAccpet = delegate {
                    ShowMark();
                };
            }
            else if (commandCode == COMMAND_SERVER.CLOSE_POPUP)
            {
                callBackAccpet = delegate {
                  ClosePopup();
                };
            }
            else if (commandCode == COMMAND_SERVER.KICK_PLAYER)
            {
                callBackAccpet = delegate {
                    QuitGame();
                };
            }
            else if (commandCode == COMMAND_SERVER.DISCONNECT_FROM_CLIENT)
            {
                callBackAccpet = delegate {
                    QuitGame();
                };
            }
            else if (commandCode == COMMAND_SERVER.NONE)
            {
            }
        }

        private void ClickCloseHandle()
        {
            // Routed through the panel, which calls OnHide only while this popup is active.
            Singleton<UIManager>.Instance.PopupPanel.HideCommandPopup();
        }

        private void ReturnLobby()
        {
        }

        private void ShowMark()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowMark();
        }

        private void ClosePopup()
        {
            Singleton<UIManager>.Instance.PopupPanel.HideAllPopup();
        }

        private void QuitGame()
        {
            // Disconnects first, then tears down whichever game screen is current, then switches
            // to the login screen.
            if (MyNetworkManager.Inst.IsConnecting)
            {
                MyNetworkManager.Inst.Disconnect();
            }

            // In-game teardown stops lighting and auto mode, clears the main actor's events,
            // removes players, fish and bullets, and empties the pools. ClearEventMainActor must
            // run before mainActor is set to null because it is reached through that reference.
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                Singleton<LightingManager>.Instance.Dispose();
                TouchManager.instance.ChangeAuto(false);
                // ClearEventMainActor is skipped when no main actor exists.
                if(InGameLogicManager.Instance.bancaGameLogic.mainActor != null)
                {
                    InGameLogicManager.Instance.bancaGameLogic.mainActor.ClearEventMainActor();
                }
                
                InGameLogicManager.Instance.bancaGameLogic.actorCollection.RemoveAllPlayer();
                InGameLogicManager.Instance.bancaGameLogic.fishCollection.RemoveALlFish();
                InGameLogicManager.Instance.bancaGameLogic.bulletCollection.RemoveALlBullet();
                InGameLogicManager.Instance.bancaGameLogic.mainActor = null;
                TouchManager.instance.ClearFishTarget();
                ObjectPoolManager.Inst.ClearAllPool(0);
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                // The offline screen gets the same teardown through LogicOffline's game logic.
                Singleton<LightingManager>.Instance.Dispose();
                TouchManager.instance.ChangeAuto(false);
                LogicOffline.Instance.bancaGameLogic.mainActor.ClearEventMainActor();
                LogicOffline.Instance.bancaGameLogic.actorCollection.RemoveAllPlayer();
                LogicOffline.Instance.bancaGameLogic.fishCollection.RemoveALlFish();
                LogicOffline.Instance.bancaGameLogic.bulletCollection.RemoveALlBullet();
                LogicOffline.Instance.bancaGameLogic.mainActor = null;
                
                
                TouchManager.instance.ClearFishTarget();
                ObjectPoolManager.Inst.ClearAllPool(0);
            }

            // Reached from every screen, including screens with no game teardown.
            Singleton<ScreenManager>.Instance.ShowScreen(SCREEN_CODE.LOGIN);
        }
    }
}
