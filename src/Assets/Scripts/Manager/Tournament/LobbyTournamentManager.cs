/*
 * Drives the tournament lobby screen: it wires its buttons in Start, polls the jackpot for the
 * chosen game and mode every five seconds, and fills three room cards and a room dialog from
 * server room info. Choosing a game or mode through ChooseGameTour and ChooseModeGame sets CurGame
 * and CurMode. Every later request and prize calculation reads these, and the choice decides which
 * repeating jackpot poll runs. Opening a room dialog fetches that room's info, derives five prize
 * values from the player count and the config rate tables, and counts the player's earlier entries
 * to decide whether joining is allowed. Separate panels page through match history, notifications,
 * jackpot history and game-view details, ten rows at a time.
 */
using Assets.Scripts.Model.Tournament;
using Assets.Scripts.Server;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Manager.Tournament
{
    public class LobbyTournamentManager : BSingleton<LobbyTournamentManager>
    {
        public GameObject PanelSlotMenu;
        public GameObject PanelPokerMenu;
        public Button BtnMode10;
        public Button BtnModeMulti;
        public Button BtnGuide;
        public Button BtnHistory;
        public Button BtnNotify;
        public Button BtnChat;
        public Button BtnBack;
        public Button BtnAddBalance;
        public Button BtnCloseDialog;
        public Button BtnCloseHistory;
        public Button BtnCloseNotify;
        public Button BtnJoinRoom;
        public Button BtnMenuType;
        public Button BtnVqr;
        public Button BtnOracle;
        public Button BtnPoker;
        public Button BtnRoom1;
        public Button BtnRoom2;
        public Button BtnRoom3;
        /// <summary>
        /// Three room cards; Start and every loop that passes (ETourType)(i + 1) treat index 0, 1
        /// and 2 as Room1, Room2 and Room3.
        /// </summary>
        public List<TourJoinRoomScript> ListRoom;
        /// <summary>
        /// Latest multiplayer room info; each GetMultiRoomInfo call replaces it with an empty list,
        /// then with the server list when the server answers.
        /// </summary>
        public List<MultiRoomInfo> ListRoomInfo;
        /// <summary>
        /// MappRoomByGame indexes this list and OracleRoomSprites 0–2 in room order, so each needs
        /// at least three sprites.
        /// </summary>
        public List<Sprite> VqrRoomSprites;
        public List<Sprite> OracleRoomSprites;
        public TourVqrHub VqrHub;
        public TourStHub StHub;
        public Text TxtType;
        public Text TxtNumberPlayer;
        public Text TxtFee;
        public Text TxtTime;
        public Text TxtTurn;
        public Text TxtRebuy;
        public Image IconGame; //ảnh qr hoặc tiên tri
        public List<Sprite> SprVqrIcons; //icon phiên trong dialog
        public List<Sprite> SprStIcons; //icon phiên trong dialog
        /// <summary>
        /// Five labels, one per prize rank; MapInfoDialog writes indices 0–4.
        /// </summary>
        public List<Text> ListTextPrize;
        /// <summary>
        /// Five base prizes built in Start from config entry 4; MapInfoDialog and PrizeByPlayers
        /// multiply them by the room factor from ConvertListDefaultPrize.
        /// </summary>
        List<long> _listDefaultPrize;
        /// <summary>
        /// Five prizes computed by UpdateListPrize for the room open in the dialog; all zero when
        /// the room has one player or fewer.
        /// </summary>
        List<long> _listPrize;

        public Button BtnNext;//page +1
        public Button BtnPrev;//page -1
        public List<HistoryEntry> HistoryEntries;//prefab entry of List history
        public List<TourNotifyEntry> NotifyEntries;//prefab entry of List notify
        public List<TourJackpotNotifyEntry> JackpotNotifyEntries;//prefab entry of List jackpot
        public List<TourDetailRoomEntry> DetailRoomEntries;//Entries of panel detail room
        public List<TourFreeTicketModel> FreeTickets;//List vé miễn phí
        /// <summary>
        /// Pages the history panel; _totalPage comes from the Vqr response total only.
        /// </summary>
        int _curPage;
        int _totalPage;
        /// <summary>
        /// Number of this account's entries in the open room's session, as counted by GetRebuyTurn.
        /// </summary>
        int _rebuy;
        public GameObject Loading;//indicator show when loading
        public GameObject NotifyLoading;//indicator show when loading
        /// <summary>
        /// _coroutine runs the dialog countdown. Game choice, dialog close and panel close restart
        /// _switchRoomCoroutine, and disabling the object stops it.
        /// </summary>
        Coroutine _coroutine;
        Coroutine _switchRoomCoroutine;
        List<AccountHistory> _vqrHistories;
        List<AccountHistory> _stHistories;
        public Button BtnTabJackpot;
        public Button BtnTabSlot;
        public Button BtnTabPoker;
        public GameObject PanelJackpot;
        public GameObject PanelSlot;
        public List<GameObject> ObjFreeTickets;
        public List<Text> ListTxtFreeTicket;
        public Text TxtCurPageHis;

        private bool _isSwitchGame;
        /// <summary>
        /// Page state shared by ShowGameView and ShowGameDetail; _isGameview decides which one the
        /// arrows call.
        /// </summary>
        int _curPageGameview;
        int _totalPageGameview;

        public Button BtnNextGameview;
        public Button BtnPrevGameview;
        bool _isGameview;
        public TourGameViewModel GameViewData; //data phiên đang chiếu
        public List<TourGameDetailModel> GameDetailData; // data của lần quay trước
        /// <summary>
        /// Retry value passed to the detail entries, kept so that paging re-renders with the same
        /// value.
        /// </summary>
        int _retry;

        public GameObject PanelDialog;
        public GameObject PanelHistory;
        public GameObject PanelGuide;
        public GameObject PanelNotify;

        public Text TxtNumPage;

        public Text TxtJackpotRule;

        public Button BtnNotifyNext;
        public Button BtnNotifyPrev;
        /// <summary>
        /// Chooses whether the notify arrows reload jackpot history or account notifications; both
        /// lists share _curNotifyPage.
        /// </summary>
        bool _isJackpotNotify;
        int _curNotifyPage;
        int _totalNotifyPage;

        public Text TxtJackpot;
        public Text TxtBalance;

        /// <summary>
        /// Room info requests, prize math, history and jackpot polling all read CurMode and
        /// CurGame. Change them through ChooseModeGame and ChooseGameTour so the running poll
        /// matches. ShowDialogRoom sets CurType for the join button.
        /// </summary>
        public ETourMode CurMode;
        public ETourType CurType;
        public ETourGame CurGame;

        /// <summary>
        /// Wires every button once, then selects the Vqr game. Listeners are added only here, and
        /// Start runs once per component, so disabling and enabling the lobby adds no duplicate
        /// listeners.
        /// </summary>
        void Start()
        {
            _isGameview = false;
            _isSwitchGame = true;
            _isJackpotNotify = false;
            StHub = GameManager.Instance.TourStHub;
            VqrHub = GameManager.Instance.TourVqrHub;

            // GetFreeTicket matches tickets to cards by this RoomType, so this order must match
            // the card order.
            ListRoom[0].RoomType = ETourType.Room1;
            ListRoom[1].RoomType = ETourType.Room2;
            ListRoom[2].RoomType = ETourType.Room3;

            BtnBack.onClick.AddListener(Close);
            BtnAddBalance.onClick.AddListener(() =>
            {
                PanelProfile.Instance.BuyNormelor();
            });
            BtnModeMulti.onClick.AddListener(() =>
            {
                ChooseModeGame(ETourMode.MultiPlayer);
            });
            BtnMode10.onClick.AddListener(() =>
            {
                ChooseModeGame(ETourMode.Player10);
            });
            BtnVqr.onClick.AddListener(() =>
            {
                ChooseGameTour(ETourGame.Vqr);
            });
            BtnOracle.onClick.AddListener(() =>
            {
                ChooseGameTour(ETourGame.St);
            });
            BtnPoker.onClick.AddListener(() =>
            {
                ChooseGameTour(ETourGame.Poker);
            });

            TxtJackpotRule.text = GameManager.GameConfig.EventConfig.PokerTourJackpotRule;
            #region Slot

            GetFreeTicket();
            ChooseGameTour(ETourGame.Vqr);
            BtnRoom1.onClick.AddListener(() =>
            {
                ShowDialogRoom(ETourType.Room1);
            });
            BtnRoom2.onClick.AddListener(() =>
            {
                ShowDialogRoom(ETourType.Room2);
            });
            BtnRoom3.onClick.AddListener(() =>
            {
                ShowDialogRoom(ETourType.Room3);
            });
            BtnCloseDialog.onClick.AddListener(HideDialogRoom);
            BtnCloseHistory.onClick.AddListener(HidePanelInfo);
            BtnCloseNotify.onClick.AddListener(HidePanelInfo);
            BtnNext.onClick.AddListener(OnClickBtnNext);
            BtnPrev.onClick.AddListener(OnClickBtnPrev);
            BtnNextGameview.onClick.AddListener(GameviewNext);
            BtnPrevGameview.onClick.AddListener(GameviewPrev);
            BtnHistory.onClick.AddListener(() => { GetAccountHistory(1); });
            BtnNotify.onClick.AddListener(ShowPanelNotify);
            BtnGuide.onClick.AddListener(() =>
            {
                PanelGuide.SetActive(true);
            });
            // Joins whichever room ShowDialogRoom last stored in CurType.
            BtnJoinRoom.onClick.AddListener(() => { JoinRoom(CurType); });
            BtnTabJackpot.onClick.AddListener(() => { GetJackpotNotify(1); });
            BtnTabSlot.onClick.AddListener(() => { GetAccountNotify(1); });
            BtnNotifyNext.onClick.AddListener(NotifyNext);
            BtnNotifyPrev.onClick.AddListener(NotifyPrev);
            #endregion
            TxtBalance.text = Utils.NumberGroup(GameManager.Instance.AccountInfo.NormelorBalance);
            _curPage = 1;
            _curPageGameview = 1;
            _rebuy = 0;
            _curNotifyPage = 1;
            // Config entry 4 is the key that ConvertNumPlayerToKey returns for 7–10 players.
            var temp = GameManager.GameConfig.TournamentConfigs[4];
            // Each rate is scaled by 100000, the fee of the largest room. For example, a rate of
            // "0.5" gives 50000, which MapInfoDialog then multiplies by 1, 5 or 10 for rooms 1–3.
            // The float.Parse calls use the invariant culture and need at least five
            // RatePrizes entries; the float-to-long cast truncates.
            _listDefaultPrize = new List<long> { (long)(float.Parse(temp.RatePrizes[0], CultureInfo.InvariantCulture) * 100000f), (long)(float.Parse(temp.RatePrizes[1], CultureInfo.InvariantCulture) * 100000f), (long)(float.Parse(temp.RatePrizes[2], CultureInfo.InvariantCulture) * 100000f), (long)(float.Parse(temp.RatePrizes[3], CultureInfo.InvariantCulture) * 100000f), (long)(float.Parse(temp.RatePrizes[4], CultureInfo.InvariantCulture) * 100000f) };
        }


        /// <summary>
        /// Undoes what OnEnable and the choose methods start: the account event subscription, all
        /// three jackpot polls and both coroutines. It then hides every popup so the lobby reopens
        /// with none showing.
        /// </summary>
        void OnDisable()
        {
            GameManager.OnGetAccountInfo -= OnGetAccountInfo;
            CancelInvoke("GetTournamentJackpot");
            CancelInvoke("GetTournamentJackpotMulti");
            CancelInvoke("GetPokerJackpot");
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            if (_switchRoomCoroutine != null)
            {
                StopCoroutine(_switchRoomCoroutine);
            }
            PanelDialog.SetActive(false);
            PanelHistory.SetActive(false);
            PanelNotify.SetActive(false);
            PanelGuide.SetActive(false);
        }
        /// <summary>
        /// Pairs with OnDisable so the balance handler is subscribed once while enabled. It also
        /// resets paging and selects Vqr again, so the lobby reopens on that game whichever game
        /// was left selected.
        /// </summary>
        void OnEnable()
        {
            GameManager.OnGetAccountInfo += OnGetAccountInfo;
            GetFreeTicket();
            SetQuickLinkPos();
            ChooseGameTour(ETourGame.Vqr);
            _curPage = 1;
            _rebuy = 0;
            _switchRoomCoroutine = StartCoroutine(AutoSwitchGame());
        }

        void OnGetAccountInfo()
        {
            TxtBalance.text = Utils.NumberGroup(GameManager.Instance.AccountInfo.NormelorBalance);
        }

        /// <summary>
        /// Places the quick-link and jackpot-list buttons from the first Canvas found, at half its
        /// CanvasScaler reference resolution minus fixed offsets. For 1920×1080 that gives (810,
        /// 500) and (710, 500). With no canvas it leaves both buttons where they are; a found
        /// canvas must carry a CanvasScaler.
        /// </summary>
        void SetQuickLinkPos()
        {
            var canvas = FindObjectOfType<Canvas>();
            if (canvas == null)
            {
                return;
            }
            QuickLinkLoader.Instance.SetBtnQuickLinkPosition(new Vector2(canvas.GetComponent<CanvasScaler>().referenceResolution.x / 2 - 150, canvas.GetComponent<CanvasScaler>().referenceResolution.y / 2 - 40));
            QuickLinkLoader.Instance.SetBtnListJackpotPosition(new Vector2(canvas.GetComponent<CanvasScaler>().referenceResolution.x / 2 - 250, canvas.GetComponent<CanvasScaler>().referenceResolution.y / 2 - 40));
        }

        /// <summary>
        /// InvokeRepeating and CancelInvoke start and stop the three jackpot pollers by name, so
        /// their method names must stay equal to those strings. Each one skips the update when
        /// TxtJackpot is gone, because a response can arrive after the label has been destroyed.
        /// </summary>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        void GetPokerJackpot()
        {
            GameManager.Instance.Connector.GetJackpotPoker((response) =>
            {
                if (TxtJackpot != null)
                {
                    TxtJackpot.GetComponent<TextNumberHelper>().StartIncreaseTo(response);
                }
            });
        }
        [Obfuscation(Feature = "renaming", Exclude = true)]
        void GetTournamentJackpot()
        {
            GameManager.Instance.Connector.GetJackpotTournament((response) =>
            {
                if (TxtJackpot != null)
                {
                    TxtJackpot.GetComponent<TextNumberHelper>().StartIncreaseTo(response);
                }
            });
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        void GetTournamentJackpotMulti()
        {
            GameManager.Instance.Connector.GetJackpotMultiTournament((response) =>
            {
                if (TxtJackpot != null)
                {
                    TxtJackpot.GetComponent<TextNumberHelper>().StartIncreaseTo(response);
                }
            });
        }

        /// <summary>
        /// Passes ETourType.None to fetch info for CurGame as a whole, then hands the full list to
        /// each of the three cards with its own room type and CurMode. ListRoomInfo is emptied
        /// first so the old list is not kept while the request is pending.
        /// </summary>
        void GetMultiRoomInfo()
        {
            ListRoomInfo = new List<MultiRoomInfo>();
            GameManager.Instance.Connector.GetRoomInfo(CurGame, ETourType.None, (response) =>
            {
                Debug.Log(CurGame + JsonConvert.SerializeObject(response));
                ListRoomInfo = response;
                for (int i = 0; i < 3; i++)
                {
                    ListRoom[i].MapData(CurMode, ((ETourType)(i + 1)), ListRoomInfo);
                }
            });
        }

        void ClearDetail()
        {
            foreach (var entry in DetailRoomEntries)
            {
                entry.Init();
            }
        }

        /// <summary>
        /// Shows one ten-row page of GameViewData and records the mode so the arrows re-render the
        /// same source. Example: 25 items give 25 / 10 + 1 = 3 pages. On page 3, 25 − 20 = 5 ≤ 10,
        /// so rows 20–24 go to entries 0–4; page 1 takes rows 0–9. DetailRoomEntries needs at least
        /// ten entries.
        /// </summary>
        public void ShowGameView(int curPage, int retry)
        {
            _isGameview = true;
            ClearDetail();
            _retry = retry;
            _totalPageGameview = GameViewData.List.Count / 10 + 1;
            _curPageGameview = curPage;
            BtnNextGameview.gameObject.SetActive((_totalPageGameview > _curPageGameview));
            BtnPrevGameview.gameObject.SetActive((_curPageGameview > 1));
            int to = (GameViewData.List.Count - ((curPage - 1) * 10) <= 10) ? GameViewData.List.Count : 10 * curPage;
            int from = (curPage - 1) * 10;
            for (int i = from; i < to; i++)
            {
                DetailRoomEntries[i - ((curPage - 1) * 10)].Init();
                DetailRoomEntries[i - ((curPage - 1) * 10)].MapDataView(GameViewData.List[i], retry);
            }
        }

        /// <summary>
        /// Same paging as ShowGameView, but over GameDetailData and through MapDataDetail.
        /// </summary>
        public void ShowGameDetail(int curPage, int retry)
        {
            _isGameview = false;
            ClearDetail();
            _retry = retry;
            _totalPageGameview = GameDetailData.Count / 10 + 1;
            _curPageGameview = curPage;
            BtnNextGameview.gameObject.SetActive((_totalPageGameview > _curPageGameview));
            BtnPrevGameview.gameObject.SetActive((_curPageGameview > 1));
            int to = (GameDetailData.Count - ((curPage - 1) * 10) <= 10) ? GameDetailData.Count : 10 * curPage;
            int from = (curPage - 1) * 10;
            for (int i = from; i < to; i++)
            {
                DetailRoomEntries[i - ((curPage - 1) * 10)].Init();
                DetailRoomEntries[i - ((curPage - 1) * 10)].MapDataDetail(GameDetailData[i], retry);
            }
        }





        /// <summary>
        /// Stops at the last page. Otherwise it re-renders whichever source the last Show call
        /// used, with the same retry value; GameviewPrev does the same at page 1.
        /// </summary>
        void GameviewNext()
        {
            if (_curPageGameview >= _totalPageGameview)
            {
                return;
            }
            _curPageGameview += 1;
            if (_isGameview)
            {
                ShowGameView(_curPageGameview, _retry);
            }
            else
            {
                ShowGameDetail(_curPageGameview, _retry);
            }
        }

        void GameviewPrev()
        {
            if (_curPageGameview <= 1)
            {
                return;
            }
            _curPageGameview -= 1;
            if (_isGameview)
            {
                ShowGameView(_curPageGameview, _retry);
            }
            else
            {
                ShowGameDetail(_curPageGameview, _retry);
            }
        }

        /// <summary>
        /// Starts the chosen mode's jackpot poll at once and every five seconds, and stops the
        /// other mode's poll and the poker poll. It marks the chosen button by disabling it and
        /// showing its child at index 2. Ten-player cards are filled with null info, while
        /// multiplayer cards are filled when GetMultiRoomInfo answers. Any other mode changes only
        /// CurMode.
        /// </summary>
        public void ChooseModeGame(ETourMode mode)
        {
            CancelInvoke("GetPokerJackpot");
            CurMode = mode;
            switch (mode)
            {
                case ETourMode.Player10:
                    InvokeRepeating("GetTournamentJackpot", 0, 5);
                    CancelInvoke("GetTournamentJackpotMulti");
                    BtnMode10.interactable = false;
                    BtnMode10.transform.GetChild(2).gameObject.SetActive(true);
                    BtnModeMulti.interactable = true;
                    BtnModeMulti.transform.GetChild(2).gameObject.SetActive(false);
                    for (int i = 0; i < 3; i++)
                    {
                        ListRoom[i].MapData(CurMode, ((ETourType)(i + 1)), null);
                    }
                    break;
                case ETourMode.MultiPlayer:
                    InvokeRepeating("GetTournamentJackpotMulti", 0, 5);
                    CancelInvoke("GetTournamentJackpot");
                    BtnMode10.interactable = true;
                    BtnMode10.transform.GetChild(2).gameObject.SetActive(false);
                    BtnModeMulti.interactable = false;
                    BtnModeMulti.transform.GetChild(2).gameObject.SetActive(true);
                    GetMultiRoomInfo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the game, copies it to GameManager.CurTourGame and restarts _switchRoomCoroutine.
        /// Poker shows its own menu, polls only the poker jackpot and returns before the slot hub
        /// is set, so CurSlotHub keeps the last slot game's hub. For Vqr and St, all polls are
        /// cancelled first so only the one for CurMode is left running.
        /// </summary>
        void ChooseGameTour(ETourGame game)
        {
            CurGame = game;
            GameManager.Instance.CurTourGame = CurGame;
            if (_switchRoomCoroutine != null)
            {
                StopCoroutine(_switchRoomCoroutine);
            }
            _switchRoomCoroutine = StartCoroutine(AutoSwitchGame());
            if (game == ETourGame.Poker)
            {
                CancelInvoke("GetTournamentJackpotMulti");
                CancelInvoke("GetTournamentJackpot");
                InvokeRepeating("GetPokerJackpot", 0, 5);
                PanelPokerMenu.SetActive(true);
                PanelSlotMenu.SetActive(false);
                BtnPoker.GetComponent<ButtonEntry>().ActiveButton();
                BtnOracle.GetComponent<ButtonEntry>().InActiveButton();
                BtnVqr.GetComponent<ButtonEntry>().InActiveButton();
                return;
            }
            CancelInvoke("GetPokerJackpot");
            CancelInvoke("GetTournamentJackpot");
            CancelInvoke("GetTournamentJackpotMulti");
            if (CurMode == ETourMode.Player10)
            {
                InvokeRepeating("GetTournamentJackpot", 0, 5);
            }
            else if (CurMode == ETourMode.MultiPlayer)
            {
                InvokeRepeating("GetTournamentJackpotMulti", 0, 5);
            }
            PanelPokerMenu.SetActive(false);
            PanelSlotMenu.SetActive(true);
            MappRoomByGame(game);
            if (CurMode == ETourMode.MultiPlayer)
            {
                GetMultiRoomInfo();
            }
            // hàm chỉ Init bật tắt nút tab game
            switch (game)
            {
                case ETourGame.Vqr:
                    BtnOracle.GetComponent<ButtonEntry>().InActiveButton();
                    BtnVqr.GetComponent<ButtonEntry>().ActiveButton();
                    // ShowDialogRoom and HideDialogRoom call Init and Reset on CurSlotHub, so it
                    // must be set before a room dialog opens.
                    GameManager.Instance.CurSlotHub = VqrHub;
                    break;
                case ETourGame.St:
                    BtnVqr.GetComponent<ButtonEntry>().InActiveButton();
                    BtnOracle.GetComponent<ButtonEntry>().ActiveButton();
                    GameManager.Instance.CurSlotHub = StHub;
                    break;
            }
        }

        /// <summary>
        /// Sets the card art for the chosen slot game; any other game leaves the sprites as they
        /// were.
        /// </summary>
        void MappRoomByGame(ETourGame game)
        {
            switch (game)
            {
                case ETourGame.Vqr:
                    for (int i = 0; i < 3; i++)
                    {
                        ListRoom[i].ImgRoomType.sprite = VqrRoomSprites[i];
                    }
                    break;
                case ETourGame.St:
                    for (int i = 0; i < 3; i++)
                    {
                        ListRoom[i].ImgRoomType.sprite = OracleRoomSprites[i];
                    }
                    break;
            }
        }

        void DisableButtonGame()
        {
            BtnVqr.GetComponent<ButtonEntry>().InActiveButton();
            BtnOracle.GetComponent<ButtonEntry>().InActiveButton();
        }

        /// <summary>
        /// Stops the switch coroutine, stores CurType for the join button and initialises the
        /// current slot hub, then requests the room data that fills the dialog.
        /// </summary>
        void ShowDialogRoom(ETourType type)
        {
            StopCoroutine(_switchRoomCoroutine);
            PanelDialog.SetActive(true);
            _isSwitchGame = false;
            CurType = type;
            GameManager.Instance.CurSlotHub.Init();
            MapInfoDialog(type);
            // chỉ map info lên, JoinRoom bấm bên popup
        }

        /// <summary>
        /// Any earlier countdown is stopped first so that two timers do not write TxtTime.
        /// Ten-player mode, and multiplayer rooms with one player or fewer, show the default prizes
        /// times the room factor; for Room2 that is 5 × each base prize. Otherwise the labels show
        /// _listPrize. The countdown starts only in multiplayer with time left.
        /// </summary>
        void MapInfoDialog(ETourType room)
        {
            IconGame.sprite = GetSprite(room);
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            _coroutine = null;
            GameManager.Instance.Connector.GetRoomInfo(CurGame, room, (response) =>
            {
                // Only the first entry of the response is read, so the response needs at least one
                // entry.
                MultiRoomInfo data = response[0];
                // UpdateListPrize must run before the labels are written, because the last prize
                // branch below reads _listPrize.
                UpdateListPrize(data.Players, room);
                GetRebuyTurn(data);
                TxtType.text = "Thể loại: Đấu vòng loại";
                // Ten-player rooms show a fixed player count and a fixed 30-minute time;
                // multiplayer shows the live player count and the remaining seconds.
                TxtNumberPlayer.text = CurMode != ETourMode.MultiPlayer ? "Số người chơi: 10 Người" : "Người chơi hiện tại: " + data.Players + " Người";
                TxtFee.text = "Phí tham gia: <color=#FF00D8FF>" + Utils.NumberGroup(ConvertRoomFee(room)) + "</color>";
                TxtTime.text = CurMode != ETourMode.Player10 ? "Thời gian chơi: " + Utils.SecondToDateTime(data.RemainTime) : "Thời gian chơi: 00:30:00";
                if (CurMode == ETourMode.Player10)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        ListTextPrize[i].text = Utils.NumberGroup(_listDefaultPrize[i] * ConvertListDefaultPrize(room));
                    }
                }
                else if (data.Players <= 1)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        ListTextPrize[i].text = Utils.NumberGroup(_listDefaultPrize[i] * ConvertListDefaultPrize(room));
                    }
                }
                else
                {
                    for (int i = 0; i < 5; i++)
                    {
                        ListTextPrize[i].text = Utils.NumberGroup(_listPrize[i]);
                    }
                }
                if (data.RemainTime <= 0 || CurMode == ETourMode.Player10)
                {
                    return;
                }
                _coroutine = StartCoroutine(CountDown(data.RemainTime));
            });
        }



        /// <summary>
        /// Counts the entries in the session's top-player list that belong to this account and uses
        /// that count as the plays so far. Ten-player mode always allows joining. Multiplayer
        /// allows it when at least 600 seconds remain and the count is at most 5: 700 seconds with
        /// 5 entries allows it, while 599 seconds or 6 entries shows the waiting label. The last
        /// argument is true only for Vqr.
        /// </summary>
        void GetRebuyTurn(MultiRoomInfo data)
        {
            _rebuy = 0;
            GameManager.Instance.Connector.GetTopPlayerTour(data.GameSessionId, (response) =>
            {
                foreach (var item in response)
                {
                    if (item.AccountId == GameManager.Instance.AccountInfo.AccountID)
                    {
                        _rebuy++;
                    }
                }
                TxtTurn.text = CurMode != ETourMode.MultiPlayer ? string.Empty : "Số lượt chơi:  " + _rebuy;
                BtnJoinRoom.interactable = ((data.RemainTime >= 600 && _rebuy <= 5) || CurMode == ETourMode.Player10);
                // Multiplayer shows the join label before the first entry and the replay label
                // after it; ten-player mode always shows the join label.
                TxtRebuy.text = CurMode != ETourMode.Player10 ? (_rebuy < 1) ? "THAM GIA NGAY" : "CHƠI LẠI" : "THAM GIA NGAY";
                if (data.RemainTime < 600 || _rebuy > 5)
                {
                    if (CurMode != ETourMode.Player10)
                    {
                        TxtRebuy.text = "ĐỢI PHIÊN MỚI";
                    }
                }
            }, (CurGame == ETourGame.Vqr));
        }

        /// <summary>
        /// Shows the ticket badge only for a positive balance, but writes the count text in every
        /// case.
        /// </summary>
        void MapFreeTicket(TourJoinRoomScript room, TourFreeTicketModel data)
        {
            room.ObjFreeTicket.SetActive(data.Balance > 0);
            room.TxtFreeTicket.text = "Vé miễn phí: " + data.Balance;
        }

        /// <summary>
        /// Hides all ticket badges, then fills each card whose RoomType equals a ticket's RoomId.
        /// Cards with no matching ticket stay hidden; when one room has several tickets, the last
        /// one mapped is shown.
        /// </summary>
        public void GetFreeTicket()
        {
            ClearFreeTicket();
            GameManager.Instance.Connector.GetFreeTicketTour((response) =>
            {
                FreeTickets = response;

                Debug.Log("FreeTicket:" + JsonConvert.SerializeObject(FreeTickets));
                foreach (var freeticket in FreeTickets)
                {
                    foreach (var room in ListRoom)
                    {
                        if (room.RoomType == freeticket.RoomId)
                        {
                            MapFreeTicket(room, freeticket);
                        }
                    }
                }
            });
        }


        /// <summary>
        /// FreeTickets becomes an empty list so it does not hold the previous answer while the
        /// request is pending.
        /// </summary>
        void ClearFreeTicket()
        {
            FreeTickets = new List<TourFreeTicketModel>();
            foreach (var item in ObjFreeTickets)
            {
                item.SetActive(false);
            }
        }


        /// <summary>
        /// Unknown rooms fall back to the first icon, and any game other than Vqr or St uses the
        /// first St icon.
        /// </summary>
        Sprite GetSprite(ETourType type)
        {
            switch (CurGame)
            {
                case ETourGame.St:
                    switch (type)
                    {
                        case ETourType.Room1:
                            return SprStIcons[0];
                        case ETourType.Room2:
                            return SprStIcons[1];
                        case ETourType.Room3:
                            return SprStIcons[2];
                        default:
                            return SprStIcons[0];
                    }
                case ETourGame.Vqr:
                    switch (type)
                    {
                        case ETourType.Room1:
                            return SprVqrIcons[0];
                        case ETourType.Room2:
                            return SprVqrIcons[1];
                        case ETourType.Room3:
                            return SprVqrIcons[2];
                        default:
                            return SprVqrIcons[0];
                    }
                default:
                    return SprStIcons[0];
            }
        }

        /// <summary>
        /// Entry fee per room; ETourType.None or any other value gives 0, which makes
        /// UpdateListPrize's pool 0. ConvertBetToRoom maps the same three values back to rooms.
        /// </summary>
        public long ConvertRoomFee(ETourType room)
        {
            switch (room)
            {
                case ETourType.Room1:
                    return 10000;
                case ETourType.Room2:
                    return 50000;
                case ETourType.Room3:
                    return 100000;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Closes the dialog, restarts the switch coroutine, resets the current slot hub and stops
        /// the countdown. _coroutine stays set; MapInfoDialog stops and clears it on the next open.
        /// </summary>
        void HideDialogRoom()
        {
            PanelDialog.SetActive(false);
            _isSwitchGame = true;
            if (_switchRoomCoroutine != null)
            {
                StopCoroutine(_switchRoomCoroutine);
            }
            _switchRoomCoroutine = StartCoroutine(AutoSwitchGame());
            GameManager.Instance.CurSlotHub.Reset();
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
        }

        /// <summary>
        /// Closes both info panels and restarts the switch coroutine that GetAccountHistory
        /// stopped.
        /// </summary>
        void HidePanelInfo()
        {
            PanelHistory.SetActive(false);
            PanelNotify.SetActive(false);
            if (_switchRoomCoroutine != null)
            {
                StopCoroutine(_switchRoomCoroutine);
            }
            _switchRoomCoroutine = StartCoroutine(AutoSwitchGame());
        }

        /// <summary>
        /// Hides the dialog and hands the join to the hub for CurGame; for Poker or any other game
        /// it only hides the dialog.
        /// </summary>
        public void JoinRoom(ETourType type)
        {
            PanelDialog.SetActive(false);
            switch (CurGame)
            {
                case ETourGame.Vqr:
                    VqrHub.JoinRoom(type);
                    break;
                case ETourGame.St:
                    StHub.JoinRoom(type);

                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Estimates the first-place prize for a room of a given size and fee. With one player or
        /// fewer, it returns the default top prize times the factor of the room the fee maps back
        /// to; an unknown fee counts as Room1. Otherwise it returns players × fee × the first rate
        /// for that size: 8 players at 10000 give 80000 × the first rate of config 4. The final
        /// cast drops fractions.
        /// </summary>
        public long PrizeByPlayers(long numberPlayer, long betValue)
        {
            float result = 0;
            long key = ConvertNumPlayerToKey(numberPlayer);
            long valueSum = numberPlayer * betValue;
            if (numberPlayer <= 1)
            {
                result = _listDefaultPrize[0] * ConvertListDefaultPrize(ConvertBetToRoom(betValue));
            }
            else
            {
                result = valueSum * float.Parse(GameManager.GameConfig.TournamentConfigs[key].RatePrizes[0], CultureInfo.InvariantCulture);
            }

            return (long)result;
        }


        #region History


        /// <summary>
        /// Clears every row so that rows beyond the new page's count stay empty.
        /// </summary>
        void ClearHistory()
        {
            foreach (var entry in HistoryEntries)
            {
                entry.Init();
            }
        }

        void ClearNotify()
        {
            foreach (var entry in NotifyEntries)
            {
                entry.Init();
            }
        }


        void ClearJackpotNotify()
        {
            foreach (var entry in JackpotNotifyEntries)
            {
                entry.Init();
            }
        }

        /// <summary>
        /// Stops at the last known page; otherwise it loads the next page.
        /// </summary>
        void OnClickBtnNext()
        {
            if (_curPage >= _totalPage)
            {
                return;
            }
            _curPage += 1;
            GetAccountHistory(_curPage);
        }

        void OnClickBtnPrev()
        {
            if (_curPage <= 0)
            {
                return;
            }
            _curPage -= 1;
            GetAccountHistory(_curPage);
        }

        /// <summary>
        /// Opens the panel on the account notification tab at page 1.
        /// </summary>
        void ShowPanelNotify()
        {
            PanelNotify.SetActive(true);
            GetAccountNotify();
        }

        /// <summary>
        /// Runs the Vqr request first and the St request inside its callback, so the loader and the
        /// pager update only once both lists are in. _totalPage comes from the Vqr total; for
        /// example, Total 35 gives 35 / 10 + 1 = 4 pages. Both lists and all rows are cleared first
        /// so the panel does not show the previous page while loading.
        /// </summary>
        void GetAccountHistory(int page)
        {
            PanelHistory.SetActive(true);
            if (_switchRoomCoroutine != null)
            {
                // Cleared to null after stopping; HidePanelInfo starts a new one when the panel
                // closes.
                StopCoroutine(_switchRoomCoroutine);
                _switchRoomCoroutine = null;
            }
            Loading.SetActive(true);
            _stHistories = new List<AccountHistory>();
            _vqrHistories = new List<AccountHistory>();
            ClearHistory();
            _curPage = page;
            TxtCurPageHis.text = _curPage + "";
            switch (CurMode)
            {
                case ETourMode.Player10:
                    GameManager.Instance.Connector.GetAccountHistoryVqrTour(page, (response) =>
                    {

                        _vqrHistories = response.Results;
                        GameManager.Instance.Connector.GetAccountHistoryStTour(page, (stresponse) =>
                        {
                            Loading.SetActive(false);
                            _stHistories = stresponse.Results;
                            Debug.Log("vqr:" + JsonConvert.SerializeObject(_vqrHistories) + "\n" + "st:" + JsonConvert.SerializeObject(_stHistories));
                            _totalPage = response.Total / 10 + 1;
                            BtnNext.gameObject.SetActive((_totalPage > _curPage));
                            BtnPrev.gameObject.SetActive((_curPage > 1));
                            MappDataHistory(_vqrHistories, _stHistories, page);
                        });
                    });
                    break;
                case ETourMode.MultiPlayer:
                    GameManager.Instance.Connector.GetAccountHistoryVqrMultiTour(page, (response) =>
                    {
                        _vqrHistories = response.Results;
                        GameManager.Instance.Connector.GetAccountHistoryStMultiTour(page, (stresponse) =>
                        {
                            Loading.SetActive(false);
                            _stHistories = stresponse.Results;
                            Debug.Log("vqr:" + JsonConvert.SerializeObject(_vqrHistories) + "\n" + "st:" + JsonConvert.SerializeObject(_stHistories));
                            _totalPage = response.Total / 10 + 1;
                            BtnNext.gameObject.SetActive((_totalPage > _curPage));
                            BtnPrev.gameObject.SetActive((_curPage > 1));
                            MappDataHistory(_vqrHistories, _stHistories, page);
                        });

                    });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rows pair Vqr and St entries by index; a Vqr entry with no St entry at its index is
        /// paired with itself. HistoryEntries must cover the Vqr count.
        /// </summary>
        void MappDataHistory(List<AccountHistory> vqrHistories, List<AccountHistory> stHistories, int curPage)
        {
            if (curPage > _totalPage)
            {
                return;
            }
            for (int i = 0; i < vqrHistories.Count; i++)
            {
                HistoryEntries[i].Init();
                HistoryEntries[i].MappData(vqrHistories[i], i < stHistories.Count ? stHistories[i] : vqrHistories[i]);
            }
        }



        /// <summary>
        /// Pages the whole notification list on the client, ten per page. For example, 23 items
        /// give 3 pages, and page 3 maps items 20–22 to rows 0–2. NotifyEntries needs at least ten
        /// rows.
        /// </summary>
        public void MappDataNotify(List<TourAccountNotify> notifyData, int curPage)
        {
            NotifyLoading.SetActive(false);
            _totalNotifyPage = notifyData.Count / 10 + 1;
            BtnNotifyNext.interactable = curPage < _totalNotifyPage;
            BtnNotifyPrev.interactable = curPage > 1;
            int to = (notifyData.Count - ((curPage - 1) * 10) <= 10) ? notifyData.Count : 10 * curPage;
            int from = (curPage - 1) * 10;
            for (int i = from; i < to; i++)
            {
                NotifyEntries[i - ((curPage - 1) * 10)].MappData(notifyData[i]);
            }
        }

        /// <summary>
        /// Jackpot history arrives already paged by the server, so at most its first ten results
        /// are mapped and the page count comes from Total; Total 15 gives 2 pages. The arrow state
        /// reads _curNotifyPage, which GetJackpotNotify sets before the request.
        /// </summary>
        public void MappDataJackpotNotify(TourJackpotHistory jackpotData)
        {
            NotifyLoading.SetActive(false);
            _totalNotifyPage = jackpotData.Total / 10 + 1;
            BtnNotifyNext.interactable = _curNotifyPage < _totalNotifyPage;
            BtnNotifyPrev.interactable = _curNotifyPage > 1;
            if (jackpotData.Results.Count <= 10)
            {
                for (int i = 0; i < jackpotData.Results.Count; i++)
                {
                    JackpotNotifyEntries[i].MapData(jackpotData.Results[i]);
                }
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    JackpotNotifyEntries[i].MapData(jackpotData.Results[i]);
                }
            }
        }


        /// <summary>
        /// Both arrows stop at the page bounds, then reload the list type chosen by
        /// _isJackpotNotify for the new page.
        /// </summary>
        void NotifyNext()
        {
            if (_curNotifyPage >= _totalNotifyPage)
            {
                return;
            }
            _curNotifyPage += 1;
            if (_isJackpotNotify)
            {
                GetJackpotNotify(_curNotifyPage);
            }
            else
            {
                GetAccountNotify(_curNotifyPage);
            }
        }

        void NotifyPrev()
        {
            if (_curNotifyPage <= 1)
            {
                return;
            }
            _curNotifyPage -= 1;
            if (_isJackpotNotify)
            {
                GetJackpotNotify(_curNotifyPage);
            }
            else
            {
                GetAccountNotify(_curNotifyPage);
            }
        }

        /// <summary>
        /// Switches to the account-notification tab, clears the rows, shows the loader and fetches
        /// the full list. The page argument only chooses which slice MappDataNotify shows.
        /// </summary>
        void GetAccountNotify(int page = 1)
        {
            InitAllTabButton();
            PanelJackpot.SetActive(false);
            PanelSlot.SetActive(true);
            ClearNotify();
            NotifyLoading.SetActive(true);
            BtnTabSlot.interactable = false;
            _curNotifyPage = page;
            TxtNumPage.text = _curNotifyPage + "";
            GameManager.Instance.Connector.GetNotifyTour((data) =>
            {
                MappDataNotify(data, page);
            });
        }

        void GetJackpotNotify(int page = 1)
        {
            InitAllTabButton();
            PanelJackpot.SetActive(true);
            PanelSlot.SetActive(false);
            ClearJackpotNotify();
            NotifyLoading.SetActive(true);
            BtnTabJackpot.interactable = false;
            _curNotifyPage = page;
            TxtNumPage.text = _curNotifyPage + "";
            // Requests the page being shown.
            GameManager.Instance.Connector.GetHistoryJackpotTour(page, MappDataJackpotNotify);
        }

        /// <summary>
        /// Re-enables the jackpot and slot tabs and keeps the poker tab off. Callers then disable
        /// the tab they are opening so that it reads as selected.
        /// </summary>
        void InitAllTabButton()
        {
            BtnTabJackpot.interactable = true;
            BtnTabPoker.interactable = false;
            BtnTabSlot.interactable = true;
        }
        #endregion
        /// <summary>
        /// Clears the game tab highlights and disables this object, which runs OnDisable and stops
        /// polling. It then marks the user as having no game chosen.
        /// </summary>
        void Close()
        {
            DisableButtonGame();
            gameObject.SetActive(false);
            GameManager.Instance.UserState = GameManager.EUserState.NotChooseGame;
        }

        /// <summary>
        /// Counts down a local copy of the seconds, once per second: 3 shows 3, 2 and 1, then ends
        /// with 1 on screen. It stops through _coroutine when the dialog closes or another room
        /// opens.
        /// </summary>
        IEnumerator CountDown(long time)
        {
            while (time > 0)
            {
                TxtTime.text = "Thời gian chơi: <color=#FFCD00FF>" + Utils.SecondToDateTime(time) + "</color>";
                time--;
                yield return new WaitForSeconds(1); //kích hoạt lại coroutine sau 1 s
            }
        }

        IEnumerator AutoSwitchGame()
        {
            yield return 0;
        }
        #region update fund

        /// <summary>
        /// Computes the five multiplayer prizes as the pool (players × room fee) times each rate in
        /// the config for that player count. Example: 5 players in Room2 give 250000 and key 3, so
        /// a rate of 0.4 yields 100000. One player or fewer gives five zeros, which MapInfoDialog
        /// replaces with the defaults.
        /// </summary>
        public void UpdateListPrize(int numPlayer, ETourType room)
        {
            _listPrize = new List<long>();
            // The long fee widens numPlayer to long, so the product is computed without int
            // overflow.
            long valueSum = numPlayer * ConvertRoomFee(room);
            long key = ConvertNumPlayerToKey(numPlayer);
            if (numPlayer <= 1)
            {
                _listPrize.Add(0);
                _listPrize.Add(0);
                _listPrize.Add(0);
                _listPrize.Add(0);
                _listPrize.Add(0);
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    float itemTemp = valueSum * float.Parse(GameManager.GameConfig.TournamentConfigs[key].RatePrizes[i], CultureInfo.InvariantCulture);
                    _listPrize.Add((long)itemTemp);
                }
            }
        }
        /// <summary>
        /// Multiplier for the default prizes; 1, 5 and 10 follow the 10000 : 50000 : 100000 fee
        /// ratio of ConvertRoomFee, and any other room gives 0.
        /// </summary>
        int ConvertListDefaultPrize(ETourType room)
        {
            switch (room)
            {
                case ETourType.Room1:
                    return 1;
                case ETourType.Room2:
                    return 5;
                case ETourType.Room3:
                    return 10;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Reverse of ConvertRoomFee; any other fee counts as Room1.
        /// </summary>
        ETourType ConvertBetToRoom(long betValue)
        {
            switch (betValue)
            {
                case 10000:
                    return ETourType.Room1;
                case 50000:
                    return ETourType.Room2;
                case 100000:
                    return ETourType.Room3;
                default:
                    return ETourType.Room1;
            }
        }
        /// <summary>
        /// Maps a player count to a TournamentConfigs key: 2 → 2, 3–6 → 3, 7–10 → 4, then one key
        /// per block of ten up to 191–200 → 23. Zero, one, negatives and counts above 200 fall
        /// through to 1; for example, 45 players give 8 and 201 give 1.
        /// </summary>
        long ConvertNumPlayerToKey(long numberPlayer)
        {
            if (numberPlayer == 2)
            {
                return 2;
            }

            if (numberPlayer >= 3 && numberPlayer <= 6)
            {
                return 3;
            }

            if (numberPlayer >= 7 && numberPlayer <= 10)
            {
                return 4;
            }

            if (numberPlayer >= 11 && numberPlayer <= 20)
            {
                return 5;
            }

            if (numberPlayer >= 21 && numberPlayer <= 30)
            {
                return 6;
            }

            if (numberPlayer >= 31 && numberPlayer <= 40)
            {
                return 7;
            }

            if (numberPlayer >= 41 && numberPlayer <= 50)
            {
                return 8;
            }

            if (numberPlayer >= 51 && numberPlayer <= 60)
            {
                return 9;
            }

            if (numberPlayer >= 61 && numberPlayer <= 70)
            {
                return 10;
            }

            if (numberPlayer >= 71 && numberPlayer <= 80)
            {
                return 11;
            }

            if (numberPlayer >= 81 && numberPlayer <= 90)
            {
                return 12;
            }

            if (numberPlayer >= 91 && numberPlayer <= 100)
            {
                return 13;
            }

            if (numberPlayer >= 101 && numberPlayer <= 110)
            {
                return 14;
            }

            if (numberPlayer >= 111 && numberPlayer <= 120)
            {
                return 15;
            }

            if (numberPlayer >= 121 && numberPlayer <= 130)
            {
                return 16;
            }

            if (numberPlayer >= 131 && numberPlayer <= 140)
            {
                return 17;
            }

            if (numberPlayer >= 141 && numberPlayer <= 150)
            {
                return 18;
            }

            if (numberPlayer >= 151 && numberPlayer <= 160)
            {
                return 19;
            }

            if (numberPlayer >= 161 && numberPlayer <= 170)
            {
                return 20;
            }

            if (numberPlayer >= 171 && numberPlayer <= 180)
            {
                return 21;
            }

            if (numberPlayer >= 181 && numberPlayer <= 190)
            {
                return 22;
            }

            if (numberPlayer >= 191 && numberPlayer <= 200)
            {
                return 23;
            }
            return 1;
        }
        #endregion
    }
}
