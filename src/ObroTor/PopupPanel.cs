/*
 * Owns the popups and the shared mark image. Each popup is built from its prefab on the first read
 * of its property, so Show methods create a popup when needed, while Hide and check methods read
 * the backing fields and never create one. Each Hide method calls OnHide only when its popup
 * exists and is active, and returns whether it did. HideAllPopup and CheckShowPopup cover ten
 * popups and leave out the loading popup. BasePopup relies on CheckShowPopup to decide whether the
 * mark stays up and whether touch input is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace ObroTor
{
    public class PopupPanel : MonoBehaviour
    {
        #region Popup

        private Transform thisTransform;
        /// <summary>
        /// These fields are null until first built; Hide and check methods test the fields rather
        /// than the properties, so they never instantiate a popup.
        /// </summary>
        private LoadingPopup loadingPopup;
        private CommandPopup commandPopup;
        private ConfirmPopup confirPopup;
        private CountDownPopup countDownPopup;
        private ShopPopup shopPopup;
        private ProfilePopup profilePopup;
        private HistoryPopup historyPopup;
        private RankPopup rankPopup;
        private SettingPopup settingPopup;
        private HelpPopup helpPopup;
        private DoubleRewardPopup doubleRewardPopup;
        private Image imgMark;

        /// <summary>
        /// Hides the inherited transform with a cached reference stored on first read.
        /// </summary>
        public Transform transform
        {
            get
            {
                if (thisTransform == null)
                {
                    thisTransform = base.transform;
                }
                return thisTransform;
            }
        }

        /// <summary>
        /// ShowLoading, HideLoading and CommandPopup.Show all read this, so any of them can build
        /// the loading popup.
        /// </summary>
        public LoadingPopup LoadingPopup
        {
            get
            {
                // Unity's null check is also true for a destroyed object, so a destroyed popup is
                // rebuilt on the next read.
                if (loadingPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.LoadingPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    // If the prefab lacks this component, GetComponent gives null, the field stays
                    // null and the next read builds another object.
                    loadingPopup = temp.GetComponent<LoadingPopup>();
                }
                return loadingPopup;
            }
        }

        public CommandPopup CommandPopup
        {
            get
            {
                if (commandPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.CommandPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    commandPopup = temp.GetComponent<CommandPopup>();
                }
                return commandPopup;
            }
        }

        public ConfirmPopup ConfirmPopup
        {
            get
            {
                if (confirPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.ConfirmPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    confirPopup = temp.GetComponent<ConfirmPopup>();
                }
                return confirPopup;
            }
        }


        public CountDownPopup CountDownPopup
        {
            get
            {
                if (countDownPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.CountDownPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    countDownPopup = temp.GetComponent<CountDownPopup>();
                }
                return countDownPopup;
            }
        }

        /// <summary>
        /// CheckShopOpenViewer and HideShopPopup read this property only after testing the field,
        /// so only ShowShopPopup builds the shop.
        /// </summary>
        public ShopPopup ShopPopup
        {
            get
            {
                if (shopPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.ShopPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    shopPopup = temp.GetComponent<ShopPopup>();
                }
                return shopPopup;
            }
        }

        public ProfilePopup ProfilePopup
        {
            get
            {
                if (profilePopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.ProfilePopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    profilePopup = temp.GetComponent<ProfilePopup>();
                }
                return profilePopup;
            }
        }

        public HistoryPopup HistoryPopup
        {
            get
            {
                if (historyPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.HistoryPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    historyPopup = temp.GetComponent<HistoryPopup>();
                }
                return historyPopup;
            }
        }

        public RankPopup RankPopup
        {
            get
            {
                if (rankPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.RankPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    rankPopup = temp.GetComponent<RankPopup>();
                }
                return rankPopup;
            }
        }

        public SettingPopup SettingPopup
        {
            get
            {
                if (settingPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.SettingPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    settingPopup = temp.GetComponent<SettingPopup>();
                }
                return settingPopup;
            }
        }

        public HelpPopup HelpPopup
        {
            get
            {
                if (helpPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.HelpPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    helpPopup = temp.GetComponent<HelpPopup>();
                }
                return helpPopup;
            }
        }

        public DoubleRewardPopup DoubleRewardPopup
        {
            get
            {
                if (doubleRewardPopup == null)
                {
                    GameObject temp = MiniDragonUtils.createGO(PrefabManager.DoubleRewardPopupPrefab, this.gameObject, Vector3.zero, Vector3.zero);
                    doubleRewardPopup = temp.GetComponent<DoubleRewardPopup>();
                }
                return doubleRewardPopup;
            }
        }

        public Image ImgMark
        {
            get
            {
                if (imgMark == null)
                {
                    // Looked up by the child name "ImgMark" on first read and cached; the mark is
                    // found, not created.
                    imgMark = MiniDragonUtils.FindChildByName<Image>(this.gameObject, "ImgMark");
                }
                return imgMark;
            }
        }

        public void ShowLoading(Action callBack = null)
        {
            LoadingPopup.Show(callBack);
        }

        /// <summary>
        /// Reading LoadingPopup here builds the loading popup if it does not exist yet, so hiding
        /// can create it.
        /// </summary>
        public void HideLoading()
        {
            LoadingPopup.Hide();
        }

        /// <summary>
        /// Defaults to NONE priority; CommandPopup.Show decides whether the request replaces the
        /// current message.
        /// </summary>
        public void ShowCommandPopup(string contentStr, COMMAND_SERVER commandCode, POPUP_LEVEL_PRIORITY levelPriority = POPUP_LEVEL_PRIORITY.NONE)
        {
            CommandPopup.Show(contentStr, commandCode, levelPriority);
        }

        public bool HideCommandPopup()
        {
            // True only when the popup existed and was active, so OnHide ran. For example, if the
            // command popup was never shown, commandPopup is null and false is returned without
            // building it.
            bool isRealHide = false;
            if (commandPopup != null)
            {
                if (commandPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    // The property is read only after the field check, so no popup is built here.
                    CommandPopup.OnHide();
                }
            }
            return isRealHide;
        }

        /// <summary>
        /// Same test as HideCommandPopup but without hiding: true when the command popup exists and
        /// is active.
        /// </summary>
        public bool CheckStatusShowCommandPopup()
        {
            bool isRealHide = false;
            if (commandPopup != null)
            {
                if (commandPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                }
            }
            return isRealHide;
        }

        /// <summary>
        /// Arguments are reordered into ConfirmPopup.Show's order, with priority moved ahead of the
        /// delegates.
        /// </summary>
        public void ShowConfirmPopup(string textContents,UnityAction okDelegate,UnityAction cancelDelegate = null, POPUP_LEVEL_PRIORITY levelPriority = POPUP_LEVEL_PRIORITY.NONE,string textAccept = "BUTTON_ACCEPT")
        {
            ConfirmPopup.Show(textContents,levelPriority,okDelegate,cancelDelegate,textAccept);
        }

        /// <summary>
        /// Reached from both confirmation buttons after they clear their callbacks, and from
        /// HideAllPopup.
        /// </summary>
        public bool HideConfirmPopup()
        {
            bool isRealHide = false;
            if(confirPopup != null)
            {
                if(confirPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    ConfirmPopup.OnHide();
                }
            }
            return isRealHide;
        }

        /// <summary>
        /// Here cancel comes first and ok is optional; they are swapped into CountDownPopup.Show's
        /// ok-then-cancel order.
        /// </summary>
        public void ShowCountDownPopup(string textContents,int timeCountDown, UnityAction cancalDelegate, UnityAction okDelegate = null)
        {
            CountDownPopup.Show(textContents, timeCountDown, okDelegate,cancalDelegate);
        }


        /// <summary>
        /// Called by the countdown popup's button handlers and its timeout, and by HideAllPopup.
        /// </summary>
        public bool HideCountDownPopup()
        {
            bool isRealHide = false;
            if(countDownPopup != null)
            {
                if(countDownPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    CountDownPopup.OnHide();
                }
            }
            return isRealHide;
        }
        /// <summary>
        /// The shop opens only on the lobby and in-game screens, each gated by its own feature
        /// setting through AppUtils.CheckFunction; stateShow defaults to CHANGE_GEM and is passed
        /// on unchanged. On any other screen, or with the feature off, nothing happens.
        /// </summary>
        public void ShowShopPopup(SHOP_STATE stateShow = SHOP_STATE.CHANGE_GEM)
        {
            // Screen checks come before feature checks, so a screen's feature setting is read only
            // while on that screen.
            if(Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.LOBBY)
            {
                if(AppUtils.CheckFunction(Fishing2ApiConfig.Instance.gameData.GameFeature.LobbyShopStatus))
                {
                    ShopPopup.Show(stateShow);
                }
                
            }
            else if(Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                if(AppUtils.CheckFunction(Fishing2ApiConfig.Instance.gameData.GameFeature.InGameShopStatus))
                {
                    ShopPopup.Show(stateShow);
                }
            }
        }
        /// <summary>
        /// Returns false when the shop was never built, instead of building it just to read
        /// isViewer.
        /// </summary>
        public bool CheckShopOpenViewer()
        {
            if(shopPopup == null)
                return false;
            return ShopPopup.isViewer;
        }
        /// <summary>
        /// Same exists-and-active rule as the other Hide methods; ShopPopup.OnHide does the
        /// closing.
        /// </summary>
        public bool HideShopPopup()
        {
            bool isRealHide = false;
            if(shopPopup != null)
            {
                if(shopPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    ShopPopup.OnHide();
                }
            }
            return isRealHide;
        }

        /// <summary>
        /// True when the shop exists and is active; does not create it.
        /// </summary>
        public bool CheckStatusShowShop()
        {
            bool isRealHide = false;
            if (shopPopup != null)
            {
                if (shopPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                }
            }
            return isRealHide;
        }

        /// <summary>
        /// These Show methods read the property, so the first call builds the popup.
        /// </summary>
        public void ShowProfilePopup()
        {
            ProfilePopup.Show();
        }

        /// <summary>
        /// The profile, history, rank, setting, help and double-reward popups follow the same pair:
        /// Show builds on demand, and Hide acts only on an existing, active popup.
        /// </summary>
        public bool HideProfilePopup()
        {
            bool isRealHide = false;
            if (profilePopup != null)
            {
                if (profilePopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    ProfilePopup.OnHide();
                }
            }
            return isRealHide;
        }

        public void ShowHistoryPopup()
        {
            HistoryPopup.Show();
        }
        public bool HideHistoryPopup()
        {
            bool isRealHide = false;
            if (historyPopup != null)
            {
                if (historyPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    HistoryPopup.OnHide();
                }
            }
            return isRealHide;
        }

        public void ShowRankPopup()
        {
            RankPopup.Show();
        }
        public bool HideRankPopup()
        {
            bool isRealHide = false;
            if (rankPopup != null)
            {
                if (rankPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    RankPopup.OnHide();
                }
            }
            return isRealHide;
        }
        public void ShowSettingPopup()
        {
            SettingPopup.Show();
        }
        public bool HideSettingPopup()
        {
            bool isRealHide = false;
            if (settingPopup != null)
            {
                if (settingPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    SettingPopup.OnHide();
                }
            }
            return isRealHide;
        }

        public void ShowHelpPopup()
        {
            HelpPopup.Show();
        }
        public bool HideHelpPopup()
        {
            bool isRealHide = false;
            if (helpPopup != null)
            {
                if (helpPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    HelpPopup.OnHide();
                }
            }
            return isRealHide;
        }
        /// <summary>
        /// All arguments, including the optional countdown that defaults to 0, go straight to
        /// DoubleRewardPopup.Show.
        /// </summary>
        public void ShowDoubleRewardPopup(long[] rewardValues,bool[] checkValue, UnityAction<long> selectDelegate,int timeCountDown = 0)
        {
            DoubleRewardPopup.Show(rewardValues,checkValue,selectDelegate, timeCountDown);
        }

        public bool HideDoubleRewardPopup()
        {
            bool isRealHide = false;
            if (doubleRewardPopup != null)
            {
                if (doubleRewardPopup.gameObject.activeInHierarchy)
                {
                    isRealHide = true;
                    DoubleRewardPopup.OnHide();
                }
            }
            return isRealHide;
        }

        /// <summary>
        /// Puts the panel after its siblings and the mark first among its own siblings; since Unity
        /// UI draws later siblings on top, the mark ends up under anything sharing its parent.
        /// </summary>
        public void ShowMark()
        {
            this.transform.SetAsLastSibling();
            ImgMark.transform.SetAsFirstSibling();
            ImgMark.gameObject.SetActive(true);
        }

        /// <summary>
        /// Called from BasePopup.OnHideComplete after the popup has been deactivated, so that popup
        /// no longer counts as shown.
        /// </summary>
        public void HideMark()
        {
            // The mark stays up while any of the ten tracked popups is still active.
            if (!CheckShowPopup())
            {
                ImgMark.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Every Hide call runs, since none of the checks short-circuit the rest. For example, with
        /// only the shop and confirm popups open, it closes both and returns true; with none open,
        /// it returns false.
        /// </summary>
        public bool HideAllPopup()
        {
            bool isCloseAnyPopup = false;
            // The command popup goes first, so its stored action runs from its OnHide before the
            // remaining popups are hidden.
            if (HideCommandPopup())
            {
                isCloseAnyPopup = true;
            }

            if (HideConfirmPopup())
            {
                isCloseAnyPopup = true;
            }
            if (HideCountDownPopup())
            {
                isCloseAnyPopup = true;
            }

            if (HideHelpPopup())
            {
                isCloseAnyPopup = true;
            }
            if (HideHistoryPopup())
            {
                isCloseAnyPopup = true;
            }

            if (HideRankPopup())
            {
                isCloseAnyPopup = true;
            }

            if (HideSettingPopup())
            {
                isCloseAnyPopup = true;
            }

            if (HideShopPopup())
            {
                isCloseAnyPopup = true;
            }

            if (HideDoubleRewardPopup())
            {
                isCloseAnyPopup = true;
            }

            if (HideProfilePopup())
            {
                isCloseAnyPopup = true;
            }
            return isCloseAnyPopup;
        }

        /// <summary>
        /// Returns on the first active popup found. The loading popup is not checked, so on its own
        /// it never keeps the mark up or touch input disabled.
        /// </summary>
        public bool CheckShowPopup()
        {
            if (commandPopup != null)
            {
                if (commandPopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            if (confirPopup != null)
            {
                if (confirPopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            if (countDownPopup != null)
            {
                if (countDownPopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            if (helpPopup != null)
            {
                if (helpPopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            if (historyPopup != null)
            {
                if (historyPopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            if (rankPopup != null)
            {
                if (rankPopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            if (settingPopup != null)
            {
                if (settingPopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            if (shopPopup != null)
            {
                if (shopPopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            // The double-reward and profile popups are checked last; the order only affects which
            // active popup ends the scan first.
            if (doubleRewardPopup != null)
            {
                if (doubleRewardPopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            if (profilePopup != null)
            {
                if (profilePopup.gameObject.activeInHierarchy)
                {
                    return true;
                }
            }

            // False when every tracked popup is unbuilt or inactive.
            return false;
        }

        #endregion
    }
}
