/*
 * Drives the lobby header: it wires the header buttons in Start, keeps the name, the two balances
 * and the avatar in sync with GameManager's account data, and switches the graphics mode between a
 * capped and an uncapped frame rate. OnEnable and OnDisable subscribe to and release the static
 * GameManager login and account events, so the header only reacts while it is enabled. Login and
 * account refreshes can arrive either through those events or, if login already happened, through
 * the direct call at the end of Start. The Back button's behaviour depends on
 * GameManager.UserState, ranging from full logout through leaving a game lobby to quitting the
 * app.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.AutoMiniGame;
using BestHTTP.Cookies;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Lobby
{
    public class HeaderManager : BSingleton<HeaderManager>
    {
        /// <summary>
        /// Asked to load its own data on every login success, before the button visibility is
        /// decided.
        /// </summary>
        public ShowVipInHeader ShowVipHeader;

        #region Button

        public Button BtnBack;
        public Button BtnEvent;
        public Button BtnInbox;
        public Button BtnKetNormelor;
        public Button BtnGiftCode;
        public Button BtnDSDL;
        public Button BtnSetting;
        public Button BtnVipVqmm;
        public Button BtnMore;

        #endregion

        #region Label

        public Text TxtUserName, TxtNumberSao, TxtNumberXu;

        public Image ImgUserAvatar;

        #endregion

        #region Setting UI

        public GameObject PanelSetting;

        #endregion
        public GameObject ContentMenu;
        public Button BtnCloseSetting;
        public Toggle TgGraphic;

        //============Instance Variable============
        private bool _isShowMore = false;

        //============Unity Live Cycle============
        // Use this for initialization
        void Start()
        {
            BtnCloseSetting.onClick.AddListener(CloseSetting);
            BtnSetting.onClick.AddListener(ShowSetting);

            BtnMore.onClick.AddListener(ShowMoreMenu);

            // The toggle's new value is ignored here; ChangeGraphic reads TgGraphic.isOn itself,
            // so the handler only needs to fire.
            TgGraphic.onValueChanged.AddListener(a =>
                {
                    ChangeGraphic();
                });

            //================= Event Button==================    
            BtnBack.onClick.AddListener(OnClickBack);

            BtnVipVqmm.onClick.AddListener(() =>
                {
                    GameManager.Instance.VqmmVip.SetActive(true);
                });


            // The login event is subscribed in OnEnable, so a login that finished before this
            // header existed would be missed; calling OnLoginSuccess here applies the same button
            // setup for that case.
            if (GameManager.Instance != null && GameManager.Instance.Connector.IsLogin)
            {
                OnLoginSuccess();
            }
        }

        void OnEnable()
        {
            GameManager.OnGetAccountInfo += OnGetAccountInfo;
            GameManager.OnLoginSuccess += OnLoginSuccess;
            // An empty stored value, as on a first run, falls into the ON branch, so the
            // high-quality mode is the default.
            var autoLogin = PlayerPrefs.GetString("TgGraphic", string.Empty);

            if (string.IsNullOrEmpty(autoLogin) || autoLogin == "ON")
            {
                // On the very first enable Start has not yet added the toggle listener, so the
                // quality settings are applied directly here rather than through ChangeGraphic.
                TgGraphic.isOn = true;
                // ON and OFF must match ChangeGraphic; OFF also caps the frame rate at 15, which
                // ON resets to the platform default.
                QualitySettings.vSyncCount = 2;
                Application.targetFrameRate = -1;
            }
            else
            {
                TgGraphic.isOn = false;
                QualitySettings.vSyncCount = 0;
                Application.targetFrameRate = 15;
            }
        }

        void OnDisable()
        {
            GameManager.OnGetAccountInfo -= OnGetAccountInfo;
            GameManager.OnLoginSuccess -= OnLoginSuccess;
        }

        #region Instance Method
                                                                                                                                                                                                      
        private void ShowMoreMenu()
        {
            if (_isShowMore)
            {
                _isShowMore = false;
                ContentMenu.SetActive(false);
            }
            else
            {
                _isShowMore = true;
                ContentMenu.SetActive(true);
            }
        }

        /// <summary>
        /// Thao tac khi click button Back
        /// </summary>
        void OnClickBack()
        {

            // Only three states are handled; any other UserState makes Back do nothing.
            switch (GameManager.Instance.UserState)
            {
                case GameManager.EUserState.NotChooseGame:
                    // dialog confirm dang xuat
                    GameManager.Instance.MessageYesNoConfirmer.Show("Bạn muốn thoát tài khoản?", () =>
                        {
                            if (FB.IsLoggedIn)
                            {
                                FacebookManager.Instance.CallFBLogout();
                            }

                            GameManager.Instance.MenuManager.ShowLogOut();


                            GameManager.Instance.MiniGameHub.Reset();
                            GameManager.Instance.OttHub.Reset();
                            GameManager.Instance.LuckyWildHub.Reset();
                            GameManager.Instance.BauCuaHub.Reset();
                            GameManager.Instance.ChatHub.Reset();

                            GameManager.Instance.MenuManager.CloseAllMinigame();

                            // The auto-play table is rebuilt rather than cleared, leaving exactly
                            // three fresh AutoSlotMiniGame entries (MiniPoker, PhucSinh,
                            // LuckyWild) for the next account.
                            GameManager.AutoSlotMiniGames = new Dictionary<GameManager.EMiniGame, AutoSlotMiniGame>();

                            GameManager.AutoSlotMiniGames.Add(GameManager.EMiniGame.MiniPoker, new AutoSlotMiniGame());
                            GameManager.AutoSlotMiniGames.Add(GameManager.EMiniGame.PhucSinh, new AutoSlotMiniGame());
                            GameManager.AutoSlotMiniGames.Add(GameManager.EMiniGame.LuckyWild, new AutoSlotMiniGame());

                            // Dropping the auth cookie, IsLogin and AccountInfo last means a later
                            // Start or Show sees a logged-out state and ShowAccountInfo returns
                            // without touching the labels.
                            GameManager.Instance.Connector.AuthenCookie = new Cookie(string.Empty, string.Empty);
                            GameManager.Instance.Connector.IsLogin = false;
                            GameManager.Instance.AccountInfo = null;




                        }, null);

                    break;
                case GameManager.EUserState.NotChooseRoom:
                    // Leaving a game lobby: unregisters that game's chat channel, leaves and
                    // resets the current game hub, then returns to MenuScene, with no confirmation
                    // dialog.
                    GameManager.Instance.ChatHub.UnregisterChat(GameManager.Instance.ChatChannelCurGame);

                    GameManager.Instance.CurGameHub.ExitLobby();
                    GameManager.Instance.CurGameHub.Reset();
                    GameManager.Instance.LoadScene("MenuScene");
                    break;

                case GameManager.EUserState.NotLogin:
                    GameManager.Instance.MessageYesNoConfirmer.Show("Bạn muốn thoát ứng dụng?", () =>
                    {
                        GameManager.Instance.QuitApp();
                    }, null);
                    break;
            }

        }

        public void Show()
        {
            // Child 0 holds the visible header, so this component stays active and keeps its event
            // subscriptions while the header is hidden.
            transform.GetChild(0).gameObject.SetActive(true);
            GameManager.Instance.IsInLobby = true;
            // The request's answer comes back through OnGetAccountInfo; the next line shows the
            // cached AccountInfo in the meantime, which does nothing if it is still null.
            GameManager.Instance.CallGetAccountInfo();

            ShowAccountInfo(GameManager.Instance.AccountInfo);

            if (NotifyHeaderManager.Instance)
            {
                NotifyHeaderManager.Instance.SetPosition(true);
            }
            if (BuyChipManager.Instance)
                BuyChipManager.Instance.Hide();

           

        }

        public void Hide()
        {
            transform.GetChild(0).gameObject.SetActive(false);
            GameManager.Instance.IsInLobby = false;
            if (NotifyHeaderManager.Instance)
            {
                NotifyHeaderManager.Instance.SetPosition(false);
            }
        }

        #endregion


        #region Event or callback
        void OnLoginSuccess()
        {
            // The Event button is shown only when the domain info carries a non-empty event URL.
            BtnEvent.gameObject.SetActive(!string.IsNullOrEmpty(GameManager.Instance.DomainInfo.EventURL));
            ShowVipHeader.LoadInfo();

            if (!GameManager.Instance.IsSatisfyCondition)
            {
                BtnKetNormelor.gameObject.SetActive(false);
                BtnDSDL.gameObject.SetActive(false);
            }
            else
            {
                BtnKetNormelor.gameObject.SetActive(true);
                BtnDSDL.gameObject.SetActive(true);
            }

            // Runs after the IsSatisfyCondition block, so EnableButton[11] has the final say on
            // BtnDSDL; only BtnKetNormelor keeps that condition's result.
            BtnGiftCode.gameObject.SetActive(GameManager.GameConfig.ButtonConfig.EnableButton[10]);
            BtnDSDL.gameObject.SetActive(GameManager.GameConfig.ButtonConfig.EnableButton[11]);
            // Follows the same EnableButton flag as the gift-code button, so those two are always
            // shown or hidden together.
            BtnVipVqmm.gameObject.SetActive(GameManager.GameConfig.ButtonConfig.EnableButton[10]);
        }



        private void OnGetAccountInfo()
        {
            ShowAccountInfo(GameManager.Instance.AccountInfo);
        }
        #endregion


        #region UI Callback

        public void ShowSetting()
        {
            PanelSetting.SetActive(true);
        }

       

        public void ChangeGraphic()
        {
            if (TgGraphic.isOn == false)
            {
                QualitySettings.vSyncCount = 0;
                Application.targetFrameRate = 15;
                PlayerPrefs.SetString("TgGraphic", "OFF");
            }
            else
            {
                PlayerPrefs.SetString("TgGraphic", "ON");
                QualitySettings.vSyncCount = 2;
                Application.targetFrameRate = -1;
            }
        }
        

        /// <summary>
        /// Hien thi thong tin tai khoan
        /// </summary>
        /// <param name="account"></param>
        public void ShowAccountInfo(AccountModel account)
        {
            // A null account leaves every label and the avatar untouched.
            if(account == null)
                return;

            // An empty nickname keeps whatever name is already displayed instead of blanking it.
            if (!string.IsNullOrEmpty(account.NickName))
            {
                TxtUserName.text = account.NickName;
            }

            TxtNumberSao.text = Utils.NumberGroup(account.NormelorBalance);
            TxtNumberXu.text = Utils.NumberGroup(account.CoinBalance);

            // Avatar IDs at or beyond the sprite count fall back to sprite 0; with 5 sprites,
            // AvatarID 4 picks sprite 4 but AvatarID 7 picks sprite 0.
            ImgUserAvatar.sprite = GameManager.Instance.AvatarSprites.Count <= account.AvatarID ? GameManager.Instance.AvatarSprites[0] : GameManager.Instance.AvatarSprites[account.AvatarID];
        }

        /// <summary>
        /// Reset trang thai ban dau
        /// </summary>
        public void Reset()
        {
            TxtUserName.text = "";
            TxtNumberSao.text = "0";
            TxtNumberXu.text = "0";
            // Assumes AvatarSprites has at least one sprite, as ShowAccountInfo's fallback also
            // does.
            ImgUserAvatar.sprite = GameManager.Instance.AvatarSprites[0];
        }

        public void CloseSetting()
        {
            PanelSetting.SetActive(false);
        }
        #endregion
    }

}
