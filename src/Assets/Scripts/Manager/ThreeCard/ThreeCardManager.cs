/*
 * Runs the client side of a three-card table for two game variants: it picks the hub for the
 * current game, listens to its callbacks and maps each server event onto the seat, button, popup
 * and animation managers. The round moves through JoinGame, StartGame, StartBettingTime,
 * StartAnimationTime, ShowAllResult and ShowPrize, and most steps replace Session and remap the
 * players. Seats are located by account id in PlayerManagers, with the local player always at
 * index 0. Side bets between players are tracked in BetOtherLogs and resolved through BetOther,
 * AcceptedBet and ConfirmBetOthers. Chips, cards and side-bet markers come from reusable pools
 * that hand out inactive objects.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager.Lobby;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Model;
using Assets.Scripts.Model.BaCay;
using Assets.Scripts.Model.CardGameJackpot;
using Assets.Scripts.Server.CardGame;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.ThreeCard
{
    public class ThreeCardManager : BSingleton<ThreeCardManager>
    {
        /// <summary>
        /// Hub for the current game, chosen in Start; every request to the server (leave, bet,
        /// accept, sell or buy the dealer role) goes through it.
        /// </summary>
        public ThreeCardHub Hub;

        /// <summary>
        /// Latest session from the server; each phase callback replaces it, and seats, balances,
        /// dealer and pot are all read from it.
        /// </summary>
        public GameSession Session;
        public TimerGame Timer;

        // Sprite
        public List<Sprite> CardSprites;
        /// <summary>
        /// Sprite set kept next to CardSprites; which one is used is left to the card views that
        /// read them.
        /// </summary>
        public List<Sprite> BaiCaoCardSprites;
        public Sprite CardHide;
        // Object
        public GameObject PanelGame;
        public Text TxtGameName;
        public Button BtnBack;
        public FlashMessageManager FlashMessage;
        public ThreeCardButtonManager ButtonManager;
        public ThreeCardBettingManager BettingManager;
        public ThreeCardFlippingManager FlippingManager;
        public ThreeCardPopupManager PopupManager;
        public List<ThreeCardPlayerManager> PlayerManagers;
        public CardGameChip ChipPot;
        /// <summary>
        /// Pools of reusable objects; Get*Obj hands out their inactive entries, and Init
        /// deactivates all of them on joining a table.
        /// </summary>
        [HideInInspector]
        public List<GameObject> PoolChipObj;
        [HideInInspector]
        public List<GameObject> PoolCardObj;
        [HideInInspector]
        public List<GameObject> PoolBetOtherObj;
        /// <summary>
        /// Templates cloned when a pool has no free object; DealerTemp is instead moved directly as
        /// the dealer token.
        /// </summary>
        public GameObject CardTemp;
        public GameObject ChipTemp;
        public GameObject DealerTemp;
        public GameObject BetOtherTemp;


        /// <summary>
        /// Own player model; MappingPlayer swaps in the newest copy, so its Status and Position
        /// follow each session update. It must be set by JoinGame before any seat mapping.
        /// </summary>
        private PlayerModel _myPlayer;
        /// <summary>
        /// Side bets from other players that the local player has not accepted yet; filled by
        /// BetOther, drained by AcceptedBet, and cleared at each phase start.
        /// </summary>
        public List<BetOtherLog> BetOtherLogs = new List<BetOtherLog>();
        /// <summary>
        /// True while no leave request is pending, so the back button toggles between registering
        /// and cancelling a leave.
        /// </summary>
        private bool _isLeaveRoom = true;

        void Start()
        {
            // Both branches are cast to the hub type for the current game and stored in the same
            // field, so later calls do not depend on the variant.
            BDontDestroySingleton<QuickLinkLoader>.Instance.InitQuickLink(16, "Canvas", LIST_JACKPOT_TYPE.SLOT);
            Hub = BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay
                ? (ThreeCardHub)BDontDestroySingleton<GameManager>.Instance.CurGameHub
                : (BaiCaoHub)BDontDestroySingleton<GameManager>.Instance.CurGameHub;
            // Init must run before ClientListener hands this manager to the hub, so events only
            // arrive at a ready hub.
            Hub.Init();
            Hub.ClientListener(this);
            BtnBack.onClick.AddListener(RegisterLeaveRoom);
            // The room list opens on Normelor only when the balance exceeds 1000. Exactly 1000 or
            // less opens on Coin.
            ChooseRoomManager.Instance.Init(BDontDestroySingleton<GameManager>.Instance.CurGame, BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance > 1000 ? GameManager.EMoneyType.Normelor : GameManager.EMoneyType.Coin);
            // The game panel stays hidden until the server confirms a seat through JoinGame.
            HeaderManager.Instance.Show();
            PanelGame.SetActive(false);
        }

        /// <summary>
        /// Entry point once a seat is confirmed: it swaps the lobby UI for the table, stores the
        /// session and timer, sets the minimum bet and background for the money type, then resets
        /// the table through Init.
        /// </summary>
        public void JoinGame(GameSession session, TimerGame timer)
        {
            PanelGame.SetActive(true);
            HeaderManager.Instance.Hide();
            ChooseRoomManager.Instance.Hide();
            FlashMessage.Hide();

            TxtGameName.text = BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay
                ? "BA CÂY"
                : "BÀI CÀO";

            Session = session;
            Timer = timer;

            BDontDestroySingleton<GameManager>.Instance.CurCardGameMinBet = new CardGameMinBet(Session.MinBet, (byte)Session.MoneyType);
            CardGameBackgroundManager.Instance.SetBackGround(Session.MoneyType == MoneyType.NORMELOR);
            // The dictionary indexer throws if the session has no entry for the logged-in account,
            // so the server must list the local player before this call.
            _myPlayer = Session.Players[BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID];
            BettingManager.Hide();
            ButtonManager.Init(Session.MinBet, Session.MaxBet);
            ButtonManager.Hide();
            Init();
        }

        /// <summary>
        /// Clears every seat and hides every pooled object before drawing the room. Chips or cards
        /// left from an earlier table therefore do not show, and StartGame then draws the current
        /// state.
        /// </summary>
        private void Init()
        {
            foreach (var playerManager in PlayerManagers)
            {
                playerManager.Init();
            }

            foreach (var card in PoolCardObj)
            {
                card.SetActive(false);
            }

            foreach (var chip in PoolChipObj)
            {
                chip.SetActive(false);
            }

            foreach (var betOther in PoolBetOtherObj)
            {
                betOther.SetActive(false);
            }

            MappingRoomInfo();
            StartGame(Session, Timer);
        }

        /// <summary>
        /// Returns the first chip not active in the hierarchy, or clones ChipTemp into the pool
        /// when all are in use. The caller must activate the result before asking again, or it gets
        /// the same object back.
        /// </summary>
        public GameObject GetChipObj()
        {
            int i;
            for (i = 0; i < PoolChipObj.Count; i++)
            {
                if (!PoolChipObj[i].activeSelf)
                {
                    return PoolChipObj[i];
                }
            }
            // New clones start inactive and unparented; callers set the parent, position and
            // active state.
            var chipObj = Instantiate(ChipTemp);
            chipObj.SetActive(false);
            PoolChipObj.Add(chipObj);
            return chipObj;
        }
        /// <summary>
        /// Same pooling rule as GetChipObj, applied to card objects cloned from CardTemp.
        /// </summary>
        public GameObject GetCardObj()
        {
            int i;
            for (i = 0; i < PoolCardObj.Count; i++)
            {
                if (!PoolCardObj[i].activeSelf)
                {
                    return PoolCardObj[i];
                }
            }
            var chipObj = Instantiate(CardTemp);
            chipObj.SetActive(false);
            PoolCardObj.Add(chipObj);
            return chipObj;
        }

        /// <summary>
        /// Same pooling rule for side-bet markers cloned from BetOtherTemp.
        /// </summary>
        public GameObject GetBetOtherObj()
        {
            int i;
            for (i = 0; i < PoolBetOtherObj.Count; i++)
            {
                if (!PoolBetOtherObj[i].activeSelf)
                {
                    return PoolBetOtherObj[i];
                }
            }
            var chipObj = Instantiate(BetOtherTemp);
            chipObj.SetActive(false);
            PoolBetOtherObj.Add(chipObj);
            return chipObj;
        }

        /// <summary>
        /// Writes the room labels: name by money type, min/max bet with digit grouping, the rule
        /// text and the round number.
        /// </summary>
        private void MappingRoomInfo()
        {
            if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay)
            {
                // The pot equals the number of chicken feeds times the minimum bet. For example, 3
                // feeds at a minimum of 1000 show 3000.
                ChipPot.Show(Session.GameLoop.FedChickenLogs.Count * Session.MinBet);
            }
            var rule = ConvertGameRule(Session.Rule);
            var roomName = "Bàn " + (Session.MoneyType == MoneyType.NORMELOR
                ? "Vip: "
                : "Thường: ") + Session.Name;
            var bet = "Mệnh giá: " + Utils.NumberGroup(Session.MinBet) + "/" + Utils.NumberGroup(Session.MaxBet);
            var round = "#" + Session.CurrentGameLoopId;

            CardGameBackgroundManager.Instance.MappingRoomInfo(roomName, bet, rule, round);
        }

        /// <summary>
        /// Places every player in the session onto a seat. The local player always goes to seat 0
        /// and the others are rotated relative to the local position. Each seat shows the balance
        /// for the table's money type and is dimmed for viewers.
        /// </summary>
        private void MappingPlayer(Dictionary<long, PlayerModel> playerModels)
        {
            foreach (var playerModel in playerModels)
            {
                if (playerModel.Key == _myPlayer.AccountId)
                {
                    var account = playerModel.Value.Account;
                    // Refreshes the cached own model so status checks in later phases use this
                    // session's data.
                    _myPlayer = playerModel.Value;
                    PlayerManagers[0].SetPlayerInfo(account.AccountID, account.NickName,
                        Session.MoneyType == MoneyType.NORMELOR ? account.NormelorBalance : account.CoinBalance, account.AvatarID, (playerModel.Key ==Session.OwnerId), playerModel.Value.FedChicken);
                    PlayerManagers[0].BlearPlayer(playerModel.Value.Status == PlayerStatus.VIEWER);
                }
                else
                {
                    var account = playerModel.Value.Account;
                    // Rotates the server position so the table is drawn from the local player's
                    // point of view.
                    var position = ConvertPosFromServer(playerModel.Value.Position, _myPlayer.Position);
                    PlayerManagers[position].SetPlayerInfo(account.AccountID, account.NickName,
                        Session.MoneyType == MoneyType.NORMELOR ? account.NormelorBalance : account.CoinBalance, account.AvatarID, (playerModel.Key == Session.OwnerId), playerModel.Value.FedChicken);
                    PlayerManagers[position].BlearPlayer(playerModel.Value.Status == PlayerStatus.VIEWER);
                }
            }
        }

        /// <summary>
        /// Parses a jackpot message made of ';'-separated entries, each being
        /// "accountId,name,value". Only the first entry is read, and a wrong field count skips it
        /// silently. long.Parse throws on non-numeric ids or values. For example "42,x,5000" shows
        /// 5000 on the seat holding account 42.
        /// </summary>
        public void ShowWinJacpot(string jackpotMessage)
        {
            var arrPlayers = new List<string>(jackpotMessage.Split(';'));
            if (arrPlayers.Count == 0) return;
            var arrInfo = new List<string>(arrPlayers[0].Split(','));
            if (arrInfo.Count != 3) return;
            var jackpotSlot = new Jackpot
            {
                AccountId = long.Parse(arrInfo[0]),
                Username = arrInfo[1],
                JackpotValue = long.Parse(arrInfo[2]),
            };
            // Stops at the first matching seat, so at most one seat shows the win.
            foreach (var player in PlayerManagers)
            {
                if (player.AccountId == jackpotSlot.AccountId)
                {
                    player.ShowWinJackpot(jackpotSlot.JackpotValue);
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the countdown on the seat of the given account and hides it on all others. Every
        /// caller passes the dealer, so only the dealer's seat shows the timer.
        /// </summary>
        private void ShowTimer(long accountId, TimerGame timer)
        {
            foreach (var playerManager in PlayerManagers)
            {
                if (playerManager.AccountId == accountId)
                {
                    playerManager.ShowTimer(timer.Time);
                }
                else
                {
                    playerManager.HideTimer();
                }
            }
        }

        /// <summary>
        /// The back button toggles. The first press asks the hub to leave after the current round
        /// and shows a notice on success. A second press cancels that request. PlayerLeave resets
        /// the flag once the local player really leaves.
        /// </summary>
        public void RegisterLeaveRoom()
        {
            if (_isLeaveRoom)
            {
                Hub.LeaveGame(delegate(bool isSuccess)
                {
                    if (isSuccess)
                    {
                        FlashMessage.ShowMessage("Bạn đã đăng kí rời bàn. Ấn quay lại để hủy đăng kí", 5);
                    }
                });
                // The flag flips right away and does not wait for the callback, so a second press
                // always sends the cancel request.
                _isLeaveRoom = false;
            }
            else
            {
                Hub.UnregisterLeaveRoom();
                _isLeaveRoom = true;
            }
        }

        /// <summary>
        /// Builds the rule label for the room header; for FREE the text depends on the game
        /// variant, and an unmatched rule returns null.
        /// </summary>
        public string ConvertGameRule(GameRule type)
        {
            if (type == GameRule.FREE)
            {
                return BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay
                    ? "Luật: 10x2"
                    : "Luật: Miền Nam";
            }
            if (type == GameRule.ROW)
            {
                return "Luật: Sáp (chơi hàng) + 10x2";
            }
            if (type == GameRule.LINE)
            {
                return "Luật: Vây (chơi dây) + 10x2";
            }
            if (type == GameRule.ROWNLINE)
            {
                return "Luật: Sáp + Vây + 10x2";
            }
            return null;
        }

        /// <summary>
        /// Turns a server seat index into a local seat index relative to the local player, adding 8
        /// when the difference is negative. For example, with myPos 3, pos 5 gives 2 and pos 1
        /// gives 8+1-3 = 6.
        /// </summary>
        public int ConvertPosFromServer(int pos, int myPos)
        {
            if (pos > myPos) return (pos - myPos);
            if (pos < myPos) return (8 + pos - myPos);
            return pos;
        }

        /// <summary>
        /// Seats a newly joined player with the same rotation and balance rules as MappingPlayer.
        /// </summary>
        public void PlayerJoin(PlayerModel player)
        {
            var account = player.Account;
            var position = ConvertPosFromServer(player.Position, _myPlayer.Position);
            PlayerManagers[position].SetPlayerInfo(account.AccountID, account.NickName,
                Session.MoneyType == MoneyType.NORMELOR ? account.NormelorBalance : account.CoinBalance, account.AvatarID, (player.AccountId == Session.OwnerId), player.FedChicken);
            PlayerManagers[position].BlearPlayer(player.Status == PlayerStatus.VIEWER);
        }

        /// <summary>
        /// When the local player leaves, the table is hidden, the lobby and room list come back,
        /// popups and chats close, and the leave toggle is reset. When another player leaves, only
        /// that seat is reset.
        /// </summary>
        public void PlayerLeave(long accountId, string message)
        {
            if (accountId == _myPlayer.AccountId)
            {
                FlashMessage.Hide();
                _isLeaveRoom = true;
                PanelGame.SetActive(false);
                HeaderManager.Instance.Show();
                ChooseRoomManager.Instance.Show();
                BDontDestroySingleton<GameManager>.Instance.Message.Hide();
                PopupManager.Hide();
                PopupManager.Hide();
                foreach (var playerManager in PlayerManagers)
                {
                    playerManager.HideChat();
                }
            }
            else
            {
                var playerManager = PlayerManagers.Find(p => p.AccountId == accountId);
                // Unity's bool conversion on the component is false when Find returns null, so
                // unknown accounts are ignored.
                if (playerManager)
                {
                    playerManager.Init();
                }
            }
        }

        /// <summary>
        /// The leave marker on the seat shows only when the status equals 2; any other value hides
        /// it.
        /// </summary>
        public void UpdateConnectionStatus(long accountId, int connectionStatus)
        {
            var playerManager = PlayerManagers.Find(p => p.AccountId == accountId);
            if (playerManager)
            {
                playerManager.ShowLeaveRoom(connectionStatus == 2);
            }
        }

        /// <summary>
        /// Starts a round: it drops pending side bets, shows either a start or a waiting notice
        /// based on the local status, clears seat effects, remaps players, hides the pot and starts
        /// the dealer's timer.
        /// </summary>
        public void StartGame(GameSession session, TimerGame timer)
        {
            BetOtherLogs.Clear();
            Session = session;
            // The local status is read from the model cached before this call, since MappingPlayer
            // runs afterwards.
            FlashMessage.ShowMessage(_myPlayer.Status == PlayerStatus.PLAYING ? "BẮT ĐẦU VÁN MỚI" : "CHỜ VÁN MỚI", 3);
            foreach (var playerManager in PlayerManagers)
            {
                playerManager.HideEffect();
            }
            MappingPlayer(Session.Players);
            ChipPot.Hide();
            ShowTimer(Session.OwnerId, timer);
        }

        /// <summary>
        /// Opens the betting phase. All players get the notice and the updated seats. Only playing
        /// members get controls: non-dealers get the betting panel, and the dealer in the BaCay
        /// variant gets the feed-chicken button.
        /// </summary>
        public void StartBettingTime(GameSession session, TimerGame timer)
        {
            BetOtherLogs.Clear();
            FlashMessage.ShowMessage("ĐẶT CƯỢC", 3);
            Session = session;
            ButtonManager.Hide();
            // Empty strings are passed for name, bet and rule along with the new round number.
            CardGameBackgroundManager.Instance.MappingRoomInfo(string.Empty, string.Empty, string.Empty, "#" + Session.CurrentGameLoopId);
            MappingPlayer(Session.Players);
            ShowTimer(Session.OwnerId, timer);
            if (_myPlayer.Status != PlayerStatus.PLAYING)
            {
                return;
            }
            if (_myPlayer.AccountId != Session.OwnerId)
            {
                BettingManager.Init(Session.MinBet, Session.MaxBet);
            }
            else
            {
                if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay)
                {
                    ButtonManager.ShowFeedChicken();
                }
            }
        }

        /// <summary>
        /// Handles a confirmed bet. When it is the local player's bet and more than 2 players are
        /// active, it opens the extra controls and shows a side-bet marker on every playing seat
        /// that is neither the dealer nor the local player. With 2 or fewer, only BaCay offers
        /// feeding the chicken. In every case the matching seat's bet total and bet display are
        /// updated.
        /// </summary>
        public void UpdateBetting(AccountModel account, int moneyAmount)
        {
            if (account.AccountID == _myPlayer.AccountId)
            {
                if (Session.CountActivePlayer > 2)
                {
                    if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay)
                    {
                        // BaCay shows the full button set; the other variant shows the set without
                        // the chicken option.
                        ButtonManager.Show();
                    }
                    else
                    {
                        ButtonManager.ShowNotChicken();
                    }
                    foreach (var playerModel in Session.Players)
                    {
                        if (playerModel.Value.Status != PlayerStatus.PLAYING)
                        {
                            continue;
                        }
                        // AccountId > 0 skips empty seats; the dealer and the local player cannot
                        // receive side bets.
                        var playerManager = PlayerManagers.Find(p => p.AccountId > 0 && p.AccountId == playerModel.Key && p.AccountId!= Session.OwnerId && p.AccountId != _myPlayer.AccountId);
                        if (playerManager)
                        {
                            playerManager.ShowBetOther();
                        }
                    }
                }
                else if (BDontDestroySingleton<GameManager>.Instance.CurGame == GameManager.EGame.BaCay)
                {
                    ButtonManager.ShowFeedChicken();
                }
            }
            var player = PlayerManagers.Find(p => p.AccountId == account.AccountID);
            if (player)
            {
                player.UpdateBetted(moneyAmount);
                player.ShowPlayerBet(moneyAmount);
            }
        }

        /// <summary>
        /// Moves to the reveal phase: it hides the betting controls and side-bet markers, shows
        /// face-down cards for other playing seats, and hands the local hand to the flipping
        /// manager with the phase time.
        /// </summary>
        public void StartAnimationTime(GameSession session, TimerGame timer)
        {
            BetOtherLogs.Clear();
            Session = session;
            BettingManager.Hide();
            ButtonManager.Hide();
            MappingPlayer(Session.Players);
            foreach (var playerManager in PlayerManagers)
            {
                playerManager.HideBetOther();
            }
            foreach (var playerModel in Session.Players)
            {
                if (playerModel.Value.Status != PlayerStatus.PLAYING) continue;
                var player = PlayerManagers.Find(p => (p.AccountId > 0 && p.AccountId == playerModel.Key && p.AccountId != _myPlayer.AccountId));
                if (player)
                {
                    player.ShowCardHide();
                }
            }
            PlayerModel myModel;
            // TryGetValue leaves myModel null when the local account is missing, so a local player
            // without an entry gets no flipping panel.
            Session.Players.TryGetValue(_myPlayer.AccountId,out myModel);
            if (myModel != null)
            {
                FlippingManager.Init(myModel.Hand.HandCards, timer.Time);
            }
            ShowTimer(Session.OwnerId, timer);
        }

        /// <summary>
        /// Reveals the result. The local flipping panel closes, and any seat that has not flipped
        /// yet is flipped with the hand from the session, so cards already opened by FlipCards are
        /// not flipped twice.
        /// </summary>
        public void ShowAllResult(GameSession session, TimerGame timer)
        {
            Session = session;
            FlippingManager.Hide();
            FlashMessage.ShowMessage("KẾT QUẢ", 3);
            foreach (var player in Session.Players)
            {
                var p = PlayerManagers.Find(pl => pl.AccountId == player.Value.AccountId);
                if (p && !p.IsFlipCard)
                {
                    p.FlipCard(player.Value.Hand.HandCards);
                }
            }
            ShowTimer(Session.OwnerId, timer);
        }

        /// <summary>
        /// Plays each player's result. When OwnerText is set, a positive change shows the ultimate
        /// win and a negative one the full loss. Otherwise a chicken killer takes precedence over
        /// plain win or loss. A zero change shows no win or loss effect. Side-bet settlement runs
        /// afterwards as a coroutine.
        /// </summary>
        public void ShowPrize(List<ResultPrize> results, List<BetOtherLog> betOthers)
        {
            foreach (var result in results)
            {
                var player = PlayerManagers.Find(p => p.AccountId == result.AccountID);
                if (player)
                {
                    player.ShowResult(result);

                    if (!string.IsNullOrEmpty(result.OwnerText))
                    {
                        if (result.Change > 0)
                        {
                            player.ShowUtilmateWin();
                        }
                        else
                        {
                            if (result.Change < 0)
                            {
                                player.ShowLoseAll();
                            }
                        }
                        if (result.IsChickenKiller)
                        {
                            // The chicken killer gets the pot chips flying to its seat, after
                            // which the pot is hidden.
                            StartCoroutine(IeMoveChipToPlayer(player.transform.localPosition));
                        }
                    }
                    else
                    {
                        if (result.IsChickenKiller)
                        {
                            StartCoroutine(IeMoveChipToPlayer(player.transform.localPosition));
                            player.ShowWinChicken();
                        }
                        else
                        {
                            if (result.Change > 0)
                            {
                                player.ShowWin();
                            }
                            else
                            {
                                if (result.Change < 0)
                                {
                                    player.ShowLose();
                                }
                            }
                        }
                    }
                }
            }
            StartCoroutine(ShowBetOthersResult(betOthers));
        }

        /// <summary>
        /// Animates settled side bets one at a time, since each yield waits for the previous
        /// animation. Only accepted bets involving the local player are shown. When IsWinner is set
        /// the money goes toward the From seat, otherwise toward the To seat, with seat 0 being the
        /// local player.
        /// </summary>
        private IEnumerator ShowBetOthersResult(List<BetOtherLog> betOthers)
        {
            foreach (var betOther in betOthers)
            {
                if (!betOther.Accepted) continue;
                if (_myPlayer.AccountId == betOther.To)
                {
                    var player = PlayerManagers.Find(p => p.AccountId == betOther.From);
                    if (player)
                    {
                        player.HideBetOtherView();
                        if (betOther.IsWinner)
                        {
                            // The marker starts at a fixed offset inside the other seat and
                            // shrinks to its centre, so money goes to that seat.
                            yield return StartCoroutine(IeMoveNZoomBetOther(betOther.Money, player.transform,
                                new Vector3(-45, 48, 0), Vector3.zero, 0.5f));
                        }
                        else
                        {
                            // The marker flies from the other seat to seat 0 under the pot's
                            // parent, so money comes to the local player.
                            yield return StartCoroutine(IeMoveBetOther(betOther.Money, ChipPot.transform.parent, player.transform.localPosition,
                                PlayerManagers[0].transform.localPosition, 0.5f));
                        }
                    }
                }
                else if (_myPlayer.AccountId == betOther.From)
                {
                    var player = PlayerManagers.Find(p => p.AccountId == betOther.To);
                    if (player)
                    {
                        player.HideBetOtherView();
                        if (betOther.IsWinner)
                        {
                            yield return StartCoroutine(IeMoveBetOther(betOther.Money, ChipPot.transform.parent,
                                player.transform.localPosition, PlayerManagers[0].transform.localPosition, 0.5f));
                        }
                        else
                        {
                            yield return StartCoroutine(IeMoveNZoomBetOther(betOther.Money, player.transform, new Vector3(-45, 48, 0),
                                Vector3.zero, 0.5f));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offers the local dealer the chance to sell the dealer role; both answers are sent to the
        /// hub.
        /// </summary>
        public void AskToSell(TimerGame timer)
        {
            ShowTimer(Session.OwnerId, timer);
            PopupManager.Show("Bán Chương", "Bạn được 10 điểm. Bạn có muốn bán chương không?", delegate {Hub.SellOwner(true);}, delegate {Hub.SellOwner(false);});
        }

        /// <summary>
        /// Offers to take over the dealer role; only acceptance sends a request, and closing the
        /// popup sends nothing.
        /// </summary>
        public void AskOtherToBuy(TimerGame timer, string accountName, int moneyAmount)
        {
            ShowTimer(Session.OwnerId, timer);
            PopupManager.Show("Mua Chương", "Người chơi " + accountName + " bán chương. Bạn có muốn nhận chương không?", delegate { Hub.BuyOwner();}, null);
        }

        /// <summary>
        /// Updates the owner id locally, clears the dealer mark from all other seats and animates
        /// the token to the new dealer's seat before marking it.
        /// </summary>
        public void ChangeOwner(long accountId)
        {
            PopupManager.Hide();
            Session.OwnerId = accountId;
            foreach (var playerManager in PlayerManagers)
            {
                if (playerManager.AccountId == accountId)
                {
                    StartCoroutine(IeMoveDealer(playerManager.transform.localPosition, playerManager));
                }
                else
                {
                    playerManager.ShowDealer(false);
                }
            }
        }

        /// <summary>
        /// Refreshes the session between phases: it remaps the seats and updates only the round
        /// number in the header.
        /// </summary>
        public void UpdateSession(GameSession session)
        {
            Session = session;
            MappingPlayer(Session.Players);
            CardGameBackgroundManager.Instance.MappingRoomInfo(string.Empty, string.Empty, string.Empty, "#" + Session.CurrentGameLoopId);
        }

        /// <summary>
        /// Updates the shown balance of a seated account, using the balance for the table's money
        /// type.
        /// </summary>
        public void UpdateAccount(AccountModel account)
        {
            var playerManager = PlayerManagers.Find(p => p.AccountId == account.AccountID);
            if (playerManager != null)
            {
                playerManager.UpdateCoin(Session.MoneyType == MoneyType.NORMELOR
                    ? account.NormelorBalance
                    : account.CoinBalance);
            }
        }

        /// <summary>
        /// Handles a side-bet offer. If the local player is the target, it is accepted at once when
        /// auto-confirm is on; otherwise the sender's seat shows a confirm prompt and the offer is
        /// logged for ConfirmBetOthers. If the local player sent it, the target seat shows the
        /// pending bet.
        /// </summary>
        public void BetOther(long fromAccountId, long toAccountId, int amount)
        {
            if (toAccountId == _myPlayer.AccountId)
            {
                if (ButtonManager.IsConfirmBetOther)
                {
                    Hub.AcceptBet(fromAccountId, true);
                }
                else
                {
                    var player = PlayerManagers.Find(p => p.AccountId == fromAccountId);
                    if (player)
                    {
                        player.ShowConfirmedBetOther(amount);
                    }
                    BetOtherLogs.Add(new BetOtherLog(fromAccountId, toAccountId, amount));
                }
            }
            else if (fromAccountId == _myPlayer.AccountId)
            {
                var player = PlayerManagers.Find(p => p.AccountId == toAccountId);
                if (player)
                {
                    player.ShowBettedBetOther(amount);
                }
            }
        }

        /// <summary>
        /// Applies an accepted side bet. Both seats add the amount to their bet total. The local
        /// target removes the first logged offer from that sender and the acceptance is shown on
        /// the other party's seat. Offers that were not placed are ignored.
        /// </summary>
        public void AcceptedBet(long toAccountId, long fromAccountId, bool isBetted, int amount)
        {
            if (!isBetted) return;
            var player1 = PlayerManagers.Find(p => p.AccountId == fromAccountId);
            var player2 = PlayerManagers.Find(p => p.AccountId == toAccountId);
            if (player1)
            {
                player1.UpdateBetted(amount);
            }
            if (player2)
            {
                player2.UpdateBetted(amount);
            }
            if (_myPlayer.AccountId == toAccountId)
            {
                var betOther = BetOtherLogs.Find(b => b.From == fromAccountId);
                if (betOther != null)
                {
                    BetOtherLogs.Remove(betOther);
                }
                if (player1)
                {
                    player1.ShowAcceptedBetOther(amount);
                }
            }
            else if (_myPlayer.AccountId == fromAccountId && player2)
            {
                player2.ShowAcceptedBetOther(amount);
            }
        }

        /// <summary>
        /// Accepts every logged offer through the hub. The entries are removed one by one as
        /// AcceptedBet callbacks arrive.
        /// </summary>
        public void ConfirmBetOthers()
        {
            foreach (var betOtherLog in BetOtherLogs)
            {
                Hub.AcceptBet(betOtherLog.From, true);
            }
        }

        /// <summary>
        /// Offers the same side bet to every playing seat except the dealer, the local player and
        /// empty seats.
        /// </summary>
        public void BetOtherAll(int amount)
        {
            foreach (var playerModel in Session.Players)
            {
                if (playerModel.Value.Status != PlayerStatus.PLAYING)
                {
                    continue;
                }
                var player = PlayerManagers.Find(p => p.AccountId > 0 && p.AccountId == playerModel.Key && p.AccountId != Session.OwnerId && p.AccountId != _myPlayer.AccountId);
                if(player)
                {
                    Hub.BetOthers(player.AccountId, amount);
                }
            }
        }

        /// <summary>
        /// Animates chips from the feeding seat to the pot, then shows the new total. The seat is
        /// marked as having fed and its bet grows by one minimum bet.
        /// </summary>
        public void FeedChicken(long accountId, int total)
        {
            var player = PlayerManagers.Find(p => p.AccountId == accountId);
            if (player)
            {
                StartCoroutine(IeMoveChipToPot(player.transform.localPosition, total));
                player.ShowFeedChicken(true);
                player.UpdateBetted(Session.MinBet);
            }
        }

        /// <summary>
        /// Reveals a player's hand on request; ShowAllResult skips seats already revealed this way.
        /// </summary>
        public void FlipCards(long accountId, ThreeCardsHand hand)
        {
            var player = PlayerManagers.Find(p => p.AccountId == accountId);
            if (player)
            {
                player.FlipCard(hand.HandCards);
            }
        }

        /// <summary>
        /// Server notices and errors are all shown as a flash for 3 seconds.
        /// </summary>
        public void Message(string message, int param2)
        {
            FlashMessage.ShowMessage(message, 3);
        }

        public void PlayerMessage(string message, int param2)
        {
            FlashMessage.ShowMessage(message, 3);
        }

        public void Error(string param1, int param2, int param3)
        {
            FlashMessage.ShowMessage(param1, 3);
        }

        /// <summary>
        /// Chat messages carrying the emoticon marker show as an emotion with the marker removed;
        /// all others show as text, each for 3 seconds.
        /// </summary>
        public void RecieveMessage(int accountId, string accountName, string message)
        {
            var player = PlayerManagers.Find(p => p.AccountId == accountId);
            if (player)
            {
                if (message.Contains("__<emoticon>"))
                {
                    player.ShowEmotion(message.Replace("__<emoticon>", string.Empty), 3);
                }
                else
                {
                    player.ShowMessage(message, 3);
                }
            }
        }

        /// <summary>
        /// Stopping and forced logout are handed to the game manager.
        /// </summary>
        public void StopHub(string param1)
        {
            BDontDestroySingleton<GameManager>.Instance.StopGame(param1);
        }

        public void ForceLogout(string param1)
        {
            BDontDestroySingleton<GameManager>.Instance.ForceLogout(param1);
        }

        #region Coroutine

        /// <summary>
        /// Waits for the chips to reach the pot before showing the new value, so the number changes
        /// when the chips land.
        /// </summary>
        private IEnumerator IeMoveChipToPot(Vector3 fromPos, int potValue)
        {
            yield return StartCoroutine(IeMoveChipOne(ChipPot.transform.parent, fromPos, ChipPot.transform.localPosition, 0.5f));
            ChipPot.Show(potValue);
        }

        /// <summary>
        /// Puts the dealer token at the start position, moves it to the seat, then marks that seat
        /// as dealer.
        /// </summary>
        private IEnumerator IeMoveDealer(Vector3 fromPos, ThreeCardPlayerManager player)
        {
            DealerTemp.transform.localPosition = fromPos;
            DealerTemp.SetActive(true);
            yield return Utils.MoveNHide(DealerTemp.transform, player.transform.localPosition, 0.5f);
            player.ShowDealer(true);
        }

        /// <summary>
        /// Waits for the chips to leave the pot, then hides the pot display.
        /// </summary>
        private IEnumerator IeMoveChipToPlayer(Vector3 toPos)
        {
            yield return StartCoroutine(IeMoveChip(ChipPot.transform.parent, ChipPot.transform.localPosition, toPos,
                0.5f));
            ChipPot.Hide();
        }

        /// <summary>
        /// Takes a pooled side-bet marker, places it under the given parent at 0.8 scale, and moves
        /// it to the target until MoveNHide finishes. The view gets a flag telling whether the
        /// amount equals the minimum bet.
        /// </summary>
        private IEnumerator IeMoveBetOther(int amount, Transform parent, Vector3 fromPos, Vector3 toPos, float duration)
        {
            var betOther = GetBetOtherObj();
            betOther.SetActive(true);
            betOther.transform.SetParent(parent);
            betOther.GetComponent<ThreeCardBetOtherView>().Show(amount == Session.MinBet, amount);
            betOther.transform.localPosition = fromPos;
            betOther.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            yield return Utils.MoveNHide(betOther.transform, toPos, duration);
        }

        /// <summary>
        /// Same as IeMoveBetOther, but a DOTween scale to zero runs over the same duration, so the
        /// marker shrinks away while it moves.
        /// </summary>
        private IEnumerator IeMoveNZoomBetOther(int amount, Transform parent, Vector3 fromPos, Vector3 toPos, float duration)
        {
            var betOther = GetBetOtherObj();
            betOther.SetActive(true);
            betOther.transform.SetParent(parent);
            betOther.GetComponent<ThreeCardBetOtherView>().Show(amount == Session.MinBet, amount);
            betOther.transform.localPosition = fromPos;
            betOther.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            betOther.transform.DOScale(Vector3.zero, duration);
            yield return Utils.MoveNHide(betOther.transform, toPos, duration);
        }

        /// <summary>
        /// Fades the chip in while it jumps once with height 10 to the stack point, then snaps it
        /// to its final slot after the jump ends.
        /// </summary>
        private IEnumerator IeJumpChip(GameObject chipObj, Vector3 toPos, Vector3 newPos, float dur)
        {
            StartCoroutine(Utils.FadeIn(chipObj.GetComponent<Image>(), dur));
            yield return chipObj.transform.DOLocalJump(toPos, 10, 1, dur).WaitForCompletion();
            chipObj.transform.localPosition = newPos;
        }

        /// <summary>
        /// Launches chipNum pooled chips one after another toward a point offset from toPos. Each
        /// chip's scale cancels the parent's scale. Each chip's jump gets shorter as the launches
        /// go on. With duration 0.5 and 12 chips, chip k starts at k×0.0417 s and runs 0.5 −
        /// k×0.0417 s, so all land near 0.5 s. The chips are deactivated after 0.2 s more.
        /// </summary>
        public IEnumerator IeMoveChipOne(Transform parent, Vector3 fromPos, Vector3 toPos, float duration,
            int chipNum = 12)
        {
            var listChip = new List<GameObject>();
            var i = 0;
            // The x offset is divided by the parent's scale so the shift stays the same on screen
            // at any parent scale.
            toPos.x = toPos.x - 35.5f / parent.localScale.x;
            toPos.y = toPos.y - 1;
            var dur = duration;
            while (i < chipNum)
            {
                i++;
                var chipObj = GetChipObj();
                listChip.Add(chipObj);
                chipObj.SetActive(true);
                chipObj.transform.SetParent(parent);
                chipObj.transform.localPosition = fromPos;
                chipObj.transform.localScale = new Vector3(1/parent.localScale.x,1/parent.localScale.y,1);
                StartCoroutine(Utils.FadeIn(chipObj.GetComponent<Image>(), dur));
                chipObj.transform.DOLocalJump(toPos, 10, 1, dur);
                dur -= duration / chipNum;
                yield return new WaitForSeconds(duration / chipNum);
            }
            yield return new WaitForSeconds(0.2f);
            foreach (var chip in listChip)
            {
                chip.SetActive(false);
            }
        }

        /// <summary>
        /// Stacks chips at the target in three columns, which is lowered by 60 first. With chipNum
        /// 12, chips 1–5 go to the centre at y+5..y+25, chips 6–9 to x−30 at y+10..y+25, and chips
        /// 10–12 to x+30 at y+10..y+20. Each chip jumps to the highest centre point reached so far
        /// before it snaps to its slot. All chips are hidden 1.5×duration after the last launch.
        /// </summary>
        public IEnumerator IeMoveChip(Transform parent, Vector3 fromPos, Vector3 toPos, float duration, int chipNum = 12)
        {
            var listChip = new List<GameObject>();
            var i = 0;
            var tempAxis = 0f;
            toPos.y = toPos.y - 60;
            while (i < chipNum)
            {
                i++;
                float xAxis;
                float yAxis;
                // The bounds use integer division, so for chip counts other than 12 the column
                // sizes round down.
                if (i <= 5 * chipNum / 12)
                {
                    xAxis = toPos.x;
                    yAxis = toPos.y + i * 5;
                    tempAxis = yAxis;
                }
                else if (i <= 9 * chipNum / 12)
                {
                    xAxis = toPos.x - 30;
                    yAxis = toPos.y + (i - chipNum / 3) * 5;
                }
                else
                {
                    xAxis = toPos.x + 30;
                    yAxis = toPos.y + (i - 2 * chipNum / 3) * 5;
                }
                var chipObj = GetChipObj();
                listChip.Add(chipObj);
                chipObj.SetActive(true);
                chipObj.transform.SetParent(parent);
                chipObj.transform.localPosition = fromPos;
                chipObj.transform.localScale = Vector3.one;
                StartCoroutine(IeJumpChip(chipObj, new Vector3(toPos.x, tempAxis), new Vector3(xAxis, yAxis), duration));
                yield return new WaitForSeconds(duration / chipNum);
            }
            yield return new WaitForSeconds(1.5f * duration);
            foreach (var chip in listChip)
            {
                chip.SetActive(false);
            }
        }

        #endregion
    }
}
