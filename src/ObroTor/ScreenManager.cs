/*
 * Switches between the login, lobby, in-game and offline screens. It does this by directing the
 * UI, background and audio managers and recording the current screen. OnBack uses that recorded
 * screen to choose which panel's back handler runs once no popup is open.
 */
using UnityEngine;

namespace ObroTor
{
    public class ScreenManager : Singleton<ScreenManager>
    {
        public SCREEN_CODE currentScreen ;
        public void ShowScreen(SCREEN_CODE screenCode)
        {
            // Leaving for login disconnects from the network first and then loads MenuScene.
            if (screenCode == SCREEN_CODE.LOGIN)
            {
                MyNetworkManager.Inst.Disconnect();
                ShowLogin();
                currentScreen = SCREEN_CODE.LOGIN;
            }
            else if (screenCode == SCREEN_CODE.LOBBY)
            {
                ShowLobby();
                currentScreen = SCREEN_CODE.LOBBY;
            }
            else if (screenCode == SCREEN_CODE.INGAME)
            {
                ShowInGame();
                currentScreen = SCREEN_CODE.INGAME;
            }
            else if (screenCode == SCREEN_CODE.OFFLINE)
            {
                // Offline play reuses the in-game setup but is recorded as OFFLINE, which OnBack
                // treats like INGAME.
                ShowInGame();
                currentScreen = SCREEN_CODE.OFFLINE;
            }

            // Touch input is enabled only while no popup is showing.
            TouchManager.instance.SetActive(!UIManager.Instance.PopupPanel.CheckShowPopup());

        }

        private void ShowLogin()
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            GameManager.Instance.LoadScene("MenuScene");

        }


        private void ShowLobby()
        {
            InGameManager.Instance.Hide();

            UIManager.Instance.ShowScreen(UI_SCREEN_CODE.LOBBY);

            BackgroundManager.Instance.ShowScreen(BACKGROUND_SCREEN_CODE.LOBBY);

            AudioManager.Instance.PlayMusicLobby();




        }

        private void ShowInGame()
        {

            UIManager.Instance.ShowScreen(UI_SCREEN_CODE.INGAME);

            BackgroundManager.Instance.ShowScreen(BACKGROUND_SCREEN_CODE.INGAME);

            AudioManager.Instance.PlayMusicInGame();

            
        }

        public void OnBack()
        {
            // The panel back handler runs only when HideAllPopup returns false; on the login
            // screen nothing happens.
            if (!UIManager.Instance.PopupPanel.HideAllPopup())
            {
                if (currentScreen == SCREEN_CODE.LOGIN)
                {

                }

                else if (currentScreen == SCREEN_CODE.LOBBY)
                {
                    UIManager.Instance.LobbyPanel.ClickBackBtnHandle();
                }
                else if (currentScreen == SCREEN_CODE.INGAME)
                {
                    UIManager.Instance.InGamePanel.ClickBackBtnHandle();
                }
                else if (currentScreen == SCREEN_CODE.OFFLINE)
                {
                    UIManager.Instance.InGamePanel.ClickBackBtnHandle();
                }
            }
        }


    }
}
