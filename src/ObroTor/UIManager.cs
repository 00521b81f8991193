/*
 * Keeps one cached instance of each of four UI panels under this object and switches between
 * screens. Each panel property builds its panel from a prefab, parented here, on first read or
 * after the panel was destroyed, and caches the component. ShowScreen destroys the panels the
 * chosen screen does not use, always including the popup panel, then reads the target property so
 * that panel is created if needed and activated.
 */
using UnityEngine;

namespace ObroTor
{
    public class UIManager : Singleton<UIManager>
    {
        private LobbyPanel lobbyPanel;

        private LoginPanel loginPanel;

        private InGamePanel ingamePanel;

        private PopupPanel popupPanel;

        public LobbyPanel LobbyPanel
        {
            get
            {
                // Unity's overloaded == makes a destroyed panel compare equal to null, so after
                // ShowScreen destroys it, the next read builds a fresh one from the prefab.
                if (lobbyPanel == null)
                {
                    GameObject gameObject = MiniDragonUtils.createGO(PrefabManager.LobbyPanel, base.gameObject);
                    lobbyPanel = gameObject.GetComponent<LobbyPanel>();
                }
                return lobbyPanel;
            }
        }

        public LoginPanel LoginPanel
        {
            get
            {
                if (loginPanel == null)
                {
                    GameObject gameObject = MiniDragonUtils.createGO(PrefabManager.LoginPanel, base.gameObject);
                    loginPanel = gameObject.GetComponent<LoginPanel>();
                }
                return loginPanel;
            }
        }

        public InGamePanel InGamePanel
        {
            get
            {
                if (ingamePanel == null)
                {
                    GameObject gameObject = MiniDragonUtils.createGO(PrefabManager.InGamePanel, base.gameObject);
                    ingamePanel = gameObject.GetComponent<InGamePanel>();
                }
                return ingamePanel;
            }
        }

        public PopupPanel PopupPanel
        {
            get
            {
                if (popupPanel == null)
                {
                    GameObject gameObject = MiniDragonUtils.createGO(PrefabManager.PopupPanel, base.gameObject);
                    popupPanel = gameObject.GetComponent<PopupPanel>();
                }
                return popupPanel;
            }
        }

        /// <summary>
        /// Show, Hide and ClearPanel all call the same child-clearing helper on this object; none
        /// of them reset the cached panel fields.
        /// </summary>
        public void Show()
        {
            MiniDragonUtils.cleanAllChilds(gameObject);
        }

        public void Hide()
        {
            MiniDragonUtils.cleanAllChilds(gameObject);
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        private void CreateReference()
        {
        }

        public void ClearPanel()
        {
            MiniDragonUtils.cleanAllChilds(gameObject);
        }

        /// <summary>
        /// A screen code that matches no case leaves every panel as it is.
        /// </summary>
        public void ShowScreen(UI_SCREEN_CODE screenCode)
        {
            switch (screenCode)
            {
                case UI_SCREEN_CODE.LOGIN:
                    if (lobbyPanel != null)
                    {
                        // DestroyImmediate removes the panel at once rather than at frame end, so
                        // the old and new screens never exist together in the same frame.
                        UnityEngine.Object.DestroyImmediate(lobbyPanel.gameObject);
                    }
                    if (ingamePanel != null)
                    {
                        UnityEngine.Object.DestroyImmediate(ingamePanel.gameObject);
                    }
                    // The popup panel is destroyed on every screen switch, so a popup never
                    // carries over to the next screen.
                    if (popupPanel != null)
                    {
                        UnityEngine.Object.DestroyImmediate(popupPanel.gameObject);
                    }
                    // The property read creates the login panel if it is missing; SetActive(true)
                    // covers a cached panel that was left inactive.
                    LoginPanel.gameObject.SetActive(true);
                    break;
                case UI_SCREEN_CODE.LOBBY:
                    if (loginPanel != null)
                    {
                        UnityEngine.Object.DestroyImmediate(loginPanel.gameObject);
                    }
                    if (ingamePanel != null)
                    {
                        UnityEngine.Object.DestroyImmediate(ingamePanel.gameObject);
                    }
                    if (popupPanel != null)
                    {
                        UnityEngine.Object.DestroyImmediate(popupPanel.gameObject);
                    }
                    LobbyPanel.gameObject.SetActive(true);
                    break;
                case UI_SCREEN_CODE.INGAME:
                    if (loginPanel != null)
                    {
                        UnityEngine.Object.DestroyImmediate(loginPanel.gameObject);
                    }
                    if (lobbyPanel != null)
                    {
                        UnityEngine.Object.DestroyImmediate(lobbyPanel.gameObject);
                    }
                    if (popupPanel != null)
                    {
                        UnityEngine.Object.DestroyImmediate(popupPanel.gameObject);
                    }
                    InGamePanel.gameObject.SetActive(true);
                    break;
            }
        }
    }
}
