/*
 * Drives the in-room HUD. Awake looks up the child widgets by path once and wires their click
 * handlers. Public methods then show jackpot values, the room id, item counts, chat, notifications
 * and the double-reward box; most of them forward straight to a child component. Several methods
 * branch on the current ScreenManager screen, so the same panel serves the online room (INGAME)
 * and the offline mode (OFFLINE), where chat and shop are hidden and buttons move. Jackpot updates
 * are buffered in fields and applied to the number helpers from Update, with at most one animation
 * start per frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class InGamePanel : MonoBehaviour
    {
        private Button backBtn;
        private Text roomIdText;
        private ObroTorTextNumberUpHelper valueJackpotText;
        private ObroTorTextNumberUpHelper totalJackpotText;
        private Text ratiusValueJackpot;
        private Image listBtnInGame;
        private Button btnShowList;
        private Image imgIconShowList;
        /// <summary>
        /// True while the button list is slid out. ClickBtnShowList flips it, and ShowListBtnImg
        /// reads it to pick the list position and the icon direction.
        /// </summary>
        private bool isShowListBtn;
        private Toggle toggleAuto;
        private Button btnSetting;
        private Button btnShop;
        private Button btnHelp;
        private ChatUI chatUI;
        private NotifyController notifyControler;
        private RoomNotify roomNotify;
        private Button btnX2;
        private DoubleRewardUI doubleRewardUI;
        private ItemUI itemUI;
        private Image itemTargetImg;
        private Image imgIconViewer;
        private Image imgIconViewerBuy;
        private Image imgNotificationOffline;

        void Awake()
        {
            // CreateReference must run first, because SetupUI uses chatUI, listBtnInGame and
            // imgIconShowList, and only CreateReference assigns them.
            CreateReference();
            SetupUI();
        }

        void Start()
        {
            // The offline icon is set from whichever screen is active when Start runs.
            // textTestData is not looked up by path, so it has to be assigned on the component.
            NotificationGameOffline();
            if (BDontDestroySingleton<GameManager>.Instance.IsUseAlphaConfig)
            {
                textTestData.gameObject.SetActive(true);
            }
            else
            {
                textTestData.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Jackpot take rate for the current gun, in percent, so 0.5 means half of one percent. It
        /// stays 0 until UpdateRatiusJackpot runs, so any player share computed before then is 0.
        /// </summary>
        float ratius = 0;
        long currentJackpotMainPlayerNew = 0;
        long currentJackpotMainPlayerOld = 0;
        long totalJackporValueNew = 0;
        long totalJackporValueOld = 0;
        /// <summary>
        /// UpdateValueJackpot sets this flag and Update clears it. The four long fields hold the
        /// pending targets and the values they replaced, for the player's share and for the total.
        /// </summary>
        bool cacheValue = false;
        void Update()
        {
            // Every 90th frame this forces a full managed garbage collection, on top of any
            // collection the runtime does by itself.
            if (Time.frameCount % 90 == 0)
            {
                System.GC.Collect();
            }

            // frameCount % 1 is 0 for every integer, so this block runs every frame.
            if (Time.frameCount % 1 == 0)
            {
                // Several UpdateValueJackpot calls in one frame collapse into one animation start.
                // After updates to A, B and C in the same frame, each helper gets C as its target
                // and B as the value it replaced; A is never shown.
                if (cacheValue)
                {
                    valueJackpotText.StartIncreaseTo(currentJackpotMainPlayerNew, 1f, currentJackpotMainPlayerOld);
                    totalJackpotText.StartIncreaseTo(totalJackporValueNew, 1f, totalJackporValueOld);
                    cacheValue = false;
                }
            }
        }

        /// <summary>
        /// Each widget is found by a slash-separated child path under this GameObject, so the
        /// prefab hierarchy has to keep these names. Listeners are added here, and Awake calls this
        /// once.
        /// </summary>
        private void CreateReference()
        {
            backBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "ListButtonInGame/ImgBox/BtnBack");
            backBtn.onClick.AddListener(ClickBackBtnHandle);

            roomIdText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TitleInGame/ImgRoomIdBox/TextRoomId");
            valueJackpotText = MiniDragonUtils.FindChildByName<ObroTorTextNumberUpHelper>(gameObject, "TitleInGame/ImgJackpotBox/ImgBoxJackpot1/TextValueJackpot");
            totalJackpotText = MiniDragonUtils.FindChildByName<ObroTorTextNumberUpHelper>(gameObject, "TitleInGame/ImgJackpotBox/TextTotalValueJackpot");
            ratiusValueJackpot = MiniDragonUtils.FindChildByName<Text>(gameObject, "TitleInGame/ImgJackpotBox/ImgBoxPercent/Text");

            listBtnInGame = MiniDragonUtils.FindChildByName<Image>(gameObject, "ListButtonInGame/ImgBox");
            imgIconViewer = MiniDragonUtils.FindChildByName<Image>(gameObject, "IconViewer");
            imgIconViewerBuy = MiniDragonUtils.FindChildByName<Image>(gameObject, "IconViewerBuy");
            imgNotificationOffline = MiniDragonUtils.FindChildByName<Image>(gameObject, "IconOffline");

            toggleAuto = MiniDragonUtils.FindChildByName<Toggle>(gameObject, "ListButtonInGame/ImgBox/ToggleAuto");
            // The lambda drops the toggle's new value. ClickAuto reads toggleAuto.isOn instead,
            // which already holds that value when the event fires.
            toggleAuto.onValueChanged.AddListener(value => ClickAuto());
            btnShowList = MiniDragonUtils.FindChildByName<Button>(gameObject, "ListButtonInGame/ImgBox/BtnList");
            btnShowList.onClick.AddListener(ClickBtnShowList);
            imgIconShowList = MiniDragonUtils.FindChildByName<Image>(gameObject, "ListButtonInGame/ImgBox/BtnList/ImgIcon");
            btnSetting = MiniDragonUtils.FindChildByName<Button>(gameObject, "ListButtonInGame/ImgBox/BtnSetting");
            btnSetting.onClick.AddListener(ClickBtnSetting);
            btnShop = MiniDragonUtils.FindChildByName<Button>(gameObject, "ListButtonInGame/ImgBox/BtnShop");
            btnShop.onClick.AddListener(ClickBtnShop);
            btnHelp = MiniDragonUtils.FindChildByName<Button>(gameObject, "ListButtonInGame/ImgBox/BtnHelp");
            btnHelp.onClick.AddListener(ClickBtnHelp);

            chatUI = MiniDragonUtils.FindChildByName<ChatUI>(gameObject, "ChatBox");

            doubleRewardUI = MiniDragonUtils.FindChildByName<DoubleRewardUI>(gameObject, "MiniGameX2");

            itemTargetImg = MiniDragonUtils.FindChildByName<Image>(gameObject, "ItemTarget");
            itemUI = MiniDragonUtils.FindChildByName<ItemUI>(gameObject, "TitleInGame/ImgRoomIdBox/BtnTarget");

            notifyControler = MiniDragonUtils.FindChildByName<NotifyController>(gameObject, "GlobalNotify");
            roomNotify = MiniDragonUtils.FindChildByName<RoomNotify>(gameObject, "RoomNotify");
            btnX2 = MiniDragonUtils.FindChildByName<Button>(gameObject, "MiniGameX2/BtnX2");
            btnX2.onClick.AddListener(ClickShowListX2);
        }

        private void SetupUI()
        {
            // The list starts collapsed: with isShowListBtn false it sits at x 10 and the icon is
            // mirrored.
            isShowListBtn = false;
            ShowListBtnImg();
            chatUI.SetupChat();
        }

        public void SetupButtonInGame()
        {
            // Offline hides chat and shop and pulls the auto toggle and help button closer
            // together; in-game shows them again and restores the spacing. On any other screen the
            // layout is left unchanged.
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                chatUI.gameObject.SetActive(false);
                btnShop.gameObject.SetActive(false);
                toggleAuto.transform.localPosition = new Vector3(25f, 38f, 0);
                btnHelp.transform.localPosition = new Vector3(25f, -40f, 0);
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                chatUI.gameObject.SetActive(true);
                btnShop.gameObject.SetActive(true);
                toggleAuto.transform.localPosition = new Vector3(25f, -2f, 0);
                btnHelp.transform.localPosition = new Vector3(25f, -65f, 0);
            }
        }

        public void SetupUIViewer(bool isViewer)
        {
            // Viewer layout is skipped in offline mode. Online, a viewer loses the auto toggle and
            // the item button, chat is switched through SetChatUIViewer, and shop and help move up
            // into the freed space.
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                return;
            }
            imgIconViewer.gameObject.SetActive(isViewer);
            toggleAuto.gameObject.SetActive(!isViewer);
            itemUI.gameObject.SetActive(!isViewer);
            chatUI.SetChatUIViewer(!isViewer);
            if (isViewer)
            {
                btnShop.transform.localPosition = new Vector3(25f, 38f, 0);
                btnHelp.transform.localPosition = new Vector3(25f, -40f, 0);
            }
            else
            {
                btnShop.transform.localPosition = new Vector3(25f, 59, 0);
                btnHelp.transform.localPosition = new Vector3(25f, -65f, 0);
            }
        }

        public void SetupUIViewerIsBuy(bool isViewerBuyGold)
        {
            // This is the same layout switch as SetupUIViewer but with the buy-gold icon. Both
            // methods write the same toggle, item, chat and button positions, so whichever is
            // called last decides them.
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                return;
            }
            imgIconViewerBuy.gameObject.SetActive(isViewerBuyGold);
            toggleAuto.gameObject.SetActive(!isViewerBuyGold);
            itemUI.gameObject.SetActive(!isViewerBuyGold);
            chatUI.SetChatUIViewer(!isViewerBuyGold);
            if (isViewerBuyGold)
            {
                btnShop.transform.localPosition = new Vector3(25f, 38f, 0);
                btnHelp.transform.localPosition = new Vector3(25f, -40f, 0);
            }
            else
            {
                btnShop.transform.localPosition = new Vector3(25f, 59, 0);
                btnHelp.transform.localPosition = new Vector3(25f, -65f, 0);
            }
        }

        public void NotificationGameOffline()
        {
            // Only OFFLINE and INGAME change the icon; on any other screen it keeps its last
            // state.
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                imgNotificationOffline.gameObject.SetActive(true);
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                imgNotificationOffline.gameObject.SetActive(false);
            }
        }

        public void ClearUI()
        {
            HideBoxX2();
        }

        public void SetRoomInfo(RoomProperties roomProperties)
        {
            // The room id is shown after a "#" prefix, so room 42 becomes "#42".
            roomIdText.text = "#" + roomProperties.roomId;
        }

        public void UpdateValueJackpot(long totalJackporValue)
        {
            // The current targets move into the "old" fields before the new ones are written, so
            // Update can pass both the previous and the latest value to each helper.
            totalJackporValueOld = totalJackporValueNew;
            currentJackpotMainPlayerOld = currentJackpotMainPlayerNew;
            // The player's share is the rate percent of the total, computed in float and then
            // truncated by the cast. Rate 0.5 and total 1,000,000 give (0.5 / 100) * 1,000,000 =
            // 5000.
            currentJackpotMainPlayerNew = (long)((ratius / 100f) * totalJackporValue);
            totalJackporValueNew = totalJackporValue;
            cacheValue = true;
        }
        public void UpdateRatiusJackpot(int gunType)
        {
            // The config entry is divided by 1000 to get a percent: an entry of 500 gives ratius
            // 0.5 and the label "0.5%". The new rate only affects the next UpdateValueJackpot, not
            // the value already on screen.
            ratius = Fishing2ApiConfig.Instance.gameData.JackpotTakeRatePerGun[GetIntByTypeGun(gunType)] / 1000f;
            ratiusValueJackpot.text = ratius.ToString() + "%";
        }
        private int GetIntByTypeGun(int typeGun)
        {
            // Maps CONFIG.GUN_ID_1 through GUN_ID_9 to array indices 0 through 8. Any other id
            // falls back to index 0, the first gun's rate.
            int value = 0;
            if (typeGun == CONFIG.GUN_ID_1)
            {
                value = 0;
            }
            else if (typeGun == CONFIG.GUN_ID_2)
            {
                value = 1;
            }
            else if (typeGun == CONFIG.GUN_ID_3)
            {
                value = 2;
            }
            else if (typeGun == CONFIG.GUN_ID_4)
            {
                value = 3;
            }
            else if (typeGun == CONFIG.GUN_ID_5)
            {
                value = 4;
            }
            else if (typeGun == CONFIG.GUN_ID_6)
            {
                value = 5;
            }
            else if (typeGun == CONFIG.GUN_ID_7)
            {
                value = 6;
            }
            else if (typeGun == CONFIG.GUN_ID_8)
            {
                value = 7;
            }
            else if (typeGun == CONFIG.GUN_ID_9)
            {
                value = 8;
            }
            return value;
        }

        public void ClickBackBtnHandle()
        {
            // Back closes an open chat box first. Only when chat is closed does it ask to leave,
            // and EventSendBack runs only if the player confirms.
            if (GetStateChatBox())
            {
                chatUI.HideChat();
            }
            else
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowConfirmPopup("bạn có muốn thoát không?", () => { EventSendBack(); }, null, POPUP_LEVEL_PRIORITY.NONE, "BUTTON_ACCEPT");
            }
        }

        public void EventSendBack()
        {
            // Offline leaves through the local offline logic, while in-game sends a leave-room
            // request. On other screens, confirming does nothing.
            if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.OFFLINE)
            {
                LogicOffline.Instance.ListenLeaveOffline();
            }
            else if (Singleton<ScreenManager>.Instance.currentScreen == SCREEN_CODE.INGAME)
            {
                SendRequest.MST_Client_Leave_Room();
            }
        }

        private void ClickBtnShowList()
        {
            isShowListBtn = !isShowListBtn;
            ShowListBtnImg();
        }
        private void ShowListBtnImg()
        {
            if (isShowListBtn)
            {
                // Shown: the list slides to x -60 and the icon is at normal scale. Hidden: the
                // list sits at x 10 and the icon is mirrored on X by a scale of -1.
                listBtnInGame.transform.localPosition = new Vector3(-60f, 0f);
                imgIconShowList.transform.localScale = Vector3.one;
            }
            else
            {
                listBtnInGame.transform.localPosition = new Vector3(10f, 0f);
                imgIconShowList.transform.localScale = new Vector3(-1, 1, 1);
            }
        }

        public void UpdateNumberItemTargetInGame(int itemAmount)
        {
            itemUI.UpdateNumberItemTarget(itemAmount);
        }
        public void ChangeNumberItemText(ITEM_TYPE itemType, int itemAmount)
        {
            // Only TARGET items trigger a call here; the ItemTarget image and the new amount are
            // passed to itemUI.
            if (itemType == ITEM_TYPE.TARGET)
            {
                itemUI.ShowEffectNewItemTarget(itemTargetImg.gameObject, itemAmount);
            }
            else if (itemType == ITEM_TYPE.FROZEN)
            {
            }
        }
        public void ShowEffectCooldownItemTarget()
        {
            itemUI.ShowEffectCooldownItemTarget();
        }

        public void ChangeEndTargetTurnInGame()
        {
            itemUI.ChangeEndTargetTurn();
        }

        //auto
        private void ClickAuto()
        {
            TouchManager.instance.ChangeAuto(toggleAuto.isOn);
        }

        public void OffAuto()
        {
            // Setting isOn to false fires onValueChanged when the toggle was on, so ClickAuto then
            // calls ChangeAuto(false) a second time. If the toggle was already off, only this call
            // runs.
            TouchManager.instance.ChangeAuto(false);
            toggleAuto.isOn = false;
        }

        private void ClickBtnSetting()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowSettingPopup();
        }
        private void ClickBtnShop()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.CHANGE_GEM);
        }
        private void ClickBtnHelp()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowHelpPopup();
        }

        public void ShowMessengerChat(string name, string content, bool isPlayer = false)
        {
            chatUI.ShowMessengerChat(name, content, isPlayer);
        }
        public void ShowMessengerServerNotify(string name, int rewardMoney, NOTIFICATION_TYPE notifyType)
        {
            // ChatUI takes its arguments in a different order from this method: the reward comes
            // before the name.
            chatUI.ShowMessengerNotify(rewardMoney, name, notifyType);
        }

        public bool GetStateChatBox()
        {
            return chatUI.isShowBoxChat;
        }

        public void UpdateEnergyX2(float value)
        {
            doubleRewardUI.UpdateValueEnergy(value);
        }
        private void ClickShowListX2()
        {
            doubleRewardUI.SendEventShowListX2();
        }
        public void EffectLuckyEnergy(Vector3 target)
        {
            // A pooled lucky-energy object is fetched for this panel and its scale is reset to 1.
            // LuckyEnergyUI.Show then receives the target and the X2 button's world position.
            GameObject cloneLucky = ObjectPoolManager.Inst.GetItemLuckyEnergyObject(gameObject);
            cloneLucky.transform.localScale = Vector3.one;
            cloneLucky.GetComponent<LuckyEnergyUI>().Show(target, doubleRewardUI.GetTransBtn().position);
        }
        public void ShowBoxX2(int timeLiveDoubleFish)
        {
            doubleRewardUI.SetShowDoubleFishUI(true, timeLiveDoubleFish);
        }
        public void HideBoxX2()
        {
            // Hiding passes 0 as the time. ClearUI resets the box through this call.
            doubleRewardUI.SetShowDoubleFishUI(false, 0);
        }
        public void ActiveShiningEffect(bool isActive)
        {
            doubleRewardUI.SetActiveShining(isActive);
        }
        public void ShowDoubleBetPopup(long[] rewardValues, bool[] checkValue)
        {
            // Any loading indicator is hidden first, then the popup gets the reward values and
            // their matching flags.
            Singleton<UIManager>.Instance.PopupPanel.HideLoading();
            doubleRewardUI.ShowDoubleBetPopup(rewardValues, checkValue);
        }
        public void ShowGlobalNotify(int rewardMoney, string userName, NOTIFICATION_TYPE type)
        {
            notifyControler.ShowNotify(rewardMoney, userName, type);
        }

        public void ShowRoomNotify(string notify)
        {
            roomNotify.ShowNotify(notify);
        }

        /// <summary>
        /// Assigned on the component rather than found by path. Start shows it only when
        /// GameManager uses the alpha config.
        /// </summary>
        public Text textTestData;
    }
}
