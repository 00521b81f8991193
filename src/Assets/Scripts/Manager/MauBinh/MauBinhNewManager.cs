/*
 * Runs the client side of a four-seat, 13-card table. It takes hub notifications for joining,
 * starting, dealing, showing results and leaving, and turns them into seat updates, card
 * animations and messages. The local player reorders their 13 cards in a zoom panel, and every new
 * order is sent through Hub.CheckChi for evaluation. Session, _myPlayer, MyCards and _cardValues
 * are shared by all handlers. Start must run first to build the position tables and hand this
 * object to the hub, and JoinGame must run before the other notifications, because they read
 * _accountInfo, Session and _myPlayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.Lobby;
using Assets.Scripts.Model.CardGameJackpot;
using Assets.Scripts.Model.MauBinh;
using Assets.Scripts.Server;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.MauBinh
{
    /// <summary>
    /// One scene-level instance reached through BSingleton; the public fields are Unity inspector
    /// references, and every other player-facing view is delegated to the four MauBinhPlayerManager
    /// seats.
    /// </summary>
    public class MauBinhNewManager : BSingleton<MauBinhNewManager>
    {
        [Header("Account")] public GameObject PanelGame;
        public GameObject PanelPlayers;
        public GameObject CardTemp;

        public GameObject PanelMyPlayerCard;

        [Header("Script")]
        public MauBinhHub Hub;

        /// <summary>
        /// Rebuilt in Start by ConvertCardSprites and indexed directly by Card.OrdinalValue, so it
        /// must hold one sprite per ordinal value the server can send.
        /// </summary>
        public List<Sprite> CardSprites;
        public List<Sprite> TempCardSprites;
        public Sprite CardHide;
        public static readonly string SHOWCOLOR = "FFFFFF";
        public static readonly string HIDECOLOR = "6B6B6BFF";

        [Header("UI")]
        public List<Image> ZoomCards;
        public Button BtnBack;
        public Button BtnDone;
        public Button BtnChangeChi;
        public Button BtnReSort;
        /// <summary>
        /// Index 0 is always the local player; indices 1 to 3 are the other seats, counted around
        /// the table from the local seat by ConvertPosFromServer.
        /// </summary>
        public List<MauBinhPlayerManager> PlayerManagers;

        public FlashMessageManager FlashMessage;
        public FlashMessageManager NotifyMessage;
        /// <summary>
        /// The local player's cards in arrangement order; MoveCard swaps its entries in place,
        /// while UpdateCardValues replaces it with the list the server sent.
        /// </summary>
        public List<Card> MyCards;
        public Text TxtCountDown;

        #region Parameters
        /// <summary>
        /// Ordinal values of MyCards in the same order; BtnDone sends it to Hub.KetThuc and
        /// ChangeChi slices it, but it is only refreshed by UpdateCardValues.
        /// </summary>
        private List<int> _cardValues;
        public GameSession Session;
        public TimerGame Timer;
        /// <summary>
        /// Gate for ShowPanelCardZoom: set true by Start and StartGame, set false once HaBai or
        /// ShowAllResult locks the hands.
        /// </summary>
        public bool IsAllowResort;

        /// <summary>
        /// True means the next back press registers a leave; false means it cancels the
        /// registration.
        /// </summary>
        private bool _isLeaveRoom = true;

        private PlayerModel _myPlayer;
        private AccountModel _accountInfo;
        private long _currentBalance;
        private int _minBet;
        /// <summary>
        /// Landing spots for the 13 dealt backs of the local hand, in three rows of 5, 5 and 3.
        /// </summary>
        private List<Vector3> _posHandCards;
        private List<Vector3> _posZoomCards;
        /// <summary>
        /// Hit rectangles of the zoom slots, 112 wide and 150 tall, used by EndSelected and
        /// MoveCard to find and reach a drop target.
        /// </summary>
        private Dictionary<int, Posistion> _zoomCardPosition;
        /// <summary>
        /// Handle of the running IeCountDown, or null when none has been started since the last
        /// reset.
        /// </summary>
        Coroutine _countdown;
        /// <summary>
        /// Seconds left for sorting; seeded from Session.GameLoop.Elapsed and decremented by
        /// IeCountDown.
        /// </summary>
        int _timeCountdown;
        #endregion
        #region effect
        //effect
        public List<GameObject> PoolListCardHide;
        public Image ImgBinhLung;
        public List<Image> ImgRanks;
        public Text TxtMaubinhType;
        public Sprite SprCulu;
        public Sprite SprCuluChiGiua;
        public Sprite SprDoi;
        public Sprite SprMauThau;
        public Sprite SprSam;
        public Sprite SprSamChiCuoi;
        public Sprite SprSanh;
        public Sprite SprThu;
        public Sprite SprThung;
        public Sprite SprThungPhaSanh;
        public Sprite SprTpsLon;
        public Sprite SprTpsChiDau;
        public Sprite SprTpsChiGiua;
        public Sprite SprTuquy;
        public Sprite SprTuquyChidau;
        public Sprite SprTuquyChigiua;

        public Sprite SprBinhLung;
        #endregion
        // Use this for initialization
        void Start()
        {
            //Init Card and Config
            _posHandCards = new List<Vector3>()
            {
                new Vector3(-184.7f, -192.8f, 0),
                new Vector3(-160.4f, -186.3f, 0),
                new Vector3(-137.1f, -186.4f, 0),
                new Vector3(-110.1f, -188.3f, 0),
                new Vector3(-88.7f, -193.9f, 0),
                new Vector3(-184.7f, -134.2f, 0),
                new Vector3(-160.4f, -130.5f, 0),
                new Vector3(-137.1f, -128.6f, 0),
                new Vector3(-110.1f, -131.4f, 0),
                new Vector3(-88.7f, -137, 0),
                new Vector3(-160.4f, -76.9f, 0),
                new Vector3(-137.1f, -74.5f, 0),
                new Vector3(-110.1f, -77.7f, 0),
            };

            // Rows sit at y = -268, -67 and 137, with columns 132 units apart starting at x =
            // -249.
            _posZoomCards = new List<Vector3>()
            {
                new Vector3(-249f, -268f, 0),
                new Vector3(-117, -268, 0),
                new Vector3(15, -268, 0),
                new Vector3(147, -268, 0),
                new Vector3(279, -268, 0),
                new Vector3(-249, -67, 0),
                new Vector3(-117, -67, 0),
                new Vector3(15, -67, 0),
                new Vector3(147, -67, 0),
                new Vector3(279, -67, 0),
                new Vector3(-249, 137, 0),
                new Vector3(-117, 137, 0),
                new Vector3(15, 137, 0),
            };

            // Built from the ZoomCards' positions as they stand at Start, before InitZoomCard
            // moves any of them.
            _zoomCardPosition = GetLocalPosition();
            // Replaces the inspector list with the reordered one, so TempCardSprites must already
            // be filled.
            CardSprites = ConvertCardSprites();
            // The arguments 9, "Canvas" and SLOT are passed through as they are to the quick-link
            // loader.
            BDontDestroySingleton<QuickLinkLoader>.Instance.InitQuickLink(9, "Canvas", LIST_JACKPOT_TYPE.SLOT);

            //HUB
            Hub = (MauBinhHub)BDontDestroySingleton<GameManager>.Instance.CurGameHub;
            // The cast throws InvalidCastException if GameManager holds a hub of another type;
            // Init runs before ClientListener hands this object to the hub.
            Hub.Init();
            Hub.ClientListener(this);

            //new Farlist
            MyCards = new List<Card>();
            // Starts empty; GetCardHide fills it on demand as animations need more card backs.
            PoolListCardHide = new List<GameObject>();

            //init event
            BtnBack.onClick.AddListener(RegisterLeaveRoom);
            // Sends the arrangement as it was last stored by UpdateCardValues, not the live
            // MyCards list.
            BtnDone.onClick.AddListener(() => { Hub.KetThuc(_cardValues); });
            // Reopens the sorting panel; it does nothing once IsAllowResort is false.
            BtnReSort.onClick.AddListener(ShowPanelCardZoom);
            BtnChangeChi.onClick.AddListener(ChangeChi);
            // The lobby opens on COIN when the NORMELOR balance is 1000 or less.
            ChooseRoomManager.Instance.Init(BDontDestroySingleton<GameManager>.Instance.CurGame,
                BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance <= 1000 ? GameManager.EMoneyType.COIN : GameManager.EMoneyType.NORMELOR);

            HeaderManager.Instance.Show();
            // The table stays hidden until JoinGame opens it.
            PanelGame.SetActive(false);
            IsAllowResort = true;
        }

        /// <summary>
        /// Reads only the first ';'-separated record, in the form "accountId,username,value"; for
        /// example "12,abc,5000" makes the seat with AccountId 12 show 5000. A record without
        /// exactly three fields is ignored, and long.Parse throws FormatException on non-numeric
        /// text.
        /// </summary>
        public void ShowWinJacpot(string jackpotMessage)
        {
            var lstMessage = new List<string>(jackpotMessage.Split(';'));
            if (lstMessage.Count == 0)
                return;
            var arrValues = new List<string>(lstMessage[0].Split(','));
            if (arrValues.Count != 3)
                return;
            var jacpot = new Jackpot()
            {
                AccountId = long.Parse(arrValues[0]),
                Username = arrValues[1],
                JackpotValue = long.Parse(arrValues[2])
            };

            // Stops at the first matching seat; if no seat holds that account, nothing is shown.
            foreach (var p in PlayerManagers)
            {
                if (p.AccountId == jacpot.AccountId)
                {
                    p.ShowWinJackpot(jacpot.JackpotValue);
                    break;
                }
            }
        }

        /// <summary>
        /// Moves the zoom cards at indices 0 through 11 back to their slots from _posZoomCards,
        /// undoing any drag offsets.
        /// </summary>
        private void InitZoomCard()
        {
            for (int i = 0; i < 12; i++)
            {
                ZoomCards[i].gameObject.transform.localPosition = _posZoomCards[i];
            }
        }

        /// <summary>
        /// Resets every seat and pooled back, then rebuilds the room header and seats from Session.
        /// It needs Session, _accountInfo and _myPlayer set beforehand, as JoinGame does, because
        /// MappingPlayer seats others relative to _myPlayer.Position.
        /// </summary>
        private void Init()
        {
            foreach (var player in PlayerManagers)
            {
                player.Init();
            }

            foreach (var obj in PoolListCardHide)
            {
                obj.SetActive(false);
            }

            _cardValues = new List<int>();
            MappingRoomInfo();
            MappingPlayer(Session.Players);
            DisableAllButton();

            // Non-playing local players get a waiting text; with a single player the table is
            // reported as short of players, otherwise the text depends on whether a round is
            // running.
            if (_myPlayer.Status != PlayerStatus.PLAYING)
            {
                NotifyMessage.Hide();
                if (Session.CountPlayers == 1)
                {
                    FlashMessage.ShowMessage("Bàn chơi không đủ người. Xin vui lòng đợi", 3);
                }
                else
                {
                    FlashMessage.ShowMessage(Session.IsPlaying ? ("Ván chơi đang diễn ra, vui lòng đợi ván sau") : "CHỜ VÁN MỚI", 3);
                }
            }
        }

        private void MappingRoomInfo()
        {
            // The money type picks the "Vip" or "Thường" prefix, e.g. NORMELOR and name "5" give
            // "Bàn Vip: 5".
            var roomName = "Bàn " + (Session.MoneyType == MoneyType.NORMELOR ? "Vip: " : "Thường: ") + Session.Name;
            var betInfo = "Mệnh giá: " + Utils.NumberGroup(_minBet);
            var sessionLoopId = "#" + Session.CurrentGameLoopId;
            BSingleton<CardGameBackgroundManager>.Instance.MappingRoomInfo(roomName, betInfo, sessionLoopId, string.Empty);
        }

        /// <summary>
        /// Dictionary order is not guaranteed, so seats of other players rely on _myPlayer having
        /// been set before the loop rather than on the local entry coming first.
        /// </summary>
        private void MappingPlayer(Dictionary<long, PlayerModel> playerModels)
        {
            foreach (var player in playerModels)
            {
                var account = player.Value.Account;
                if (player.Key == _accountInfo.AccountID)
                {
                    _myPlayer = player.Value;
                    // Keeps the local balance in the currency of this table, NORMELOR or COIN.
                    _currentBalance = (Session.MoneyType == MoneyType.NORMELOR) ? _myPlayer.Account.NormelorBalance : _myPlayer.Account.CoinBalance;
                    PlayerManagers[0].SetPlayerInfo(account.AccountID, account.NickName, _currentBalance, account.AvatarID);

                    //render something here, triggerd by Account Status
                    if (player.Value.Status == PlayerStatus.PLAYING)
                    {
                        // The sorting countdown resumes from the server's value when joining
                        // mid-round.
                        _timeCountdown = Session.GameLoop.Elapsed;
                        PlayerManagers[0].ShowCard(Session.GameSessionStep);
                        // Asks the hub to evaluate the cards already dealt, so a rejoining player
                        // sees their current arrangement.
                        CallCheckChi(player.Value.BaiRac);
                    }

                    // Viewers are dimmed, and players are shown normally.
                    PlayerManagers[0].BlearPlayer(player.Value.Status == PlayerStatus.VIEWER);
                }
                else
                {
                    //cal pos here
                    int serverPos = ConvertPosFromServer(player.Value.Position, _myPlayer.Position);
                    PlayerManagers[serverPos].SetPlayerInfo(account.AccountID, account.NickName, (Session.MoneyType == MoneyType.NORMELOR) ? account.NormelorBalance : account.CoinBalance, account.AvatarID);
                    PlayerManagers[serverPos].BlearPlayer(player.Value.Status == PlayerStatus.VIEWER);
                    //each player
                    //handle ready, status hand card
                    if (player.Value.Status == PlayerStatus.PLAYING)
                    {
                        PlayerManagers[serverPos].ShowCardHide();
                    }

                    // Past step 1, the cards of other playing seats are shown as well as their
                    // backs.
                    if (Session.GameSessionStep > 1 && player.Value.Status == PlayerStatus.PLAYING)
                    {
                        PlayerManagers[serverPos].ShowCard(Session.GameSessionStep);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes only names, balances and avatars; card state is left to the callers, such as
        /// StartGame, which has just reset the seats.
        /// </summary>
        private void RenderPlayer(Dictionary<long, PlayerModel> playerModels)
        {
            foreach (var player in playerModels)
            {
                var account = player.Value.Account;
                if (player.Key == _myPlayer.AccountId)
                {
                    PlayerManagers[0].SetPlayerInfo(account.AccountID, account.NickName, (Session.MoneyType == MoneyType.NORMELOR) ? account.NormelorBalance : account.CoinBalance, account.AvatarID);
                }
                else
                {
                    //cal pos here
                    int serverPos = ConvertPosFromServer(player.Value.Position, _myPlayer.Position);
                    PlayerManagers[serverPos].SetPlayerInfo(account.AccountID, account.NickName, (Session.MoneyType == MoneyType.NORMELOR) ? account.NormelorBalance : account.CoinBalance, account.AvatarID);
                }
            }
        }

        /// <summary>
        /// Shows the timer on the seat holding accountId and hides it on every other seat; an
        /// accountId of 0 or less hides it on every seat.
        /// </summary>
        private void ShowTimer(long accountId, int timer)
        {
            foreach (var p in PlayerManagers)
            {
                if (p.AccountId == accountId && accountId > 0)
                {
                    p.ShowTimer(timer);
                }
                else
                {
                    p.HideTimer();
                }
            }
        }



        /// <summary>
        /// Deal animation. Other seats are animated in parallel without waiting, and the local hand
        /// is awaited, flipped and then opened in the zoom panel after 1.5 s. Finally the current
        /// _cardValues go to the hub for evaluation.
        /// </summary>
        public IEnumerator ChiaBai(Dictionary<long, PlayerModel> players)
        {
            BSingleton<CardGameBackgroundManager>.Instance.OnInvite();
            // StartGame's code after StartCoroutine runs during this pause, so seats are reset
            // before any card moves.
            yield return new WaitForSeconds(0.2f);
            ////// Chia Cho Client khac
            foreach (var player in players)
            {
                if (player.Key == _myPlayer.AccountId)
                {
                    continue;
                }
                int serverPos = ConvertPosFromServer(player.Value.Position, _myPlayer.Position);
                // Not yielded, so the three other seats deal at the same time as the local hand.
                StartCoroutine(IeChiaBai(serverPos));
            }

            ////Chia Cho Client hien tai
            foreach (var player in players)
            {
                if (player.Key != _myPlayer.AccountId)
                {
                    continue;
                }

                // Waiting here keeps FlipHandCard from running before the local backs have landed.
                yield return StartCoroutine(IeChiaBai(0));
                PlayerManagers[0].FlipHandCard(player.Value.BaiRac);
                yield return new WaitForSeconds(1.5f);
                // If IsAllowResort was cleared meanwhile, the panel stays closed.
                ShowPanelCardZoom();
            }
            BSingleton<CardGameBackgroundManager>.Instance.OnIdle();
            // Relies on StartGame having filled _cardValues before starting this coroutine.
            Hub.CheckChi(_cardValues);
        }

        /// <summary>
        /// Swaps the first two groups of five: [a0..a12] becomes [a5..a9, a0..a4, a10..a12].
        /// GetRange throws ArgumentException if fewer than 13 values are stored. The button stays
        /// disabled until MapAndHighLightCard runs again with the new arrangement.
        /// </summary>
        public void ChangeChi()
        {
            Utils.Disable(BtnChangeChi);
            var cardTemp = new List<int>();
            cardTemp.AddRange(_cardValues.GetRange(5, 5));
            cardTemp.AddRange(_cardValues.GetRange(0, 5));
            cardTemp.AddRange(_cardValues.GetRange(10, 3));
            CallCheckChi(cardTemp);
        }

        public void ShowPanelCardZoom()
        {
            if (!IsAllowResort)
                return;
            PlayerManagers[0].HideHandCard();
            InitZoomCard();
            PanelMyPlayerCard.SetActive(true);
            MapAndHighLightCard(MyCards);
            // Reopening the panel must not start a second countdown over the same _timeCountdown.
            if (_countdown != null)
                return;
            _countdown = StartCoroutine(IeCountDown());
        }

        /// <summary>
        /// Throws KeyNotFoundException if the session no longer contains the local account.
        /// </summary>
        public void UpdateMyPlayerModel()
        {
            _myPlayer = Session.Players[_myPlayer.AccountId];
        }

        #region Notify

        /// <summary>
        /// Entry point when entering a table. Session, Timer and _myPlayer are assigned before Init
        /// because Init and MappingPlayer read them. With one player or none, no action timer is
        /// started.
        /// </summary>
        public void JoinGame(GameSession session, TimerGame timer)
        {
            Debug.Log(JsonConvert.SerializeObject(session));
            PanelGame.SetActive(true);
            HeaderManager.Instance.Hide();
            ChooseRoomManager.Instance.Hide();
            FlashMessage.Hide();
            BDontDestroySingleton<GameManager>.Instance.Message.Hide();
            // Stops any countdown from a previous table so two loops cannot decrement
            // _timeCountdown.
            if (_countdown != null)
                StopCoroutine(_countdown);
            _countdown = null;
            _accountInfo = BDontDestroySingleton<GameManager>.Instance.AccountInfo;
            Session = session;
            Timer = timer;
            _minBet = Session.MinBet;
            _myPlayer = Session.Players[_accountInfo.AccountID];
            // Stores the minimum bet with the money type cast to byte for use outside this
            // manager.
            BDontDestroySingleton<GameManager>.Instance.CurCardGameMinBet = new CardGameMinBet(Session.MinBet, (byte) Session.MoneyType);
            BSingleton<CardGameBackgroundManager>.Instance.SetBackGround((Session.MoneyType == MoneyType.NORMELOR));
            Init();
            if (Session.CountPlayers <= 1)
            {
                return;
            }
            var listAllowedAction = new List<MauBinhActionName>();

            // Converts the server's integer action ids into MauBinhActionName values.
            foreach (var id in timer.AllowedActions)
            {
                listAllowedAction.Add((MauBinhActionName)id);
            }
            // A timer is shown only when some account holds the turn.
            if (timer.AccountId > 0)
                StartActionTimer(timer.AccountId, timer.TotalTime, listAllowedAction);
        }

        /// <summary>
        /// The seat is reset before it is filled, so leftovers from a previous occupant are
        /// cleared.
        /// </summary>
        public void PlayerJoin(PlayerModel player)
        {
            var account = player.Account;
            int serverPos = ConvertPosFromServer(player.Position, _myPlayer.Position);
            PlayerManagers[serverPos].Init();
            PlayerManagers[serverPos].SetPlayerInfo(account.AccountID, account.NickName, (Session.MoneyType == MoneyType.NORMELOR) ? account.NormelorBalance : account.CoinBalance, account.AvatarID);
            PlayerManagers[serverPos].BlearPlayer((player.Status == PlayerStatus.VIEWER));
        }

        /// <summary>
        /// When the local player leaves, the countdown stops, the table hides and the lobby
        /// returns. _isLeaveRoom is set back to true, so the next back press registers again. When
        /// someone else leaves, only their seat is reset.
        /// </summary>
        public void PlayerLeave(long accountId, string reason)
        {
            if (accountId == _myPlayer.AccountId)
            {
                if (_countdown != null)
                    StopCoroutine(_countdown);
                _countdown = null;
                FlashMessage.Hide();
                NotifyMessage.Hide();
                BDontDestroySingleton<GameManager>.Instance.ShowMessage(reason);
                PanelGame.SetActive(false);
                _isLeaveRoom = true;
                HeaderManager.Instance.Show();
                ChooseRoomManager.Instance.Show();
            }
            else
            {
                foreach (var player in PlayerManagers)
                {
                    if (player.AccountId == accountId)
                    {
                        player.Init();
                        break;
                    }
                }
                // Counts occupied seats, the local one included, so one remaining seat means the
                // local player is alone.
                if (PlayerManagers.Count(x => x.AccountId > 0) <= 1)
                {
                    NotifyMessage.Hide();
                    FlashMessage.ShowMessage("Bàn chơi không đủ người. Xin vui lòng đợi", 3);
                }
            }
        }

        /// <summary>
        /// Status 2 passes true to ShowLeaveRoom for that seat, and any other status passes false.
        /// </summary>
        public void UpdateConnectionStatus(long accountId, int status)
        {
            foreach (var p in PlayerManagers)
            {
                if (p.AccountId == accountId)
                {
                    p.ShowLeaveRoom(status == 2);
                    break;
                }
            }
        }

        /// <summary>
        /// New round. It resets sorting state and the countdown, adopts the new session, and loads
        /// the local cards before starting the deal. It then resets and re-renders the seats, marks
        /// those still sorting and shows the owner's timer.
        /// </summary>
        public void StartGame(GameSession session)
        {
            IsAllowResort = true;
            NotifyMessage.Hide();
            if (_countdown != null)
                StopCoroutine(_countdown);
            _countdown = null;
            MyCards = new List<Card>();
            Session = session;
            _timeCountdown = Session.GameLoop.Elapsed;
            UpdateMyPlayerModel();
            BSingleton<CardGameBackgroundManager>.Instance.MappingRoomInfo(string.Empty, string.Empty, "#" + Session.CurrentGameLoopId, string.Empty);
            // Must run before ChiaBai, which sends _cardValues at its end.
            UpdateCardValues(_myPlayer.BaiRac);
            StartCoroutine(ChiaBai(session.Players));
            foreach (var p in PlayerManagers)
            {
                p.Init();
            }
            RenderPlayer(Session.Players);
            foreach (var p in PlayerManagers)
            {
                // Seats whose account is not in this session are skipped, so empty seats show no
                // sorting mark.
                if (Session.Players.ContainsKey(p.AccountId) && Session.Players[p.AccountId].Status == PlayerStatus.PLAYING)
                {
                    p.ShowSorting();
                }
            }
            // Uses TotalTime from the Timer stored at JoinGame, since StartGame receives none.
            ShowTimer(Session.OwnerId, Timer.TotalTime);

        }

        /// <summary>
        /// Cards are laid down: sorting is locked, buttons are disabled, the zoom panel closes and
        /// every seat's effects are cleared.
        /// </summary>
        public void HaBai(GameSession session)
        {
            Debug.Log("HaBai");
            Session = session;
            UpdateMyPlayerModel();
            IsAllowResort = false;
            DisableAllButton();
            HidePanelZoom();
            _myPlayer = Session.Players[_accountInfo.AccountID];
            foreach (var p in PlayerManagers)
            {
                p.HideAllEffect();
                p.ShowEffectSortCard(false);
            }
        }

        /// <summary>
        /// Disables the buttons and moves the timer to accountId. If START_GAME is among the
        /// allowed actions, the previous results are cleared at once and a new-round message is
        /// shown.
        /// </summary>
        public void StartActionTimer(long accountId, int timer, List<MauBinhActionName> allowedActions)
        {
            DisableAllButton();
            ShowTimer(accountId, timer);
            Debug.Log(JsonConvert.SerializeObject(allowedActions));
            foreach (var id in allowedActions)
            {
                if (id != MauBinhActionName.START_GAME)
                    continue;
                StartCoroutine(HideResult(0));
                FlashMessage.Hide();
                NotifyMessage.ShowMessage("CHỜ VÁN MỚI", 3);
                break;
            }
        }

        /// <summary>
        /// Same lock-down as HaBai, then starts the step-by-step reveal in IeSoChi.
        /// </summary>
        public void ShowAllResult(GameSession session)
        {
            Debug.Log(JsonConvert.SerializeObject(session));
            Session = session;
            UpdateMyPlayerModel();
            IsAllowResort = false;
            DisableAllButton();
            HidePanelZoom();
            _myPlayer = Session.Players[_accountInfo.AccountID];
            foreach (var p in PlayerManagers)
            {
                p.HideAllEffect();
                p.ShowEffectSortCard(false);
            }

            StartCoroutine(IeSoChi());
        }

        public void StopActionTimer()
        {
            foreach (var p in PlayerManagers) p.HideTimer();
        }

        /// <summary>
        /// Server reply for a checked arrangement; replies for other accounts are ignored. The
        /// returned cards become the local arrangement in _myPlayer, the session, MyCards and
        /// _cardValues.
        /// </summary>
        public void CheckSortChi(long accountId, List<string> listResult, List<int> result, int binhlung, List<Card> cardsChanging)
        {
            if (accountId != _myPlayer.AccountId)
                return;
            TxtMaubinhType.text = string.Empty;
            _myPlayer.BaiRac = cardsChanging;
            Session.Players[_myPlayer.AccountId].BaiRac = cardsChanging;
            UpdateCardValues(cardsChanging);
            MapAndHighLightCard(cardsChanging);
            // Fewer than three labels means a single label for the whole hand, shown as text with
            // the rank images hidden; an empty list throws ArgumentOutOfRangeException on the
            // first label.
            if (listResult.Count < 3)
            {
                foreach (var t in ImgRanks)
                    t.gameObject.SetActive(false);
                TxtMaubinhType.text = listResult[0];
            }
            else
            {
                for (int i = 0; i < listResult.Count; i++)
                {
                    // ImgRanks needs at least as many images as labels; a label with no matching
                    // sprite hides its image.
                    ImgRanks[i].gameObject.SetActive((ConvertSpriteRank(listResult[i]) != null));
                    ImgRanks[i].sprite = ConvertSpriteRank(listResult[i]);
                    ImgRanks[i].SetNativeSize();
                    // Places each image half its native width right of x = -296; e.g. a 200-wide
                    // image gets x = -196.
                    ImgRanks[i].transform.localPosition = new Vector3(-296 + ImgRanks[i].rectTransform.sizeDelta.x / 2, ImgRanks[i].transform.localPosition.y, 0);
                }
            }

            // When the hand is binh lung, only the marker is shown and the type text is cleared.
            ImgBinhLung.gameObject.SetActive(binhlung == 1);
            if (binhlung == 1)
            {
                TxtMaubinhType.text = string.Empty;
            }
        }

        /// <summary>
        /// Refreshes the session and marks the seat of accountId as ready.
        /// </summary>
        public void KetThuc(long accountId, GameSession session)
        {
            Session = session;
            UpdateMyPlayerModel();
            //Render
            foreach (var p in PlayerManagers)
            {
                if (p.AccountId == accountId)
                {
                    p.ShowReady();
                }
            }
        }

        public void UpdateGameSession(long accountId, GameSession session)
        {
            Debug.Log("UpdateGameSession");
            Session = session;
            _myPlayer = Session.Players[_accountInfo.AccountID];
        }

        public void UpdateAccount(AccountModel account)
        {
            Debug.Log("UpdateAccount " + JsonConvert.SerializeObject(account));
        }

        public void Message(string message, int code)
        {
            FlashMessage.ShowMessage(message, 5);
        }

        /// <summary>
        /// A message containing "__&lt;emoticon&gt;" is shown as an emotion with that marker
        /// removed; anything else is shown as a chat bubble on the sender's seat.
        /// </summary>
        public void ReceiveMessage(int accountId, string accountName, string message)
        {
            foreach (var p in PlayerManagers)
            {
                if (p.AccountId != accountId)
                    continue;
                if (message.Contains("__<emoticon>"))
                {
                    p.ShowEmotion(message.Replace("__<emoticon>", string.Empty));
                }
                else
                {
                    p.ShowMessage(message);
                }
                break;
            }
        }

        public void Error(string message, int par1, int par2)
        {
            FlashMessage.ShowMessage(message, 3);
        }

        public void StopHub(string message)
        {
            BDontDestroySingleton<GameManager>.Instance.StopGame(message);
        }

        public void ForceLogout(string message)
        {
            BDontDestroySingleton<GameManager>.Instance.ForceLogout(message);
        }
        #endregion

        /// <summary>
        /// Picks how many reveal steps to play. The default is 4, 5 when SapBaChi is set, and 1
        /// when MauBinhToiTrang is 2 or more or when at least all but one active player have binh
        /// lung. Later checks override earlier ones.
        /// </summary>
        private IEnumerator IeSoChi()
        {
            var numberLevel = 4;
            if (Session.GameLoop.SapBaChi)
            {
                numberLevel = 5;
            }
            if (Session.GameLoop.MauBinhToiTrang >= 2)
            {
                numberLevel = 1;
            }

            //this is case binh lung
            if (Session.GameLoop.BinhLung >= (Session.CountActivePlayer - 1))
            {
                numberLevel = 1;
            }
            //this is case chi 1 chi, bth
            if (numberLevel == 1)
            {
                //Khong so chi
                foreach (var p in PlayerManagers)
                {
                    if (Session.Players.ContainsKey(p.AccountId) && Session.Players[p.AccountId].Status == PlayerStatus.PLAYING)
                    {
                        // With a single step, results go straight to the playing seats and are
                        // cleared after 5 s.
                        p.ShowResult(Session);
                    }
                }
                StartCoroutine(HideResult(5));
            }
            else
            {
                // Each step lasts 2n - 1 seconds for n active players; 4 players give 7 s per
                // step, so 4 steps take 28 s before the final 3 s clear.
                var timeout = Session.CountActivePlayer * 2 - 1;
                for (int i = 0; i < numberLevel; i++)
                {
                    ShowResultChi(i);
                    ShowTimer(Session.OwnerId, Convert.ToInt32(timeout));
                    yield return new WaitForSeconds(timeout);
                }
                StartCoroutine(HideResult(3f));
            }
        }

        /// <summary>
        /// Shows one reveal step, where chi counts from 0. Steps 0 to 2 read "Chi 1" to "Chi 3".
        /// Step 3 reads "so ba chi" when SapBaChi is set, and "Kết Quả" otherwise; step 4 always
        /// reads "Kết Quả". Only results whose Index equals chi + 1 are used.
        /// </summary>
        private void ShowResultChi(int chi)
        {
            var chiName = "Chi " + (chi + 1);
            chiName = (chi < 3) ? chiName : (chi == 3 && Session.GameLoop.SapBaChi) ? "so ba chi" : "Kết Quả";
            FlashMessage.Hide();
            NotifyMessage.ShowMessage(chiName.ToUpper(), 3);
            var currentBx = new List<MauBinhResult>();
            foreach (var sr in Session.GameLoop.SessionResult.MauBinhResultList)
            {
                if (sr.Index != chi + 1)
                    continue;
                currentBx.Add(sr);
            }

            var currentResults = new List<MauBinhResult>();
            foreach (var player in PlayerManagers)
            {
                // Every occupied seat must be in Session.Players, otherwise the lookup throws
                // KeyNotFoundException.
                if (player.AccountId <= 0 || Session.Players[player.AccountId].Status != PlayerStatus.PLAYING)
                    continue;
                // From step 3 on, a seat either plays the SapBaChi comparison or shows its full
                // result.
                if (chi >= 3)
                {
                    if (Session.GameLoop.SapBaChi && chi == 3)
                    {
                        //so 3 chi o doan nay
                        player.PlayerSoChi(chi, currentResults);
                    }
                    else
                    {
                        player.ShowResult(Session);
                    }
                    continue;
                }
                // Binh lung hands are revealed and dimmed on the first step only, and take no part
                // in per-chi comparison.
                if (Session.Players[player.AccountId].BinhLung)
                {
                    if (chi == 0)
                    {
                        player.ShowBinhLung(Session.Players[player.AccountId].Money);
                        player.MapHandCard(Session.Players[player.AccountId].BaiRac);
                        player.BlearPlayer(true);
                    }
                    continue;
                }
                // Special hands, with MauBinhToiTrang of 10 or more, are shown on the first step
                // and left undimmed.
                if ((int)Session.Players[player.AccountId].MauBinhToiTrang >= 10)
                {
                    if (chi == 0)
                    {
                        player.ShowMauBinhEffect(Session.Players[player.AccountId].MauBinhToiTrang);
                        player.MapHandCard(Session.Players[player.AccountId].BaiRac);
                        player.BlearPlayer(false);
                    }
                    continue;
                }
                currentResults = currentBx.FindAll(x => x.AccountId == player.AccountId);
                // Orders the player's results for this chi with MauBinhResult's default comparison
                // before handing them to the seat.
                currentResults.Sort();
                player.PlayerSoChi(chi, currentResults);
            }
        }

        /// <summary>
        /// Closing the panel writes the current MyCards back onto the local hand, but only for a
        /// playing local player.
        /// </summary>
        public void HidePanelZoom()
        {
            PanelMyPlayerCard.SetActive(false);
            DisableAllButton();
            if (_myPlayer.Status == PlayerStatus.PLAYING)
            {
                PlayerManagers[0].MapHandCard(MyCards);
            }
        }

        /// <summary>
        /// Sends ordinal values in arrangement order, the form Hub.CheckChi expects.
        /// </summary>
        public void CallCheckChi(List<Card> cards)
        {
            var cardOrd = new List<int>();
            foreach (var c in cards)
            {
                cardOrd.Add(c.OrdinalValue);
            }
            Hub.CheckChi(cardOrd);
        }

        public void CallCheckChi(List<int> cardOrd)
        {
            Hub.CheckChi(cardOrd);
        }

        /// <summary>
        /// Requires at least 13 cards. Highlighted cards are drawn at full colour and the others at
        /// 40% grey. Done and ChangeChi are enabled again here, after ChangeChi or a drag disabled
        /// them.
        /// </summary>
        public void MapAndHighLightCard(List<Card> cards)
        {
            for (int i = 0; i < 13; i++)
            {
                ZoomCards[i].gameObject.SetActive(true);
                ZoomCards[i].sprite = CardSprites[cards[i].OrdinalValue];
                if (cards[i].HighLight)
                {
                    ZoomCards[i].color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    ZoomCards[i].color = new Color(0.4f, 0.4f, 0.4f, 1f);
                }
            }
            Utils.Enable(BtnDone);
            Utils.Enable(BtnChangeChi);
        }

        /// <summary>
        /// Keeps MyCards and _cardValues describing the same arrangement; MyCards refers to the
        /// passed list itself, so later swaps in MoveCard edit that list.
        /// </summary>
        void UpdateCardValues(List<Card> cards)
        {
            var ids = new List<int>();
            foreach (var c in cards)
            {
                ids.Add(c.OrdinalValue);
            }
            _cardValues = ids;
            MyCards = cards;
        }

        /// <summary>
        /// Waits the given seconds, then clears effects and hand cards on every seat.
        /// </summary>
        public IEnumerator HideResult(float timer)
        {
            yield return new WaitForSeconds(timer);
            foreach (var p in PlayerManagers)
            {
                p.HideAllEffect();
                p.HideHandCard();

            }
        }

        /// <summary>
        /// Sets the flag and then toggles, so passing true registers a leave and false cancels one.
        /// </summary>
        void RegisterLeaveRoom(bool isLeave)
        {
            _isLeaveRoom = isLeave;
            RegisterLeaveRoom();
        }

        /// <summary>
        /// Toggles the leave registration. The flag flips right away, whatever the LeaveGame
        /// callback later reports, and the confirmation text appears only on success.
        /// </summary>
        public void RegisterLeaveRoom()
        {
            if (_isLeaveRoom)
            {
                Hub.LeaveGame(isSuccess =>
                {
                    if (isSuccess)
                    {
                        FlashMessage.ShowMessage("Bạn đã đăng kí rời bàn. Ấn quay lại để hủy đăng kí", 5);
                    }
                });
                _isLeaveRoom = false;
            }
            else
            {
                Hub.UnregisterLeaveRoom();
                _isLeaveRoom = true;
            }
        }

        #region Coroutine

        /// <summary>
        /// Dealing for one relative seat. Seat 0 runs the full local hand animation; seats 1 to 3
        /// send 13 backs, 0.05 s apart, to a fixed target and then show their hidden cards.
        /// </summary>
        public IEnumerator IeChiaBai(int pos)
        {
            switch (pos)
            {
                case 0:
                    yield return StartCoroutine(IeMoveMyCard());
                    break;
                case 1:
                    for (var i = 0; i < 13; i++)
                    {
                        StartCoroutine(IeMoveNDestroy(new Vector3(430, -50f, 0f)));
                        yield return new WaitForSeconds(0.05f);
                    }
                    break;
                case 2:
                    for (var i = 0; i < 13; i++)
                    {
                        StartCoroutine(IeMoveNDestroy(new Vector3(214, 170f, 0f)));
                        yield return new WaitForSeconds(0.05f);
                    }
                    break;
                case 3:
                    for (var i = 0; i < 13; i++)
                    {
                        StartCoroutine(IeMoveNDestroy(new Vector3(-426, 33f, 0f)));
                        yield return new WaitForSeconds(0.05f);
                    }
                    break;
            }
            if (pos != 0)
            {
                PlayerManagers[pos].ShowCardHide();
            }
            // Yields one more frame before the coroutine ends.
            yield return 0;
        }
        /// <summary>
        /// Each back starts at (0, 157) and scales from 0.6 to 0.7 over 0.4 s while moving 0.5 s.
        /// It is deactivated on arrival, which returns it to the pool.
        /// </summary>
        public IEnumerator IeMoveNDestroy(Vector3 pos)
        {
            var tempObj = GetCardHide();
            var rectTemp = tempObj.transform;
            rectTemp.SetParent(PanelPlayers.transform);
            rectTemp.localPosition = new Vector3(0f, 157f, 0);
            rectTemp.localScale = new Vector3(.6f, .6f, .6f);
            rectTemp.eulerAngles = new Vector3(0f, 0f, 0f);
            // Activating before the first yield keeps concurrent calls from receiving the same
            // pooled object.
            tempObj.SetActive(true);
            rectTemp.DOScale(new Vector3(.7f, .7f, .7f), .4f);
            yield return rectTemp.DOLocalMove(pos, 0.5f).WaitForCompletion();
            tempObj.SetActive(false);
        }

        /// <summary>
        /// Takes 13 pooled backs, waits 0.5 s, then fans them into rows of 5, 5 and 3, one card
        /// every 0.03 s. Rows of five tilt 20, 10, 0, -10 and -20 degrees, and the last row tilts
        /// 10, 0 and -10. After 0.4 s the seat shows its own hidden hand and the backs return to
        /// the pool.
        /// </summary>
        public IEnumerator IeMoveMyCard()
        {
            var objList = new List<GameObject>();
            for (int i = 0; i < 13; i++)
            {
                var tempObj = GetCardHide();
                var rectTemp = tempObj.transform;
                rectTemp.SetParent(PanelPlayers.transform);
                rectTemp.localPosition = new Vector3(0f, 157f, 0);
                rectTemp.localScale = new Vector3(.6f, .6f, 1f);
                rectTemp.localEulerAngles = new Vector3(0f, 0f, 0f);
                // Activating here makes the next GetCardHide call pick a different object.
                tempObj.SetActive(true);
                objList.Add(tempObj);
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < 5; i++)
            {
                objList[i].transform.DOLocalMove(_posHandCards[i], 0.2f);
                objList[i].transform.DOScale(new Vector3(.75f, .75f, 1f), .2f);
                objList[i].transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, 0f, 20 - 10 * (i))), 0.2f);
                yield return new WaitForSeconds(0.03f);
            }
            for (int i = 5; i < 10; i++)
            {
                objList[i].transform.DOLocalMove(_posHandCards[i], 0.2f);
                objList[i].transform.DOScale(new Vector3(.75f, .75f, 1f), .2f);
                objList[i].transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, 0f, 20 - 10 * (i - 5))), 0.2f);
                yield return new WaitForSeconds(0.03f);
            }
            for (int i = 10; i < 13; i++)
            {
                objList[i].transform.DOLocalMove(_posHandCards[i], 0.2f);
                objList[i].transform.DOScale(new Vector3(.75f, .75f, 1f), .2f);
                objList[i].transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, 0f, 10 - 10 * (i - 10))), 0.2f);
                yield return new WaitForSeconds(0.03f);
            }
            yield return new WaitForSeconds(0.4f);
            PlayerManagers[0].ShowCardHide();
            foreach (var obj in objList)
            {
                obj.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the first inactive pooled back, or instantiates an inactive copy of CardTemp and
        /// pools it. A caller must activate the result before asking again, or it will get the same
        /// object.
        /// </summary>
        public GameObject GetCardHide()
        {
            for (var i = 0; i < PoolListCardHide.Count; i++)
            {
                if (PoolListCardHide[i].activeSelf)
                    continue;
                return PoolListCardHide[i];
            }
            var newObj = Instantiate(CardTemp);
            newObj.SetActive(false);
            PoolListCardHide.Add(newObj);
            return newObj;
        }

        #endregion

        /// <summary>
        /// Reorders sprites per block of 13: each block's last sprite comes first, followed by its
        /// first 12. Suit 0 yields indices 12, 0..11 and suit 1 yields 25, 13..24. TempCardSprites
        /// needs at least 52 entries.
        /// </summary>
        private List<Sprite> ConvertCardSprites()
        {
            List<Sprite> lstCardSprites = new List<Sprite>();

            for (int suit = 0; suit < 4; suit++)
            {
                lstCardSprites.Add(TempCardSprites[((suit + 1) * 13) - 1]);

                for (int i = 0; i < 12; i++)
                {
                    lstCardSprites.Add(TempCardSprites[(suit * 13) + i]);
                }
            }

            return lstCardSprites;
        }

        /// <summary>
        /// Turns a server seat into a seat relative to the local one at a four-seat table. With
        /// myPos 2, seat 3 maps to 1, seat 0 to 2 and seat 1 to 3. An equal seat returns pos
        /// itself.
        /// </summary>
        private int ConvertPosFromServer(int pos, int myPos)
        {
            if (pos > myPos)
                return pos - myPos;
            if (pos < myPos)
                return 4 + pos - myPos;
            return pos;
        }


        public void DisableAllButton()
        {
            Utils.Disable(BtnChangeChi);
            Utils.Disable(BtnDone);
            Utils.Disable(BtnReSort);
        }

        /// <summary>
        /// Turns the card edge-on over 0.5 s, swaps in the face sprite, then turns it back, keeping
        /// its z tilt throughout.
        /// </summary>
        public IEnumerator FlipCard(Image imgCard, Card card)
        {
            imgCard.color = Utils.HexToColor("FFFFFFFF");
            var rotation = imgCard.rectTransform.eulerAngles;
            yield return imgCard.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, 90f, rotation.z)), 0.5f).WaitForCompletion();
            imgCard.sprite = CardSprites[card.OrdinalValue];
            yield return imgCard.rectTransform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0f, 0f, rotation.z)), 0.5f).WaitForCompletion();
        }

        /// <summary>
        /// Drop handling for a dragged zoom card at its current top-left (l, t). Each other slot
        /// that overlaps the card scores (112 - |l - ll|) * (150 - |t - tt|). For example, a drop
        /// at (0, 0) over a slot at (30, -40) scores 82 * 110 = 9020. The highest score wins and
        /// the two cards are swapped; with no overlap the card slides back and ChangeChi is enabled
        /// again.
        /// </summary>
        public IEnumerator EndSelected(Transform img, int cardIndex)
        {
            var dic = new Dictionary<int, float>();
            var currentPos = img.localPosition;
            var l = currentPos.x;
            var r = l + 112;
            var t = currentPos.y;
            var b = t - 150;
            for (var i = 0; i < 13; i++)
            {
                if (i == cardIndex)
                    continue;
                var postemp = _zoomCardPosition[i];
                var ll = postemp.Lep;
                var tt = postemp.Top;
                var rr = postemp.Right;
                var bb = postemp.Bottom;
                // Slots lying fully left, right, above or below the dropped card are skipped.
                if (rr < l || ll > r || tt < b || bb > t)
                    continue;
                //get new width
                var width = 112 - Math.Abs(l - ll);
                var height = 150 - Math.Abs(t - tt);
                var s = width * height;
                dic.Add(i, s);
            }
            if (dic.Count > 0)
            {
                var pos = 0;
                var m = 0f;
                foreach (var s in dic)
                {
                    // The strict comparison keeps the first slot found among equal scores.
                    if (!(s.Value > m))
                        continue;
                    m = s.Value;
                    pos = s.Key;
                }
                yield return StartCoroutine(MoveCard(cardIndex, pos));
                yield break;
            }

            var vPos = _zoomCardPosition[cardIndex];
            var vec = new Vector3(vPos.Lep, vPos.Top);
            yield return img.DOLocalMove(vec, 0.4f).WaitForCompletion();
            Utils.Enable(BtnChangeChi);
        }

        /// <summary>
        /// Swaps slots pos1 and pos2. card1 slides onto pos2, the two sprites are exchanged, and
        /// card1 slides back showing the other card, so both images stay in their own slots. The
        /// swapped order then goes to the hub.
        /// </summary>
        private IEnumerator MoveCard(int pos1, int pos2)
        {
            var myCards = MyCards;
            // A copy taken before the swap, so data1 and data2 keep the original cards.
            var lst = myCards.ToList();
            var card1 = ZoomCards[pos1];
            var card2 = ZoomCards[pos2];
            var data1 = lst[pos1];
            var data2 = lst[pos2];
            var posistion = _zoomCardPosition[pos2];
            var vPos = new Vector3(posistion.Lep, posistion.Top);
            yield return card1.transform.DOLocalMove(vPos, 0.2f).WaitForCompletion();
            card2.sprite = CardSprites[data1.OrdinalValue];
            // Keeps the destination image drawn above the others while card1 returns.
            card2.transform.SetSiblingIndex(101);
            card1.sprite = CardSprites[data2.OrdinalValue];
            posistion = _zoomCardPosition[pos1];
            vPos = new Vector3(posistion.Lep, posistion.Top);
            myCards[pos1] = data2;
            myCards[pos2] = data1;
            yield return card1.transform.DOLocalMove(vPos, 0.2f).WaitForCompletion();
            // Restores sibling order to slot order after the temporary reordering.
            card1.transform.SetSiblingIndex(pos1);
            card2.transform.SetSiblingIndex(pos2);
            CallCheckChi(myCards);
        }

        /// <summary>
        /// Drag start: lifts the card above its neighbours and disables ChangeChi until EndSelected
        /// finishes.
        /// </summary>
        public void SelectedCard(Transform img, int cardIndex)
        {
            img.SetSiblingIndex(20);
            Utils.Disable(BtnChangeChi);
        }

        /// <summary>
        /// Each rectangle has its top-left at the card's local position; e.g. (-249, -268) gives
        /// Right -137 and Bottom -418.
        /// </summary>
        Dictionary<int, Posistion> GetLocalPosition()
        {
            var result = new Dictionary<int, Posistion>();
            for (int i = 0; i < 13; i++)
            {
                var l = 0f;
                var r = 0f;
                var t = 0f;
                var b = 0f;
                var position = ZoomCards[i].transform.localPosition;
                l = position.x;
                t = position.y;
                r = l + 112;
                b = t - 150;
                result.Add(i, new Posistion() { Lep = l, Right = r, Top = t, Bottom = b });
            }
            return result;
        }

        /// <summary>
        /// Matches the server's label case-insensitively against 16 hand names and returns the
        /// sprite for it; unknown labels return null, which CheckSortChi uses to hide the image.
        /// </summary>
        public Sprite ConvertSpriteRank(string result)
        {
            var loaiBai = new Dictionary<string, int>
            {
                {"mậu thầu",0},
                {"đôi",1},
                {"sám chi",2},
                {"sám chi cuối",3},
                {"cù lũ chi giữa",4 },
                {"cù lũ",5},
                {"sảnh",6},
                {"thùng",7},
                {"thú",8},
                {"tứ quý",9},
                {"tứ quý chi giữa",10},
                {"tứ quý chi đầu",11},
                {"thùng phá sảnh",12},
                {"thùng phá sảnh đại",13},
                {"thùng phá sảnh chi giữa",14},
                {"thùng phá sảnh chi đầu",15}
            };
            int loaiBaiEnum;
            if (loaiBai.TryGetValue(result.ToLower(), out loaiBaiEnum))
            {
                switch (loaiBaiEnum)
                {
                    case 0:
                        return SprMauThau;
                    case 1:
                        return SprDoi;
                    case 2:
                        return SprSam;
                    case 3:
                        return SprSamChiCuoi;
                    case 4:
                        return SprCuluChiGiua;
                    case 5:
                        return SprCulu;
                    case 6:
                        return SprSanh;
                    case 7:
                        return SprThung;
                    case 8:
                        return SprThu;
                    case 9:
                        return SprTuquy;
                    case 10:
                        return SprTuquyChigiua;
                    case 11:
                        return SprTuquyChidau;
                    case 12:
                        return SprThungPhaSanh;
                    case 13:
                        return SprTpsLon;
                    case 14:
                        return SprTpsChiGiua;
                    case 15:
                        return SprTpsChiDau;
                }
            }
            return null;
        }

        /// <summary>
        /// Values below 10 return an empty string; of the values from 10 up, only the seven listed
        /// produce a label.
        /// </summary>
        public string ConvertMaubinhType(ResultType type)
        {
            var result = string.Empty;
            if ((int)type < 10)
                return result;
            switch (type)
            {
                case ResultType.BaSanh:
                    result += "3 Sảnh";
                    break;
                case ResultType.BaThung:
                    result += "3 Thùng";
                    break;
                case ResultType.DongHoa:
                    result += "Đồng Hoa";
                    break;
                case ResultType.LucPheBon:
                    result += "Lục Phé Bôn";
                    break;
                case ResultType.NamDoiMotSam:
                    result += "5 Đôi 1 Sám";
                    break;
                case ResultType.RongCuon:
                    result += "Rồng Cuốn";
                    break;
                case ResultType.SanhRong:
                    result += "Sảnh Rồng";
                    break;
            }
            return result;
        }



        /// <summary>
        /// Decrements before displaying, so starting at 60 shows 59 first and ends at 0. The text
        /// is updated only while visible. _countdown stays set after the loop, so ShowPanelCardZoom
        /// starts no new countdown until JoinGame, StartGame or the local player leaving clears it.
        /// </summary>
        private IEnumerator IeCountDown()
        {
            while (_timeCountdown > 0)
            {
                _timeCountdown--;
                if (TxtCountDown.gameObject.activeSelf)
                    TxtCountDown.text = "Thời gian xếp bài\n<color=red><size=50> " + _timeCountdown + "</size></color> giây";
                yield return new WaitForSeconds(1f);
            }
        }

    }
}
