/*
 * Switches the scene's main panels and opens and closes its popups, reached through getInst once
 * Awake registers the first instance. ShowScreen hides every main panel, then shows one and picks
 * its audio. In bundle builds each popup Show method first starts an async load of its prefab by a
 * fixed slot index and calls itself again from the load callback. Later calls find the popup as a
 * named child of abovePopup or belowPopup, cache its component, scale it and show it. Hide methods
 * close a popup, then SetStateHidePopup recomputes isShowPopup and the mark overlay from all popup
 * children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class ScreenManager : MonoBehaviour
    {
        /// <summary>
        /// Set only in Awake and only by the first instance to wake; getInst returns null before
        /// that, and later instances never replace it.
        /// </summary>
        private static ScreenManager _instance;
        public MenuPanel menuPanel;
        public InGameUI inGamePanel;
        public WaitingPanel waitingPanel;
        public ConfirmPopup confirmPopup;
        public CommandPopup commandPopup;
        public EndGamePopup endGamePopup;
        public RankPopup rankPopup;
        public HistoryPopup historyPopup;
        public LoadingPanel loadingPanel;
        public ShopPopup shopPopup;
        /// <summary>
        /// Preset to menuPanel in Awake and changed only in ShowScreen, so GetCurrentScreen and
        /// GetCurrentScreenCode report the last panel chosen there.
        /// </summary>
        private BaseScreen currentScreen;
        public ProfilePopup profilePopup;
        public GetGameData getGameData;
        public HelpPopup helpPopup;
        public ToastPopup toastPopup;
        public OnlinePopup onlinePopup;
        public OfflineControlUI offGamePanel;
        public SettingSoundPopup settingSoundPopup;
        public InvitePopup invitePopup;

        public SyncTimeControl syncTime;

        public GameObject mark;

        public GameObject abovePopup;
        public GameObject belowPopup;

        public LoadMultiAssest loadAsset;

        public EffectTreasure effectTreasure;

        public UnityEngine.Events.UnityAction commandLoadSuccess;
        /// <summary>
        /// One flag per bundle asset, indexed 0 to 11 by the Show methods. A flag turns true when a
        /// load starts, not when it ends. It is allocated only in Start, with the length of
        /// loadAsset.assetNameArray. Bundle builds therefore need loadAsset assigned and at least
        /// 12 asset names, or a Show call hits a null array or an index out of range.
        /// </summary>
        private bool[] isLoadSuccess;
        /// <summary>
        /// Applied once to each popup the first time it is found; it stays the zero vector until
        /// Start sets it.
        /// </summary>
        private Vector3 scale;

        /// <summary>
        /// True while the manager believes a popup is open: most Show methods set it,
        /// SetStateHidePopup recomputes it, and HideAllPopup forces it false.
        /// </summary>
        public bool isShowPopup = false;
        private UnityEngine.Events.UnityAction loadSuccessDelegate;

        public static ScreenManager getInst()
        {
            return _instance;
        }
        void Start()
        {
            // Constant.instance is initialised, when present, before Constant.scaleX is read for
            // the popup scale.
            if (Constant.instance != null)
            {
                Constant.instance.Init();
            }
            scale = Vector3.one * Constant.scaleX;
            if (Config.isBuildBundle && loadAsset != null)
            {
                isLoadSuccess = new bool[loadAsset.assetNameArray.Length];
            }
        }

        /// <summary>
        /// Hides the menu, in-game, waiting and offline panels and any invite popup, then shows
        /// only the requested one. A code with no case leaves every panel hidden and currentScreen
        /// unchanged.
        /// </summary>
        public void ShowScreen(SCREEN_CODE screen, LOBBY_TYPE lobbyType = LOBBY_TYPE.NONE)
        {
            menuPanel.Hide();
            inGamePanel.gameObject.SetActive(false);
            waitingPanel.gameObject.SetActive(false);
            offGamePanel.gameObject.SetActive(false);
            HideInvitePopup();

            switch (screen)
            {
                // Leaves the current room through DetectorControler before showing the menu. The
                // lobby type picks the track: BATTLE plays the battle room list audio, NORMAL the
                // normal list audio, and anything else the menu audio.
                case SCREEN_CODE.MENU_SCREEN:
                    HideAllPopup();
                    DetectorControler._instance.LeaveRoom();
                    menuPanel.Show(lobbyType);
                    currentScreen = menuPanel;
                    if (lobbyType == LOBBY_TYPE.BATTLE)
                    {
                        AudioManager.getInst().PlayChooseListRoomBattle();
                    }
                    else if (lobbyType == LOBBY_TYPE.NORMAL)
                    {
                        AudioManager.getInst().PlayChooseListRoomNomalGame();
                    }
                    else
                    {
                        AudioManager.getInst().PlayMenuGameAudio();
                    }
                    break;
                case SCREEN_CODE.IN_GAME_SCREEN:
                    HideAllPopup();
                    inGamePanel.ShowInGameScreen();
                    currentScreen = inGamePanel;
                    AudioManager.getInst().PlayNomalGameAudio();
                    break;
                case SCREEN_CODE.WAITING_ROOM_SCREEN:
                    HideAllPopup();
                    AudioManager.getInst().PlayWaittingAudio();
                    waitingPanel.ShowWaitingPanel();
                    currentScreen = waitingPanel;
                    break;
                // Unlike the other cases this one does not call HideAllPopup, so popups open
                // before the switch stay open.
                case SCREEN_CODE.OFFLINE:
                    currentScreen = offGamePanel;
                    offGamePanel.ShowInGameScreen();
                    AudioManager.getInst().PlayNomalGameAudio();
                    break;
            }
        }

        public void HiddenLoadingScreen()
        {
            loadingPanel.HideLoading();
        }
        /// <summary>
        /// Passes the text and the optional timeout callback on to the loading panel, data first,
        /// in the order ShowLoading takes them.
        /// </summary>
        public void ShowLoadingScreen(Action callBackTimeOut = null, string data = "")
        {
            loadingPanel.ShowLoading(data, callBackTimeOut);
        }
        void Awake()
        {
            // Only the first ScreenManager to wake registers. currentScreen is preset to menuPanel
            // so the current-screen getters have a value before the first ShowScreen.
            if (_instance == null)
            {
                _instance = this;
                currentScreen = menuPanel;
            }
        }

        public BaseScreen GetCurrentScreen()
        {
            return currentScreen;
        }

        public SCREEN_CODE GetCurrentScreenCode()
        {
            return currentScreen.screenCode;
        }

        /// <summary>
        /// Each popup Hide method may run SetStateHidePopup along the way, but the last two lines
        /// then force isShowPopup false and hide the mark whatever those scans found. The loading
        /// screen and the treasure effect are closed too, though neither touches isShowPopup.
        /// </summary>
        public void HideAllPopup()
        {
            HideConfirmPopup();
            HideCommandePopup();
            HideEndGamePopup();
            HideOnlinePopup();
            HiddenLoadingScreen();
            HideShopPopup();
            HideHistoryPopup();
            HideProfilePopup();
            HideRankPopup();
            HideHelpPopup();
            HideSoundPopup();
            HideInvitePopup();
            HideEffectTreasure();
            isShowPopup = false;
            HideMark();
        }
        #region Endgame

        /// <summary>
        /// Slot 0. Unlike the other popups it checks that the child exists and returns quietly if
        /// not. It clears the previous top-player info before filling in new results, and isEqual
        /// selects ShowEndGameEqual instead of ShowEndGame.
        /// </summary>
        public void ShowEndGamePopup(List<string> name, List<long> point, List<long> money, List<int> playerId, bool isEqual = false)
        {
            int index = 0;
            // The flag is set before the async load starts, so a second call during loading skips
            // straight to the lookup below. If the child is not there yet, that call returns.
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                // When the bundle has finished loading, this method runs again with the same
                // arguments. The flag is already set, so the second pass goes on to find and show
                // the popup. A load that brings no popup clears the flag so a later call loads
                // again.
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                 {
                     if (abovePopup.transform.Find("EndGamePopup") == null)
                     {
                         isLoadSuccess[index] = false;
                         return;
                     }
                     ShowEndGamePopup(name, point, money, playerId, isEqual);
                 }));
                return;
            }
            if (endGamePopup == null)
            {
                Transform popupTransform = abovePopup.transform.Find("EndGamePopup");
                if (popupTransform == null)
                {
                    return;
                }
                endGamePopup = popupTransform.GetComponent<EndGamePopup>();
                // The scale is applied only on this first lookup; later calls reuse the cached
                // component.
                endGamePopup.GetComponent<RectTransform>().localScale = scale;
            }
            endGamePopup.ClearTopEndGameInfo();
            if (!isEqual)
            {
                endGamePopup.ShowEndGame(money, playerId);
            }
            else
            {
                endGamePopup.ShowEndGameEqual(money, playerId);
            }
        }

        /// <summary>
        /// Does nothing until the popup has been found once. It calls Hide without
        /// SetStateHidePopup, so the mark and isShowPopup are left to the caller, as HideAllPopup
        /// does.
        /// </summary>
        public void HideEndGamePopup()
        {
            if (endGamePopup == null)
            {
                return;
            }
            endGamePopup.Hide();
        }

        #endregion

        #region Profile
        /// <summary>
        /// Slot 1. The AppUtils.CheckFunction gate runs first, so a disabled profile feature
        /// neither loads its bundle nor shows. After a load the callback repeats the whole call,
        /// gate included. The PlayerProfile child is expected under abovePopup by then, because the
        /// lookup result is used directly.
        /// </summary>
        public void ShowProfilePopup()
        {
            if (!AppUtils.CheckFunction(FUNCTION_NAME.PROFILE))
            {
                return;
            }
            int index = 1;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowProfilePopup();
                }));
                return;
            }
            if (profilePopup == null)
            {
                profilePopup = abovePopup.transform.Find("PlayerProfile").GetComponent<ProfilePopup>();
                profilePopup.GetComponent<RectTransform>().localScale = scale;
            }
            profilePopup.OnShow();
            isShowPopup = true;
        }

        /// <summary>
        /// Both guards return before any state changes when the popup was never found or is already
        /// inactive, so SetStateHidePopup runs only after a real close. An open command popup is
        /// closed first by calling its OnHide directly.
        /// </summary>
        public void HideProfilePopup()
        {
            if (profilePopup == null)
            {
                return;
            }
            if (!profilePopup.gameObject.activeInHierarchy)
            {
                return;
            }
            if (commandPopup != null && commandPopup.gameObject.activeInHierarchy)
            {
                commandPopup.OnHide();
            }
            profilePopup.isShowPopup = false;
            profilePopup.OnHide();
            SetStateHidePopup();
        }
        #endregion

        #region Help
        /// <summary>
        /// Slot 2; the same load-then-retry flow as the profile popup, but with no CheckFunction
        /// gate.
        /// </summary>
        public void ShowHelpPopup()
        {
            int index = 2;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowHelpPopup();
                }));
                return;
            }
            if (helpPopup == null)
            {
                helpPopup = abovePopup.transform.Find("HelpPopup").GetComponent<HelpPopup>();
                helpPopup.GetComponent<RectTransform>().localScale = scale;
            }
            helpPopup.OnShow();
            isShowPopup = true;
        }
        public void HideHelpPopup()
        {
            if (helpPopup == null)
            {
                return;
            }
            if (!helpPopup.gameObject.activeInHierarchy)
            {
                return;
            }
            helpPopup.isShowPopup = false;
            helpPopup.OnHide();
            SetStateHidePopup();
        }
        #endregion

        #region History
        /// <summary>
        /// Slot 3, gated by FUNCTION_NAME.HISTORY before any load starts.
        /// </summary>
        public void ShowHistoryPopup()
        {
            if (!AppUtils.CheckFunction(FUNCTION_NAME.HISTORY))
            {
                return;
            }
            int index = 3;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowHistoryPopup();
                }));
                return;
            }
            if (historyPopup == null)
            {
                historyPopup = abovePopup.transform.Find("HistoryPopup").GetComponent<HistoryPopup>();
                historyPopup.GetComponent<RectTransform>().localScale = scale;
            }
            historyPopup.OnShow();
            isShowPopup = true;
        }

        public void HideHistoryPopup()
        {
            if (historyPopup == null)
            {
                return;
            }
            if (!historyPopup.gameObject.activeInHierarchy)
            {
                return;
            }
            historyPopup.isShowPopup = false;
            historyPopup.OnHide();
            SetStateHidePopup();
        }

        #endregion

        #region Rank

        /// <summary>
        /// Slot 4, gated by FUNCTION_NAME.RANK before any load starts.
        /// </summary>
        public void ShowRankPopup()
        {
            if (!AppUtils.CheckFunction(FUNCTION_NAME.RANK))
            {
                return;
            }
            int index = 4;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowRankPopup();
                }));
                return;
            }
            if (rankPopup == null)
            {
                rankPopup = abovePopup.transform.Find("RankPopup").GetComponent<RankPopup>();
                rankPopup.GetComponent<RectTransform>().localScale = scale;
            }
            rankPopup.OnShow();
            isShowPopup = true;
        }
        public void HideRankPopup()
        {
            if (rankPopup == null)
            {
                return;
            }
            if (!rankPopup.gameObject.activeInHierarchy)
            {
                return;
            }
            rankPopup.isShowPopup = false;
            rankPopup.OnHide();
            SetStateHidePopup();
        }

        #endregion

        #region Shop
        /// <summary>
        /// Slot 5, gated by FUNCTION_NAME.SHOP. The state is carried into the retry call. After
        /// OnShow it picks LockNormelor for LOCK and UnLockNormelor for anything else, so the
        /// default UNLOCK unlocks.
        /// </summary>
        public void ShowShopPopup(STATE_SHOP state = STATE_SHOP.UNLOCK)
        {
            if (!AppUtils.CheckFunction(FUNCTION_NAME.SHOP))
            {
                return;
            }
            int index = 5;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowShopPopup(state);
                }));
                return;
            }
            if (shopPopup == null)
            {
                shopPopup = abovePopup.transform.Find("ShopPopup").GetComponent<ShopPopup>();
                shopPopup.GetComponent<RectTransform>().localScale = scale;
            }

            shopPopup.OnShow();
            if (state == STATE_SHOP.LOCK)
            {
                shopPopup.LockNormelor();
            }
            else
            {
                shopPopup.UnLockNormelor();
            }
            isShowPopup = true;
        }

        /// <summary>
        /// Like HideProfilePopup, this also closes an open command popup through its OnHide before
        /// the shop hides.
        /// </summary>
        public void HideShopPopup()
        {
            if (shopPopup == null)
            {
                return;
            }
            if (!shopPopup.gameObject.activeInHierarchy)
            {
                return;
            }
            if (commandPopup != null && commandPopup.gameObject.activeInHierarchy)
            {
                commandPopup.OnHide();
            }
            shopPopup.isShowPopup = false;
            shopPopup.OnHide();
            SetStateHidePopup();
        }

        #endregion
        #region Sound
        /// <summary>
        /// Slot 6, with no feature gate.
        /// </summary>
        public void ShowSoundPopup()
        {
            int index = 6;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowSoundPopup();
                }));
                return;
            }
            if (settingSoundPopup == null)
            {
                settingSoundPopup = abovePopup.transform.Find("SoundPopup").GetComponent<SettingSoundPopup>();
                settingSoundPopup.GetComponent<RectTransform>().localScale = scale;
            }
            settingSoundPopup.OnShow();
            isShowPopup = true;
        }

        public void HideSoundPopup()
        {
            if (settingSoundPopup == null)
            {
                return;
            }
            if (!settingSoundPopup.gameObject.activeInHierarchy)
            {
                return;
            }
            settingSoundPopup.isShowPopup = false;
            settingSoundPopup.OnHide();
            SetStateHidePopup();
        }

        #endregion

        #region Confirm Popup

        /// <summary>
        /// Slot 7, found under belowPopup rather than abovePopup. The text, both callbacks and the
        /// accept-button key are forwarded unchanged, so the retry after a load shows the same
        /// dialog.
        /// </summary>
        public void ShowConfirmPopup(string textContent, UnityEngine.Events.UnityAction okDelegate, UnityEngine.Events.UnityAction cancelDeleagte = null, string textAccept = "BUTTON_ACCEPT")
        {
            int index = 7;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowConfirmPopup(textContent, okDelegate, cancelDeleagte, textAccept);
                }));
                return;
            }
            if (confirmPopup == null)
            {
                confirmPopup = belowPopup.transform.Find("ConfirmPopup").GetComponent<ConfirmPopup>();
                confirmPopup.GetComponent<RectTransform>().localScale = scale;
            }
            confirmPopup.Show(textContent, okDelegate, cancelDeleagte, textAccept);
            isShowPopup = true;
        }

        public void HideConfirmPopup()
        {
            if (confirmPopup == null)
            {
                return;
            }
            if (!confirmPopup.gameObject.activeInHierarchy)
            {
                return;
            }
            confirmPopup.isShowPopup = false;
            confirmPopup.OnHide();
            SetStateHidePopup();
        }
        #endregion

        #region Command Popup

        /// <summary>
        /// Slot 8, found under belowPopup. The loading screen is hidden after the content is shown,
        /// so a command message also takes down any loading indicator that was up.
        /// </summary>
        public void ShowCommandPopup(string content, COMMAND_SERVER commandServer = COMMAND_SERVER.NONE)
        {
            int index = 8;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowCommandPopup(content, commandServer);
                }));
                return;
            }
            if (commandPopup == null)
            {
                commandPopup = belowPopup.transform.Find("CommandPopup").GetComponent<CommandPopup>();
                commandPopup.GetComponent<RectTransform>().localScale = scale;
            }
            commandPopup.ShowContent(content, commandServer);
            HiddenLoadingScreen();
            isShowPopup = true;
        }

        public void HideCommandePopup()
        {
            if (commandPopup == null)
            {
                return;
            }
            if (!commandPopup.gameObject.activeInHierarchy)
            {
                return;
            }
            commandPopup.isShowPopup = false;
            commandPopup.OnHide();
            SetStateHidePopup();
        }
        #endregion

        #region Effect Treasure
        /// <summary>
        /// Resets the effect only when it is assigned and active, and leaves isShowPopup and the
        /// mark as they are.
        /// </summary>
        public void HideEffectTreasure()
        {
            if (effectTreasure == null || !effectTreasure.gameObject.activeInHierarchy)
            {
                return;
            }
            effectTreasure.Reset();
        }

        /// <summary>
        /// Has no bundle loading or null check, so effectTreasure must be assigned in the scene
        /// before this is called.
        /// </summary>
        public void ShowEffectTreasure(int prizeId, long prizeValue, long balance)
        {
            effectTreasure.Show(prizeId, prizeValue, balance);
        }
        #endregion

        #region Toast Popup
        /// <summary>
        /// Slot 9. Unlike most popups a toast leaves isShowPopup as it is, and HideAllPopup does
        /// not close it.
        /// </summary>
        public void ShowToastPopup(string content)
        {
            int index = 9;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowToastPopup(content);
                }));
                return;
            }
            if (toastPopup == null)
            {
                toastPopup = abovePopup.transform.Find("ToastPopup").GetComponent<ToastPopup>();
                toastPopup.GetComponent<RectTransform>().localScale = scale;
            }
            toastPopup.ShowContent(content);
        }

        #endregion

        #region Online Popup

        /// <summary>
        /// Slot 10, found under belowPopup. Every argument, defaults included, is passed to the
        /// retry call and on to OnlinePopup.Show.
        /// </summary>
        public void ShowOnlinePopup(float time, string info, string acceptText, ONLINE_POPUP_STATE state = ONLINE_POPUP_STATE.HAVE_CHOOSE, UnityEngine.Events.UnityAction okDelegate = null, UnityEngine.Events.UnityAction cancelDeleagte = null, COMMAND_SERVER status = COMMAND_SERVER.NONE)
        {
            int index = 10;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowOnlinePopup(time, info, acceptText, state, okDelegate, cancelDeleagte, status);
                }));
                return;
            }
            if (onlinePopup == null)
            {
                onlinePopup = belowPopup.transform.Find("OnlinePopup").GetComponent<OnlinePopup>();
                onlinePopup.GetComponent<RectTransform>().localScale = scale;
            }
            // Resets the scale to one on every show. This overrides the scale set when the popup
            // was first found, because the RectTransform and the transform are the same component.
            onlinePopup.transform.localScale = Vector3.one;
            onlinePopup.Show(time, info, acceptText, state, okDelegate, cancelDeleagte, status);
            isShowPopup = true;
        }

        /// <summary>
        /// Closes through Hide rather than OnHide, after clearing the popup's own flag.
        /// </summary>
        public void HideOnlinePopup()
        {
            if (onlinePopup == null)
            {
                return;
            }
            if (!onlinePopup.gameObject.activeInHierarchy)
            {
                return;
            }
            onlinePopup.isShowPopup = false;
            onlinePopup.Hide();
            SetStateHidePopup();
        }
        #endregion


        #region Invite Popup
        /// <summary>
        /// Slot 11. It does not set isShowPopup, and SetStateHidePopup skips invite popups under
        /// abovePopup, so an open invite never turns the mark on. ShowScreen closes it on every
        /// screen change.
        /// </summary>
        public void ShowInvitePopup(string info, UnityEngine.Events.UnityAction okDelegate = null, UnityEngine.Events.UnityAction cancelDeleagte = null)
        {
            int index = 11;
            if (Config.isBuildBundle && !isLoadSuccess[index])
            {
                isLoadSuccess[index] = true;
                StartCoroutine(loadAsset.InstantiateGameObjectAsync(loadAsset.assetBundleNameArray[index], loadAsset.assetNameArray[index], true, () =>
                {
                    ShowInvitePopup(info, okDelegate, cancelDeleagte);
                }));
                return;
            }
            if (invitePopup == null)
            {
                invitePopup = abovePopup.transform.Find("InvitePopup").GetComponent<InvitePopup>();
                invitePopup.GetComponent<RectTransform>().localScale = scale;
            }
            invitePopup.Show(info, okDelegate, cancelDeleagte);
        }

        /// <summary>
        /// There is no isShowPopup flag to clear here; after Hide the mark state is recomputed.
        /// </summary>
        public void HideInvitePopup()
        {
            if (invitePopup == null)
            {
                return;
            }

            if (!invitePopup.gameObject.activeInHierarchy)
            {
                return;
            }
            invitePopup.Hide();
            SetStateHidePopup();
        }
        #endregion

        #region Mark
        /// <summary>
        /// mark must be assigned; both methods only toggle its active state.
        /// </summary>
        public void ShowMark()
        {
            mark.SetActive(true);
        }

        public void HideMark()
        {
            mark.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Scans the direct children of abovePopup and belowPopup. A child counts as open when it
        /// has a BasePopup whose isShowPopup flag is set or whose GameObject is active in the
        /// hierarchy; children without BasePopup are ignored, and an InvitePopup counts only under
        /// belowPopup. For example, with every abovePopup child inactive and unflagged but
        /// ConfirmPopup still active under belowPopup, isShow ends true and the mark stays on.
        /// </summary>
        public void SetStateHidePopup()
        {
            bool isShow = false;
            for (int i = 0; i < abovePopup.transform.childCount; i++)
            {
                BasePopup basePopup = abovePopup.transform.GetChild(i).GetComponent<BasePopup>();
                if (basePopup != null)
                {
                    // A popup whose flag was cleared but whose GameObject is still active at scan
                    // time still counts as open.
                    if (basePopup.isShowPopup || basePopup.transform.gameObject.activeInHierarchy)
                    {
                        if (basePopup.transform.GetComponent<InvitePopup>() == null)
                        {
                            isShow = true;
                            break;
                        }
                    }
                }
            }
            for (int i = 0; i < belowPopup.transform.childCount; i++)
            {
                BasePopup basePopup = belowPopup.transform.GetChild(i).GetComponent<BasePopup>();
                if (basePopup != null)
                {
                    if (basePopup.isShowPopup || basePopup.transform.gameObject.activeInHierarchy)
                    {
                        isShow = true;
                        break;
                    }
                }
            }
            // The result replaces isShowPopup outright, so it can also turn true here when an open
            // popup never set it.
            isShowPopup = isShow;
            if (isShow)
            {
                ShowMark();
            }
            else
            {
                HideMark();
            }
        }
    }
}
