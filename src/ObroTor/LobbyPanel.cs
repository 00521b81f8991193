/*
 * Runs the lobby screen. Awake finds and wires the buttons, texts and DragonBones armatures once.
 * Each OnEnable refreshes the balances, name, VIP label and avatar, slows the dragon animation,
 * and starts a jackpot polling loop. The loop asks the connector for the jackpot value one second
 * after enabling and again five seconds after each accepted reply, and pollGeneration drops
 * replies that belong to an earlier enable. Feature-gated buttons check their GameFeature flag
 * through AppUtils.CheckFunction before opening a popup or joining a room.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class LobbyPanel : MonoBehaviour
    {
        private Button backBtn;
        private Button settingBtn;
        private Button chooseRoomBtn;
        private Button shopBtn;
        private Button profileBtn;
        private Button historyBtn;
        private Button rankBtn;
        private Button helpBtn;
        private Button addNormelorBtn;
        private Button addGemBtn;
        private Button playOfflineGame;

        private Text inGameBalanceText;
        private Text outGameBalanceText;
        private Text userNameText;
        private Text nameVipText;

		private ObroTorTextNumberUpHelper textJackpot;

        private UnityArmatureComponent wave;
        private UnityArmatureComponent dragon;

        private Texture2D cursorTexture;
        private CursorMode cursorMode = CursorMode.ForceSoftware;
        private Vector2 hotSpot = Vector2.zero;

        void Awake()
        {
            CreateReference();
        }

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// Incremented on each OnEnable. A jackpot reply is handled only while the generation read
        /// before its request still matches, which ends the polling chain started by an earlier
        /// enable.
        /// </summary>
        private int pollGeneration;

        private void OnEnable()
        {
            // The increment happens before the new chain starts, so a reply still in flight from
            // the previous chain fails the generation check.
            pollGeneration++;
            SetupInfo();
            // Both coroutines run on this component and are started again every time the panel is
            // enabled.
            StartCoroutine(SetSpeedDragonBones());
            StartCoroutine(ProgressGetJackpotInfo(1f));
        }

        private void CreateReference()
        {
            backBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "TopLobby/BtnBack");
            backBtn.onClick.AddListener(ClickBackBtnHandle);

            shopBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "BottomLobby/ListBtn/BtnShop");
            shopBtn.onClick.AddListener(ClickBtnShop);
            settingBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "TopLobby/BtnSetting");
            settingBtn.onClick.AddListener(ClickBtnSetting);
            chooseRoomBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "ChooseBtn");
			chooseRoomBtn.onClick.AddListener(ClickChooseRoom);
            textJackpot = MiniDragonUtils.FindChildByName<ObroTorTextNumberUpHelper>(gameObject, "ChooseBtn/JackpotValueText");

            profileBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "BottomLobby/AvataBox/ImgContentAvatar/BtnAvatar");
            profileBtn.onClick.AddListener(ClickBtnProfile);
            historyBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "BottomLobby/ListBtn/BtnHistory");
            historyBtn.onClick.AddListener(ClickBtnHistory);
            rankBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "BottomLobby/ListBtn/BtnRank");
            rankBtn.onClick.AddListener(ClickBtnRank);
            helpBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "BottomLobby/ListBtn/BtnHelp");
            helpBtn.onClick.AddListener(ClickBtnHelp);

            playOfflineGame = MiniDragonUtils.FindChildByName<Button>(gameObject, "TopLobby/BtnPlayTry");
            playOfflineGame.onClick.AddListener(ClickBtnPlayOffline);

            addGemBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "TopLobby/Gem/BtnBuyGem");
            addGemBtn.onClick.AddListener(ClickBtnAddGem);
            addNormelorBtn = MiniDragonUtils.FindChildByName<Button>(gameObject, "TopLobby/Normelor/BtnBuyNormelor");
            addNormelorBtn.onClick.AddListener(ClickBtnAddNormelor);

            inGameBalanceText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TopLobby/Gem/TextGem");
            outGameBalanceText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TopLobby/Normelor/TextNormelor");
            userNameText = MiniDragonUtils.FindChildByName<Text>(gameObject, "BottomLobby/AvataBox/PlayerName");
            nameVipText = MiniDragonUtils.FindChildByName<Text>(gameObject, "BottomLobby/AvataBox/NameVip");

            wave = MiniDragonUtils.FindChildByName<UnityArmatureComponent>(gameObject, "Wave");
            dragon = MiniDragonUtils.FindChildByName<UnityArmatureComponent>(gameObject, "ChooseBtn/Dragon");

            cursorTexture = BSingleton<LoadResource>.Instance.Load<Texture2D>("Assets/BanCa/ObroTor/TmpResources/Common/Sprites/cur.png");
        }

        public void ClickBackBtnHandle()
        {
            // Confirming switches to the LOGIN screen; this handler sends no request.
            Singleton<UIManager>.Instance.PopupPanel.ShowConfirmPopup("bạn có muốn thoát không?", () => { Singleton<ScreenManager>.Instance.ShowScreen(SCREEN_CODE.LOGIN); }, null, POPUP_LEVEL_PRIORITY.NONE, "BUTTON_ACCEPT");
        }

        public void  ClickChooseRoom()
        {
            // Loading is shown and the join request is sent only when the play feature check
            // passes; otherwise the click does nothing.
            if (AppUtils.CheckFunction(Fishing2ApiConfig.Instance.gameData.GameFeature.PlaygameStatus))
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowLoading();
                SendRequestJoinRoom(ROOM_TYPE.NGU_SI);
            }
        }
        private void ClickBtnSetting()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowSettingPopup();
        }
        private void ClickBtnShop()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.CHANGE_GEM);
        }
        private void ClickBtnProfile()
        {
            if (AppUtils.CheckFunction(Fishing2ApiConfig.Instance.gameData.GameFeature.UserProfileStatus))
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowProfilePopup();
            }
        }
        private void ClickBtnHistory()
        {
            if (AppUtils.CheckFunction(Fishing2ApiConfig.Instance.gameData.GameFeature.HistoryPlayStatus))
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowHistoryPopup();
            }
        }
        IEnumerator ProgressGetJackpotInfo(float time)
        {
            yield return new WaitForSeconds(time);
            // The generation is read after the wait, just before the request, and compared again
            // inside the callback.
            int generation = pollGeneration;
            BDontDestroySingleton<GameManager>.Instance.Connector.GetJackpotValue(responseData =>
            {
                if (generation == pollGeneration)
                {
                    CallBackListJackpotInfo(responseData);
                }
            });
        }
        void CallBackListJackpotInfo(ResponseData responseData)
        {
            // The next poll is scheduled before the response is checked. Null, error or unparsable
            // replies therefore still lead to another poll after 5 seconds.
            StartCoroutine(ProgressGetJackpotInfo(5f));
            if (responseData == null || !AppUtils.CheckErrorFromServerAPI(responseData))
            {
                return;
            }
            // responseData.data has to be a plain integer string; otherwise long.Parse throws a
            // FormatException.
            long amount = long.Parse(responseData.data);
			textJackpot.StartIncreaseTo(amount, 3, 10000000);
        }
        private void ClickBtnRank()
        {
            if (AppUtils.CheckFunction(Fishing2ApiConfig.Instance.gameData.GameFeature.RankStatus))
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowRankPopup();
            }
        }
        private void ClickBtnHelp()
        {
            if (AppUtils.CheckFunction(Fishing2ApiConfig.Instance.gameData.GameFeature.HelpStatus))
            {
                Singleton<UIManager>.Instance.PopupPanel.ShowHelpPopup();
            }
        }

        private void ClickBtnAddGem()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.CHANGE_GEM);
        }
        private void ClickBtnAddNormelor()
        {
            Singleton<UIManager>.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.CHANGE_NORMELOR);
        }

        public void SetupInfo(bool checkViewer = false)
        {
            // While MyNetworkManager reports no connection, the method returns without touching
            // any label, so the texts keep their previous values.
            if(!MyNetworkManager.Inst.IsConnecting)
                return;
            
            inGameBalanceText.text = AppUtils.formatMoney4(ObroTorMainPlayerInfo.Instance.InGameBalance);
            outGameBalanceText.text = AppUtils.formatMoney4(ObroTorMainPlayerInfo.Instance.OutGameBalance);
            userNameText.text = AppUtils.formatUsername(ObroTorMainPlayerInfo.Instance.NickName, 10);
            nameVipText.text = ObroTorMainPlayerInfo.Instance.VipName.ToLower();
            UpdateAvatar();
            // tu nhien vao game ma trong vi it hon muc toi thieu thi gui request mua gold
            if (checkViewer)
            {
                // Example: with GemMinToShot at 100, an in-game balance of 80 opens the shop in
                // VIEWER state, while a balance of 100 or more opens nothing.
                if (ObroTorMainPlayerInfo.Instance.InGameBalance < Fishing2ApiConfig.Instance.gameData.ClientGameConfig.GemMinToShot)
                {
                    Singleton<UIManager>.Instance.PopupPanel.ShowShopPopup(SHOP_STATE.VIEWER);
                }
            }
        }

        public IEnumerator SetSpeedDragonBones()
        {
            // After a 0.1-second wait, the dragon's timeScale is set to 0.39, below normal
            // playback speed. If the dragon armature was not found, nothing changes.
            yield return new WaitForSeconds(0.1f);
            if (dragon != null)
            {
                dragon.animation.timeScale = 0.39f;
            }
        }

        public void UpdateAvatar()
        {
            // Out-of-range ids are reset to 0 and written back to the player info. With 5 avatar
            // sprites, an id of 5 or 7 becomes 0.
            if (ObroTorMainPlayerInfo.Instance.AvatarId >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count)
            {
                ObroTorMainPlayerInfo.Instance.AvatarId = 0;
            }
            profileBtn.GetComponent<Image>().sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[ObroTorMainPlayerInfo.Instance.AvatarId];
        }

        private void SendRequestJoinRoom(ROOM_TYPE roomType)
        {
            Dictionary<byte, object> data = new Dictionary<byte, object>();
            // Key 1 carries the room type as an int.
            data[1] = (int)roomType;
            SendRequest.MST_Client_JoinRoom(data);
        }

        private void ClickBtnPlayOffline()
        {
            // Loading is shown and control passes to the offline logic manager; no join-room
            // request is sent.
            Singleton<UIManager>.Instance.PopupPanel.ShowLoading();
            OflineLogicManager.Instance.HandleJoinGameOfflineResponse();
        }

        public void SetCountTimeInLobby()
        {
            //nếu đang ở lobby thì set lại thời gian vị trí mặc định
            GetComponent<CountTimeLobby>().SetTime(Fishing2ApiConfig.Instance.gameData.ClientGameConfig.TimeExistLobby);
        }

        private void OnDestroy()
        {
            // StopAllCoroutines ends any pending wait, so this panel starts no further jackpot
            // request.
            StopAllCoroutines();
        }
    }
}
