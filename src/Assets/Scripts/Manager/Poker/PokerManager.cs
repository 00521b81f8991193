/*
 * Drives the client side of a six-seat poker table: it joins a session, lays players out around
 * the local seat, and animates dealing, betting, pots and results as the session's phase changes.
 * The server hub gets this object as its listener in Start, and the table is built only after
 * JoinGame stores the session, timer and local player. Most entry points look up a seat by account
 * id in PlayerManagers and forward to that seat's manager. NotifyChangePhrase is the central
 * dispatcher: each new GameSession replaces the stored one, and the phase picks a reset, deal,
 * community-card flip or showdown coroutine. Card and chip sprites come from three pools that hand
 * out inactive objects and grow on demand.
 */
namespace Assets.Scripts.Manager.Poker
{
    using Assets.Scripts.Manager;
    using Assets.Scripts.Manager.CommonCardGame;
    using Assets.Scripts.Manager.Lobby;
    using Assets.Scripts.Model;
    using Assets.Scripts.Model.CardGameJackpot;
    using Assets.Scripts.Model.Poker;
    using Assets.Scripts.Server;
    using DG.Tweening;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Scene singleton for the table. Seat index 0 in PlayerManagers is always the local player;
    /// every other seat index comes from ConvertPosFromServer.
    /// </summary>
    public class PokerManager : BSingleton<PokerManager>
    {
        public GameObject PanelGame;
        /// <summary>
        /// Default number of chips in a stacked chip animation. It is also the divisor IeMoveChip
        /// uses to split the chips into three columns.
        /// </summary>
        private const int MaxChip = 12;

        [HideInInspector]
        public Assets.Scripts.Server.PokerHub Hub;
        public GameObject PanelPlayers;
        public GameObject FullHouseEff;
        public GameObject FourOfAKindEff;
        public GameObject StraightFlushEff;
        public GameObject FlushEff;
        public GameObject StraightEff;
        public GameObject RankEffect;
        public Text TxtRank;
        /// <summary>
        /// Indexed by local seat, 0 to 5, with the local player at 0. ConvertPos and
        /// ConvertPosFromServer both assume this six-seat layout.
        /// </summary>
        public List<PokerPlayerManager> PlayerManagers;
        public FlashMessageManager FlashMessage;
        public PokerButtonManager ButtonManager;
        public PokerCommunityCard CommunityCardManager;

        [SerializeField]
        public List<Sprite> CardSprites;

        [SerializeField]
        public Sprite CardHideSprite;

        [SerializeField]
        public Button BtnBack;

        [SerializeField]
        public Button BtnChat;

        [SerializeField]
        public Button BtnBuyChip;
        public Text TxtRoomInfo;
        public Text TxtBetInfo;
        public Text TxtSession;
        [HideInInspector]
        public List<GameObject> PoolCardObj;
        [HideInInspector]
        public List<GameObject> PoolChipObj;
        [HideInInspector]
        public List<GameObject> PoolChipPlayer;
        public GameObject CardTemp;
        public GameObject ChipTemp;
        public CardGameChip ChipPot;
        /// <summary>
        /// Must stay index-aligned with PlayerManagers, because Refund shows the refund chip at the
        /// same index as the matching seat.
        /// </summary>
        public List<CardGameChip> ChipRefunds;
        private PlayerModel _myPlayer;
        public GameSession Session;
        public TimerPoker Timer;
        [HideInInspector]
        public long CurrentPot;
        /// <summary>
        /// Dealer's account id. It starts as the session owner and is replaced whenever
        /// MappingPlayer sees a player flagged IsDealer. The Waiting phase shows its timer on this
        /// account.
        /// </summary>
        private long _ownerId;
        private AccountModel _accountInfo;
        private int _minBet;
        /// <summary>
        /// Local wallet balance in the table's currency, set in MappingPlayer and lowered in
        /// UpdateAccount after a chip purchase. It caps the buy-in range in ShowBuyChip.
        /// </summary>
        private long _currentBalance;
        /// <summary>
        /// Handle to the pending invite animation, kept so a new turn or a finished action can stop
        /// it before it fires.
        /// </summary>
        private Coroutine _coInvite;
        /// <summary>
        /// Toggle for the back button. While true, the next press asks the hub to leave; while
        /// false, the next press cancels that request.
        /// </summary>
        private bool _isLeaveRoom = true;

        private void Start()
        {
            // Passes MaxChip and the slot jackpot type to the quick-link loader under the "Canvas"
            // object.
            BDontDestroySingleton<QuickLinkLoader>.Instance.InitQuickLink(MaxChip, "Canvas", LIST_JACKPOT_TYPE.SLOT);
            // The current hub is cast to PokerHub, so this scene must be entered with a poker hub
            // active, or the cast throws InvalidCastException.
            this.Hub = (PokerHub)BDontDestroySingleton<GameManager>.Instance.CurGameHub;
            this.Hub.ClientListener(this);
            this.BtnBack.onClick.AddListener(RegisterLeaveRoom);

            // Opens the buy-in dialog using the cached balance and the local player's chips. This
            // depends on JoinGame having set _myPlayer.
            this.BtnBuyChip.onClick.AddListener((() =>
            {
                this.ShowBuyChip(this._currentBalance, this._myPlayer.Chips);
            }));
            // Opens room selection with money type 1 when the account's NormelorBalance is over
            // 1000, otherwise 0. For example, a balance of 1500 selects 1.
            BSingleton<ChooseRoomManager>.Instance.Init(BDontDestroySingleton<GameManager>.Instance.CurGame,
            (GameManager.EMoneyType)(BDontDestroySingleton<GameManager>.Instance.AccountInfo.NormelorBalance > 1000 ? 1 : 0));
            BSingleton<HeaderManager>.Instance.Show();
            // The table panel stays hidden until JoinGame is called.
            this.PanelGame.SetActive(false);
        }

        /// <summary>
        /// Switches from the lobby to the table. It caches session values, then rebuilds every seat
        /// through Init.
        /// </summary>
        public void JoinGame(GameSession session, TimerPoker timer)
        {
            this.PanelGame.SetActive(true);
            BSingleton<HeaderManager>.Instance.Hide();
            BSingleton<ChooseRoomManager>.Instance.Hide();
            BSingleton<BuyChipManager>.Instance.Hide();
            FlashMessage.Hide();
            this._accountInfo = BDontDestroySingleton<GameManager>.Instance.AccountInfo;
            this.Session = session;
            this.Timer = timer;
            this.CurrentPot = this.Session.GameLoop.TempPot;
            this._ownerId = this.Session.OwnerId;
            this._minBet = this.Session.MinBet;
            // Dictionary indexer: if the local account is not among the session's players, this
            // throws KeyNotFoundException.
            this._myPlayer = this.Session.Players[this._accountInfo.AccountID];

            BDontDestroySingleton<GameManager>.Instance.CurCardGameMinBet = new CardGameMinBet(this.Session.MinBet,
                (byte)this.Session.MoneyType);

            BSingleton<CardGameBackgroundManager>.Instance.SetBackGround(this.Session.MoneyType == MoneyType.NORMELOR);
            
            // Buying chips is allowed only while the local player is not in a hand.
            Utils.EnableWithSprite(this.BtnBuyChip, this._myPlayer.Status != PlayerStatus.PLAYING);
            this.Init();
        }

        /// <summary>
        /// Resets every seat, pool object, refund chip, rank effect and community card, then
        /// redraws the table from Session. Callers must set Session and _myPlayer first, because
        /// MappingPlayer places the other seats relative to _myPlayer.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < this.PlayerManagers.Count; i++)
            {
                this.PlayerManagers[i].Init();
            }
            for (int i = 0; i < this.PoolCardObj.Count; i++)
            {
                this.PoolCardObj[i].SetActive(false);
            }
            for (int i = 0; i < this.PoolChipObj.Count; i++)
            {
                this.PoolChipObj[i].SetActive(false);
            }
            for (int i = 0; i < this.PoolChipPlayer.Count; i++)
            {
                this.PoolChipPlayer[i].SetActive(false);
            }
            for (int i = 0; i < this.ChipRefunds.Count; i++)
            {
                this.ChipRefunds[i].Hide();
            }
            HideSpecialCard();
            this.CommunityCardManager.Init();
            ButtonManager.DisableButton();

            this.MappingRoomInfo();
            this.MappingPlayer(this.Session.Players);
            // With one player or none, the waiting-for-players text is shown; otherwise the
            // waiting-for-next-hand text is shown. Both stay up until the later branch or a phase
            // change hides them.
            this.FlashMessage.ShowMessageNotHide(this.Session.CountPlayers <= 1 ? "CHỜ NGƯỜI CHƠI" : "CHỜ VÁN MỚI");
            // Joining mid-hand, at a phase ordered after Waiting, restores the pot, the community
            // cards and each player's cards instead of waiting for the next deal.
            if (this.Session.GameLoop.Phrase > PokerPhrases.Waiting)
            {
                this.ChipPot.Show(this.Session.GameLoop.TempPot);
                this.CommunityCardManager.ShowComCards(this.Session.GameLoop.CommunityCards);
                this.FakeCardsPlayer(this.Session.Players);
                this.FlashMessage.Hide();
            }
        }

        /// <summary>
        /// Returns the first inactive pooled card, or instantiates a new inactive one and adds it
        /// to the pool. Callers must activate the returned object to claim it; otherwise the next
        /// call returns the same one.
        /// </summary>
        public GameObject GetCardObj()
        {
            for (int i = 0; i < this.PoolCardObj.Count; i++)
            {
                if (!this.PoolCardObj[i].activeSelf)
                {
                    return this.PoolCardObj[i];
                }
            }
            GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.CardTemp);
            item.SetActive(false);
            this.PoolCardObj.Add(item);
            return item;
        }

        /// <summary>
        /// Same pooling rule as GetCardObj, for the small chips used in stacked chip animations.
        /// </summary>
        public GameObject GetChipObj()
        {
            for (int i = 0; i < this.PoolChipObj.Count; i++)
            {
                if (!this.PoolChipObj[i].activeSelf)
                {
                    return this.PoolChipObj[i];
                }
            }
            GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.ChipTemp);
            item.SetActive(false);
            this.PoolChipObj.Add(item);
            return item;
        }

        /// <summary>
        /// Same pooling rule, but new entries are clones of ChipPot's object, so each carries a
        /// CardGameChip component for IeMoveChipOne.
        /// </summary>
        public GameObject GetChipPlayer()
        {
            for (int i = 0; i < this.PoolChipPlayer.Count; i++)
            {
                if (!this.PoolChipPlayer[i].activeSelf)
                {
                    return this.PoolChipPlayer[i];
                }
            }
            GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.ChipPot.gameObject);
            item.SetActive(false);
            this.PoolChipPlayer.Add(item);
            return item;
        }

        private void MappingRoomInfo()
        {
            // ConvertGameRule's result decides whether a " / rule" suffix is appended to the room
            // name. An empty or null result adds nothing.
            string rule = this.ConvertGameRule(this.Session.Rule);
            this.TxtRoomInfo.text = "Bàn " + (this.Session.MoneyType != MoneyType.NORMELOR ? "Thường: " : "Vip: ") + this.Session.Name + (string.IsNullOrEmpty(rule) ? string.Empty : (" / " + this.ConvertGameRule(this.Session.Rule)));
            this.TxtBetInfo.text = "Mệnh giá: " + Utils.NumberGroup(this._minBet);
            this.TxtSession.text = "#" + this.Session.CurrentGameLoopId;
        }

        /// <summary>
        /// Shows the countdown on the seat whose account matches and hides it on all others, so at
        /// most one seat shows a timer when account ids are distinct.
        /// </summary>
        private void ShowTimer(long accountId, int time)
        {
            foreach (PokerPlayerManager playerManager in this.PlayerManagers)
            {
                if (playerManager.AccountId == accountId)
                {
                    playerManager.ShowTimer(time);
                }
                else
                {
                    playerManager.HideTimer();
                }
            }
        }

        /// <summary>
        /// Rebuilds the in-hand view after joining late. Opponents still in the hand show face-down
        /// cards and folded ones are dimmed, the local player's own cards are shown at seat 0, and
        /// the turn timer is re-armed for whoever is acting.
        /// </summary>
        private void FakeCardsPlayer(Dictionary<long, PlayerModel> players)
        {
            foreach (KeyValuePair<long, PlayerModel> pair in players)
            {
                if (pair.Value.Status == PlayerStatus.PLAYING)
                {
                    if (pair.Key != this._myPlayer.AccountId)
                    {
                        int posFromServer = this.ConvertPosFromServer(pair.Value.Position, this._myPlayer.Position);
                        if (!pair.Value.IsFold)
                        {
                            this.PlayerManagers[posFromServer].ShowOtherPlayerCard();
                        }
                        else
                        {
                            this.PlayerManagers[posFromServer].BlearPlayer(true);
                        }
                    }
                    else
                    {
                        this.PlayerManagers[0].ShowCard(pair.Value.Cards);
                    }
                    if (this.Session.GameLoop.CurrentState.Account == pair.Value.AccountId)
                    {
                        // ClientElapsed is used as the time for the current actor's countdown.
                        this.NotifyStartActions(this.Session.ClientElapsed, this.Session.GameLoop.CurrentState);
                    }
                }
            }
            this.CommunityCardManager.FlipCommunityCards(this.Session.GameLoop.CommunityCards);
        }

        /// <summary>
        /// Updates the refunded seat, then shows a refund chip at that seat's index in ChipRefunds.
        /// Unknown accounts are ignored.
        /// </summary>
        public void Refund(long accountId, long amount, long chips, long pot)
        {
            foreach (PokerPlayerManager playerManager in this.PlayerManagers)
            {
                if (playerManager.AccountId == accountId)
                {
                    playerManager.Refund(amount, chips);
                    ChipRefunds[PlayerManagers.IndexOf(playerManager)].Show(accountId, amount);
                    break;
                }
            }
        }

        /// <summary>
        /// Central handler for phase changes. The new session always replaces the stored one;
        /// shared work runs first, then exactly one phase branch runs.
        /// </summary>
        public void NotifyChangePhrase(GameSession session, int time)
        {
            this.Session = session;
            this.TxtSession.text = "#" + this.Session.CurrentGameLoopId;
            // Phases ordered before Waiting refresh the seats and auto-play options, and clear
            // action effects after a one-second delay.
            if (this.Session.GameLoop.Phrase < PokerPhrases.Waiting)
            {
                this.MappingPlayer(session.Players);
                this.ButtonManager.ShowAuto(this._myPlayer.AutoList, this._myPlayer.Auto);

                this.StartCoroutine(this.HideEffectTimeOut());
            }
            // Any phase ordered after Deal first sweeps each seat's bet into the pot.
            if (this.Session.GameLoop.Phrase > PokerPhrases.Deal)
            {
                this.StartCoroutine(this.MoveChipToPot());
            }
            // While a hand is running and the local player is still in it, buying chips is blocked
            // and any open buy dialog is closed.
            if (((this.Session.GameLoop.Phrase > PokerPhrases.WaitingMorePlayers) && (this.Session.GameLoop.Phrase < PokerPhrases.Waiting)) && (this._myPlayer.Status == PlayerStatus.PLAYING && !this._myPlayer.IsFold))
            {
                Utils.DisableWithSprite(this.BtnBuyChip);
                BSingleton<BuyChipManager>.Instance.Hide();
            }
            List<Card> commCards = this.Session.GameLoop.CommunityCards;
            // Waiting ends a hand: the whole table is reset, the dealer's timer starts and the pot
            // snapshot is refreshed.
            if (this.Session.GameLoop.Phrase == PokerPhrases.Waiting)
            {
                this.Init();
                Utils.EnableWithSprite(BtnBuyChip);
                ShowTimer(this._ownerId, this.Session.ClientElapsed);
                CurrentPot = Session.GameLoop.TempPot;

                // Prompts a rebuy when the stack is below two minimum bets. For example, with a
                // 100 bet and 150 chips, 150 < 200 opens the dialog.
                if (_myPlayer.Chips < 2 * _minBet) ShowBuyChip(this._currentBalance, this._myPlayer.Chips);
            }
            else if (this.Session.GameLoop.Phrase == PokerPhrases.PreFlop)
            {
                FlashMessage.Hide();
                CommunityCardManager.Init();
                ChipPot.Hide();
                // PreFlop clears the previous board and pot, then runs the dealing animation.
                StartCoroutine(FlipCard(Session.Players));
            }
            else if (this.Session.GameLoop.Phrase == PokerPhrases.Flop)
            {
                this.StartCoroutine(this.ShowChipPot());
                this.CommunityCardManager.FlipCommunityCards(commCards);
            }
            else if (this.Session.GameLoop.Phrase == PokerPhrases.Turn)
            {
                this.StartCoroutine(this.ShowChipPot());
                this.CommunityCardManager.FlipCommunityCards(commCards);
            }
            else if (this.Session.GameLoop.Phrase == PokerPhrases.River)
            {
                this.StartCoroutine(this.ShowChipPot());
                this.CommunityCardManager.FlipCommunityCards(commCards);
            }
            else if (this.Session.GameLoop.Phrase == PokerPhrases.Showdown)
            {
                this.StartCoroutine(this.ShowChipPot());
                this.StartCoroutine(this.ShowResult(this.Session.Players, commCards, this.Session.GameLoop.ListWinnerIDs));
            }
        }

        /// <summary>
        /// Waits half a second, after the sweep started by MoveChipToPot, before redrawing the pot
        /// total.
        /// </summary>
        private IEnumerator ShowChipPot()
        {
            yield return new WaitForSeconds(.5f);
            this.ChipPot.Show(this.Session.GameLoop.TempPot);
        }

        /// <summary>
        /// Showdown sequence. Opponents' cards are revealed 0.2 s apart, and every opponent costs
        /// that delay even if folded. Each winner in turn is credited and highlighted, the chips
        /// are gathered, and finally the local cards are dimmed if the local player folded.
        /// </summary>
        private IEnumerator ShowResult(Dictionary<long, PlayerModel> players, List<Card> comCards, List<long> playerWins)
        {
            foreach (KeyValuePair<long, PlayerModel> pair in players)
            {
                if (pair.Key != this._myPlayer.AccountId)
                {
                    int posFromServer = this.ConvertPosFromServer(pair.Value.Position, this._myPlayer.Position);
                    if (!pair.Value.IsFold)
                    {
                        this.PlayerManagers[posFromServer].FlipCard(pair.Value.Cards);
                    }
                    yield return new WaitForSeconds(.2f);
                }
            }
            foreach (long winnerId in playerWins)
            {
                ChipPot.Hide();
                // A winner's refund chip is found by account id among ChipRefunds. Its MoveChipTo
                // is called below, so each winner needs a matching entry here.
                CardGameChip winner = ChipRefunds.Find(x => x.AccountId == winnerId);

                // The rank effect comes from CommunityCardManager.RankCard and is shown only when
                // its have flag is set.
                if (this.CommunityCardManager.RankCard.have) this.ShowSpecialCard(this.CommunityCardManager.RankCard.familyName);

                foreach (PokerPlayerManager player in this.PlayerManagers)
                {
                    if (player.AccountId == winnerId)
                    {
                        // Adds the full CurrentPot to the displayed coins of this winner.
                        player.UpdateCoin(player.Chip + this.CurrentPot);
                        player.ShowCardResult(this.CommunityCardManager.RankCard.ranks);
                        break;
                    }
                }
                yield return new WaitForSeconds(.5f);
                this.StartCoroutine(winner.MoveChipTo(this.ChipPot.gameObject, .5f));
            }
            // After all winners are handled, their bet chips are hidden.
            foreach (long winnerId in playerWins)
            {
                foreach (PokerPlayerManager player in this.PlayerManagers)
                {
                    if (player.AccountId == winnerId)
                    {
                        player.PlayerChip.Hide();
                        break;
                    }
                }
            }
            // Every refund chip, winners' and others' alike, is sent toward the pot position.
            foreach (CardGameChip player in this.ChipRefunds)
            {
                this.StartCoroutine(player.MoveChipTo(this.ChipPot.gameObject, .5f));
            }
            yield return new WaitForSeconds(1f);
            this.PlayerManagers[0].PlayerCard.BlearCard(this._myPlayer.IsFold);
        }
        /// <summary>
        /// Clears all rank effects, then enables one. HighCard through ThreeOfAKind share
        /// RankEffect with a text label, while the stronger hands each have their own effect
        /// object. StraightFlush and RoyalFlush share one. Values outside the switch leave every
        /// effect hidden.
        /// </summary>
        private void ShowSpecialCard(FamilyName rank)
        {
            this.HideSpecialCard();
            switch (rank)
            {
                case FamilyName.HighCard:
                    this.RankEffect.SetActive(true);
                    this.TxtRank.text = ("BÀI CAO");
                    break;

                case FamilyName.OnePair:
                    this.RankEffect.SetActive(true);
                    this.TxtRank.text = ("ĐÔI");
                    return;

                case FamilyName.TwoPair:
                    this.RankEffect.SetActive(true);
                    this.TxtRank.text = ("THÚ");
                    return;

                case FamilyName.ThreeOfAKind:
                    this.RankEffect.SetActive(true);
                    this.TxtRank.text = ("XÁM");
                    return;

                case FamilyName.Straight:
                    this.StraightEff.SetActive(true);
                    return;

                case FamilyName.Flush:
                    this.FlushEff.SetActive(true);
                    return;

                case FamilyName.FullHouse:
                    this.FullHouseEff.SetActive(true);
                    return;

                case FamilyName.FourOfAKind:
                    this.FourOfAKindEff.SetActive(true);
                    return;

                case FamilyName.StraightFlush:
                case FamilyName.RoyalFlush:
                    this.StraightFlushEff.SetActive(true);
                    return;
            }
        }

        /// <summary>
        /// Applies each player model to a seat and records the dealer. The local player always goes
        /// to seat 0 and refreshes _myPlayer and _currentBalance. Other seats use
        /// _myPlayer.Position as it stands when they are reached.
        /// </summary>
        private void MappingPlayer(Dictionary<long, PlayerModel> playerModels)
        {
            foreach (KeyValuePair<long, PlayerModel> pair in playerModels)
            {
                AccountModel account = pair.Value.Account;
                if (pair.Value.IsDealer)
                {
                    this._ownerId = pair.Key;
                }
                if (pair.Key == this._accountInfo.AccountID)
                {
                    this._myPlayer = pair.Value;
                    // Balance comes from the wallet matching the table's money type: NORMELOR tables
                    // use NormelorBalance, others CoinBalance.
                    this._currentBalance = this.Session.MoneyType != MoneyType.NORMELOR ? this._myPlayer.Account.CoinBalance : this._myPlayer.Account.NormelorBalance;
                    this.PlayerManagers[0].SetPlayerInfo(account.AccountID, account.NickName, pair.Value.Chips, account.AvatarID, pair.Value.IsDealer, true, pair.Value.BetInRound);
                    // Spectators and folded players are dimmed.
                    this.PlayerManagers[0].BlearPlayer((pair.Value.Status == PlayerStatus.VIEWER) || pair.Value.IsFold);
                }
                else
                {
                    int posFromServer = this.ConvertPosFromServer(pair.Value.Position, this._myPlayer.Position);
                    this.PlayerManagers[posFromServer].SetPlayerInfo(account.AccountID, account.NickName, pair.Value.Chips, account.AvatarID, pair.Value.IsDealer, false, pair.Value.BetInRound);
                    this.PlayerManagers[posFromServer].BlearPlayer((pair.Value.Status == PlayerStatus.VIEWER) || pair.Value.IsFold);
                    // Opponents still in the hand, during phases ordered after Deal and before
                    // Waiting, get face-down cards.
                    if (((pair.Value.Status == PlayerStatus.PLAYING) && (this.Session.GameLoop.Phrase > PokerPhrases.Deal)) && ((this.Session.GameLoop.Phrase < PokerPhrases.Waiting) && !pair.Value.IsFold))
                    {
                        this.PlayerManagers[posFromServer].ShowOtherPlayerCard();
                    }
                }
            }
        }

        /// <summary>
        /// Seats a newcomer relative to the local player. Only spectators are dimmed; other
        /// statuses are left at full brightness.
        /// </summary>
        public void PlayerJoin(PlayerModel player)
        {
            AccountModel account = player.Account;
            int posFromServer = this.ConvertPosFromServer(player.Position, this._myPlayer.Position);
            this.PlayerManagers[posFromServer].SetPlayerInfo(account.AccountID, account.NickName, player.Chips, account.AvatarID, player.IsDealer, false, player.BetInRound);
            this.PlayerManagers[posFromServer].BlearPlayer(player.Status == PlayerStatus.VIEWER);
        }

        /// <summary>
        /// When the local player leaves, the table is hidden and the lobby returns. _isLeaveRoom is
        /// reset so the next back press starts a new leave request. When someone else leaves, only
        /// that seat is cleared.
        /// </summary>
        public void PlayerLeave(long accountId, string reason)
        {
            if (accountId == this._myPlayer.AccountId)
            {
                FlashMessage.Hide();
                _isLeaveRoom = true;
                this.PanelGame.SetActive(false);
                BSingleton<HeaderManager>.Instance.Show();
                BSingleton<ChooseRoomManager>.Instance.Show();
                foreach (PokerPlayerManager player in this.PlayerManagers)
                {
                    player.HideChat();
                }
            }
            else
            {
                foreach (PokerPlayerManager player in this.PlayerManagers)
                {
                    if (player.AccountId == accountId)
                    {
                        player.Init();
                        player.HideChat();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only a status value of 2 turns the seat's leave marker on; any other value turns it off.
        /// </summary>
        public void UpdateConnectionStatus(long accountId, int connectionStatus)
        {
            foreach (PokerPlayerManager player in this.PlayerManagers)
            {
                if (player.AccountId == accountId)
                {
                    player.ShowLeaveRoom(connectionStatus == 2);
                    break;
                }
            }
        }

        /// <summary>
        /// Starts a turn. Any pending invite animation is replaced, the actor's timer and effects
        /// are reset, and every action button is disabled. Buttons are re-enabled only when the
        /// actor is the local player.
        /// </summary>
        public void NotifyStartActions(int time, PokerState state)
        {
            if (_coInvite != null) StopCoroutine(_coInvite);
            _coInvite = StartCoroutine(ShowAniInvite(time));
            this.ShowTimer(state.Account, time);
            foreach (PokerPlayerManager player in this.PlayerManagers)
            {
                if (player.AccountId == state.Account)
                {
                    player.HideEffect();
                    break;
                }
            }
            this.ButtonManager.DisableButton();
            if (this._myPlayer.AccountId == state.Account)
            {
                this.ButtonManager.ShowAction(state.Actions);
            }
        }

        /// <summary>
        /// Fires the background invite cue halfway through the turn. For example, a 20 s turn
        /// triggers it after 10 s.
        /// </summary>
        private IEnumerator ShowAniInvite(int time)
        {
            yield return new WaitForSeconds(time / 2f);
            BSingleton<CardGameBackgroundManager>.Instance.OnInvite();
        }

        /// <summary>
        /// Ends a turn. The pending invite is cancelled, the auto-play options come from the acting
        /// player's model, and that seat shows the action taken and loses its timer.
        /// </summary>
        public void NotifyFinishActions(long accountId, Assets.Scripts.Model.Poker.PokerRoundDetail roundDetail, int pot, PlayerModel player)
        {
            if (_coInvite != null) StopCoroutine(_coInvite);
            this.ButtonManager.ShowAuto(player.AutoList, player.Auto); 
            for (int i = 0; i < this.PlayerManagers.Count; i++)
            {
                if (this.PlayerManagers[i].AccountId == accountId)
                {
                    this.PlayerManagers[i].ShowAction(roundDetail);
                    this.PlayerManagers[i].HideTimer();
                    if (this._myPlayer.AccountId == accountId)
                    {
                        this.ButtonManager.DisableButton();
                        // When the local player folds, chip buying is re-enabled and the own cards
                        // are dimmed.
                        if (roundDetail.Action == PokerActions.Fold)
                        {
                            Utils.EnableWithSprite(this.BtnBuyChip);
                            this.PlayerManagers[0].PlayerCard.BlearCard(true);
                        }
                    }
                    else if (roundDetail.Action == PokerActions.Fold)
                    {
                        // An opponent who folds has their cards removed, and the seat index is
                        // passed along.
                        this.PlayerManagers[i].RemoveOtherPlayerCard(i);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the buy-in range as 20 to 200 minimum bets minus the chips already held, with the
        /// top also capped by the balance. For example, a 100 bet, 500 chips and a 30000 balance
        /// give a range of 1500 to 19500. With 25000 chips the top is -5000, so a message is shown
        /// and no dialog opens.
        /// </summary>
        public void ShowBuyChip(long currentBalance, long currentChip)
        {
            byte moneyType = (byte)this.Session.MoneyType;
            long minBuyIn = System.Math.Max(0, 20 * _minBet - currentChip);
            long maxBuyIn = System.Math.Min(200 * _minBet - currentChip, currentBalance);
            if(maxBuyIn <= minBuyIn)
            {
                FlashMessage.ShowMessage("Bạn không thể mang thêm chip",3,0);
                return;
            }
            // minBuyIn is cast to int for the dialog. It is at least 0 and at most 20 minimum
            // bets.
            BSingleton<BuyChipManager>.Instance.Init(_minBet, moneyType, (int)minBuyIn, maxBuyIn, currentBalance, 2, null);
        }

        /// <summary>
        /// Updates the displayed stack of the matching seat. For the local player it also subtracts
        /// the purchase locally; for example, a 10000 balance and a 2000 buy leave 8000.
        /// </summary>
        public void UpdateAccount(AccountModel accountModel, int currentChip, int chipBuy)
        {
            foreach (PokerPlayerManager playerManager in this.PlayerManagers)
            {
                if (playerManager.AccountId == accountModel.AccountID)
                {
                    playerManager.UpdateCoin(currentChip);
                    break;
                }
            }
            if (this._myPlayer.AccountId == accountModel.AccountID)
            {
                this._currentBalance -= chipBuy;
                this._myPlayer.Chips = currentChip;
            }
        }

        /// <summary>
        /// Stores the local auto-play choice and redraws the auto buttons with it.
        /// </summary>
        public void PlayerCheckAuto(PokerAuto pokerAuto)
        {
            this._myPlayer.Auto = pokerAuto;
            this.ButtonManager.ShowAuto(this._myPlayer.AutoList, pokerAuto);
        }

        /// <summary>
        /// Reveals an opponent's cards. The local seat is skipped because its cards are already
        /// face up.
        /// </summary>
        public void PlayerFlipCards(long accountId, List<Card> cards)
        {
            foreach (PokerPlayerManager playerManager in this.PlayerManagers)
            {
                if (playerManager.AccountId == accountId && playerManager.AccountId != this._myPlayer.AccountId)
                {
                    playerManager.FlipCard(cards);
                    break;
                }
            }
        }

        /// <summary>
        /// Maps a server seat to a local seat so the local player lands on 0, assuming six seats
        /// numbered 0 to 5. For example, myPos 2 and pos 4 give 6+2-4 = 4; myPos 4 and pos 1 give
        /// 3; equal positions give 0.
        /// </summary>
        private int ConvertPosFromServer(int pos, int myPos)
        {
            return (myPos < pos) ? ((6 + myPos) - pos) : (myPos - pos);
        }

        private string ConvertGameRule(PokerRules gameRule)
        {
            return null;
        }

        private void RegisterLeaveRoom(bool isLeave)
        {
            this._isLeaveRoom = isLeave;
            this.RegisterLeaveRoom();
        }
        /// <summary>
        /// The back button alternates between registering a leave and cancelling it. The flag flips
        /// right away and does not wait for the hub's reply; the reply only controls whether the
        /// confirmation message is shown.
        /// </summary>
        private void RegisterLeaveRoom()
        {
            if (this._isLeaveRoom)
            {
                this.Hub.LeaveGame((isSuccess) =>
                {
                    if (isSuccess)
                    {
                        FlashMessage.ShowMessage("Bạn đã đăng kí rời bàn. Ấn quay lại để hủy đăng kí",5,0);
                    }
                });
                this._isLeaveRoom = false;
            }
            else
            {
                this.Hub.UnregisterLeaveRoom();
                this._isLeaveRoom = true;
            }
        }

        public void Message(string message,int timeout)
        {
            this.FlashMessage.ShowMessage(message,5,0);
        }

        /// <summary>
        /// Chat text containing the emoticon marker is shown as an emotion, with the marker
        /// removed; anything else is shown as a speech message. Both stay for 3 seconds on the
        /// sender's seat.
        /// </summary>
        public void RecieveMessage(int accountId, string accountName, string message)
        {
            foreach (PokerPlayerManager playerManager in this.PlayerManagers)
            {
                if (playerManager.AccountId == accountId)
                {
                    if (message.Contains("__<emoticon>"))
                    {
                        playerManager.ShowEmotion(message.Replace("__<emoticon>", string.Empty), 3f);
                    }
                    else
                    {
                        playerManager.ShowMessage(message, 3f);
                    }
                    break;
                }
            }
        }
        public void Error(string message, int remain, int timeout)
        {
            Debug.Log("Error");
        }

        public void StopHub(string reason)
        {
            BDontDestroySingleton<GameManager>.Instance.StopGame(reason);
        }

        public void ForceLogout(string reason)
        {
            BDontDestroySingleton<GameManager>.Instance.ForceLogout(reason);
        }

        /// <summary>
        /// Flies one pooled card from the deal point to toPos. Moving and spinning take 80% of the
        /// duration while the card scales up to 80% of endScale; two 10% steps then scale it to 95%
        /// and to full size. The card is left active, and FlipCard hides it afterwards.
        /// </summary>
        private IEnumerator IeFlyCard(Vector3 toPos, float endScale, float zRotation, float duration)
        {
            GameObject cardTemp = this.GetCardObj();
            cardTemp.SetActive(true);
            cardTemp.transform.SetParent(this.PanelPlayers.transform);
            cardTemp.transform.SetAsLastSibling();
            cardTemp.transform.localScale = new Vector3(.2f, .2f, 1);
            cardTemp.transform.localPosition = new Vector3(6f, 206.0f, 0f);
            cardTemp.transform.localRotation = Quaternion.Euler(Vector3.zero);
            cardTemp.transform.DOLocalMove(toPos, .8f * duration);
            cardTemp.transform.DOLocalRotate(new Vector3(0, 0, zRotation), .8f * duration, RotateMode.FastBeyond360);
            yield return cardTemp.transform.DOScale(.8f * endScale, .8f * duration).WaitForCompletion();
            yield return cardTemp.transform.DOScale(.95f * endScale, .1f * duration).WaitForCompletion();
            yield return cardTemp.transform.DOScale(endScale, .1f * duration).WaitForCompletion();
        }

        /// <summary>
        /// Reverse flight: a card starts at a seat, returns to the deal point and fades out while
        /// spinning. Afterwards it is deactivated and its colour is reset to opaque white, so the
        /// pooled card is not transparent the next time it is used.
        /// </summary>
        public IEnumerator IeMoveCardToDealer(int pos, float duration)
        {
            GameObject cardTemp = this.GetCardObj();
            cardTemp.SetActive(true);
            cardTemp.transform.SetParent(this.PanelPlayers.transform);
            cardTemp.transform.SetAsLastSibling();
            cardTemp.transform.localScale = new Vector3(.49f, .49f, 1);
            cardTemp.transform.localPosition = this.ConvertPos(pos);
            cardTemp.transform.localRotation = Quaternion.Euler(Vector3.zero);
            cardTemp.transform.DOLocalMove(new Vector3(6f, 206.0f, 0f), duration);
            cardTemp.GetComponent<Image>().DOFade(0, duration);
            // The rotation tween is awaited, and it has the same duration as the move and the
            // fade, so all three end together.
            yield return cardTemp.transform.DOLocalRotate(new Vector3(0, 0, 350), duration, RotateMode.FastBeyond360).WaitForCompletion();
            cardTemp.SetActive(false);
            cardTemp.GetComponent<Image>().color = Color.white;
        }

        /// <summary>
        /// Deals two cards to a seat, one after the other, each taking half the duration. The
        /// second card is offset right by distance.x and down by distance.y, and each card gets a
        /// different spin.
        /// </summary>
        private IEnumerator IeFlipCard(int pos, float endScale, Vector2 distance, float duration)
        {
            Vector3 toPos = this.ConvertPos(pos);
            yield return this.StartCoroutine(this.IeFlyCard(toPos, endScale, -350, duration / 2));
            yield return this.StartCoroutine(this.IeFlyCard(new Vector3(toPos.x + distance.x, toPos.y - distance.y, toPos.z), endScale, -370, duration / 2));
        }

        private void HideSpecialCard()
        {
            this.FullHouseEff.SetActive(false);
            this.FourOfAKindEff.SetActive(false);
            this.StraightFlushEff.SetActive(false);
            this.FlushEff.SetActive(false);
            this.StraightEff.SetActive(false);
            this.RankEffect.SetActive(false);
        }

        /// <summary>
        /// Dealing animation for PreFlop. Seats are visited from the dealer's local seat down to 0,
        /// then from the last seat down to just above the dealer. For example, with the dealer at
        /// local seat 2 the order is 2,1,0,5,4,3. Only seats with a playing account take part, and
        /// each one costs 0.4 s.
        /// </summary>
        private IEnumerator FlipCard(Dictionary<long, PlayerModel> players)
        {
            // Holds the dealer's local seat. It stays 0 if no player is flagged IsDealer.
            int bigBlind = 0;
            foreach (KeyValuePair<long, PlayerModel> pair in players)
            {
                if (pair.Value.IsDealer)
                {
                    bigBlind = this.ConvertPosFromServer(pair.Value.Position, this._myPlayer.Position);
                    break;
                }
            }
            BSingleton<CardGameBackgroundManager>.Instance.OnSlpitCardPhare1();
            yield return new WaitForSeconds(.2f);

            for (int i = bigBlind; i >= 0; i--)
            {
                if (this.PlayerManagers[i].AccountId > 0 && players.ContainsKey(this.PlayerManagers[i].AccountId) && players[this.PlayerManagers[i].AccountId].Status == PlayerStatus.PLAYING)
                {

                    // The local seat deals larger cards, scale 1.3, with a wider second-card
                    // offset than opponents' seats.
                    if (i == 0)
                    {
                        // Not awaited, so the flights of successive seats overlap while the 0.2 s
                        // waits pace the sound cues.
                        StartCoroutine(IeFlipCard(i, 1.3f, new Vector2(49, 7), 1));
                    }
                    else
                    {
                        StartCoroutine(IeFlipCard(i, 0.49f, new Vector2(12, .5f), 1));
                    }
                    BSingleton<CardGameBackgroundManager>.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(.2f);
                    BSingleton<CardGameBackgroundManager>.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(.2f);
                }
            }

            for (int i = PlayerManagers.Count - 1; i > bigBlind; i--)
            {
                if (this.PlayerManagers[i].AccountId > 0 && players.ContainsKey(this.PlayerManagers[i].AccountId) && players[this.PlayerManagers[i].AccountId].Status == PlayerStatus.PLAYING)
                {

                    if (i == 0)
                    {
                        StartCoroutine(IeFlipCard(i, 1.3f, new Vector2(49, 7), 1));
                    }
                    else
                    {
                        StartCoroutine(IeFlipCard(i, 0.49f, new Vector2(12, .5f), 1));
                    }
                    BSingleton<CardGameBackgroundManager>.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(.2f);
                    BSingleton<CardGameBackgroundManager>.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(.2f);
                }
            }
            
            yield return new WaitForSeconds(.3f);
            BSingleton<CardGameBackgroundManager>.Instance.OnIdle();
            // All flying cards are hidden at once and replaced by static seat cards: backs for
            // opponents and the real cards for the local player, along with each player's current
            // bet.
            foreach (GameObject player in this.PoolCardObj)
            {
                player.SetActive(false);
            }
            for (int i = 0; i < this.PlayerManagers.Count; i++)
            {
                if (this.PlayerManagers[i].AccountId > 0 && players.ContainsKey(this.PlayerManagers[i].AccountId) && players[this.PlayerManagers[i].AccountId].Status == PlayerStatus.PLAYING)
                {
                    if (i != 0)
                    {
                        this.PlayerManagers[i].ShowOtherPlayerCard();
                    }
                    else
                    {
                        this.PlayerManagers[0].FlipCard(players[this.PlayerManagers[0].AccountId].Cards);
                    }
                    this.PlayerManagers[i].PlayerChip.Show(players[this.PlayerManagers[i].AccountId].BetInRound);
                }
            }
        }

        /// <summary>
        /// Local-space position of each seat under PanelPlayers, used as the flight target and
        /// origin. Seat values outside 0 to 5 map to the origin.
        /// </summary>
        private Vector3 ConvertPos(int pos)
        {
            switch (pos)
            {
                case 0:
                    return new Vector3(-83f, -201f, 0);
                case 1:
                    return new Vector3(171.5f, -173.5f, 0);
                case 2:
                    return new Vector3(429.5f, 16, 0);
                case 3:
                    return new Vector3(213.5f, 209.5f, 0);
                case 4:
                    return new Vector3(-213.5f, 209.5f, 0);
                case 5:
                    return new Vector3(-444.5f, 17, 0);
                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Fades a chip in while it jumps once to toPos, then snaps it to newPos, its slot in the
        /// stack.
        /// </summary>
        private IEnumerator IeJumpChip(GameObject chipObj,Vector3 toPos,Vector3 newPos, float dur)
        {
            this.StartCoroutine(Utils.FadeIn(chipObj.GetComponent<Image>(), dur));
            yield return chipObj.transform.DOLocalJump(toPos, 10, 1, dur).WaitForCompletion();
            chipObj.transform.localPosition = newPos;
        }

        /// <summary>
        /// Moves one pot-style chip showing a value from fromPos to toPos with ease in-out, then
        /// deactivates it so the pool can reuse it. Values of zero or less do nothing.
        /// </summary>
        public IEnumerator IeMoveChipOne(Transform parent, long chip, Vector3 fromPos, Vector3 toPos, float scale, float duration)
        {
            if (chip <= 0) yield break;
            GameObject chipTemp = this.GetChipPlayer();
            Transform trans = chipTemp.transform;
            trans.SetParent(parent);
            trans.localPosition = fromPos;
            trans.localScale = new Vector3(scale, scale, 1);
            chipTemp.GetComponent<CardGameChip>().Show(chip);
            this.StartCoroutine(chipTemp.GetComponent<CardGameChip>().FadeIn(duration));
            yield return trans.DOLocalMove(toPos, duration).SetEase(Ease.InOutQuad).WaitForCompletion();
            chipTemp.SetActive(false);
        }
        /// <summary>
        /// Spawns chipNum chips at fromPos, spaced duration/chipNum apart, and stacks them in three
        /// columns 60 units below toPos, 5 units apart. With 12 chips, chips 1 to 5 form the centre
        /// column, 6 to 9 sit 30 to the left at steps 2 to 5, and 10 to 12 sit 30 to the right at
        /// steps 2 to 4. After 1.5 times the duration, all of them are hidden.
        /// </summary>
        public IEnumerator IeMoveChip(Transform parent, Vector3 fromPos, Vector3 toPos, float duration, int chipNum = MaxChip)
        {
            List<GameObject> listChip = new List<GameObject>();
            float xAxis, yAxis, tempAxis = 0;
            toPos.y -= 60;
            for (int j = 1; j <= chipNum; j++)
            {
                if (j <= 5 * chipNum / MaxChip)
                {
                    xAxis = toPos.x;
                    yAxis = toPos.y + j * 5;
                    tempAxis = yAxis;
                }
                else if (j <= 9 * chipNum / MaxChip)
                {
                    xAxis = toPos.x - 30;
                    yAxis = toPos.y + (j - chipNum / 3) * 5;
                }
                else
                {
                    xAxis = toPos.x + 30;
                    yAxis = toPos.y + (j - 2 * chipNum / 3) * 5;
                }
                GameObject chipObj = this.GetChipObj();
                listChip.Add(chipObj);
                chipObj.SetActive(true);
                chipObj.transform.SetParent(parent);
                chipObj.transform.localPosition = fromPos;
                chipObj.transform.localScale = Vector3.one;
                // Each chip first jumps to the centre column at tempAxis, the height last set by a
                // centre-column chip, then snaps to its own slot.
                this.StartCoroutine(this.IeJumpChip(chipObj, new Vector3(toPos.x, tempAxis), new Vector3(xAxis, yAxis), duration));
                yield return new WaitForSeconds(duration / chipNum);
            }
            yield return new WaitForSeconds(1.5f * duration);
            foreach (GameObject chip in listChip)
            {
                chip.SetActive(false);
            }
        }

        /// <summary>
        /// Sweeps each occupied seat's bet into the pot, 0.1 s apart, then hides every pooled chip
        /// after one more second.
        /// </summary>
        private IEnumerator MoveChipToPot()
        {
            foreach (PokerPlayerManager player in this.PlayerManagers)
            {
                if (player.AccountId > 0 && player.BetInRound > 0)
                {
                    yield return new WaitForSeconds(.1f);
                    this.StartCoroutine(player.MoveChipToPot());
                }
            }
            yield return new WaitForSeconds(1f);
            foreach (GameObject chip in this.PoolChipObj)
            {
                chip.SetActive(false);
            }
        }
        /// <summary>
        /// Clears action effects one second after the phase changes, except on seats flagged
        /// IsAllin, which keep theirs.
        /// </summary>
        private IEnumerator HideEffectTimeOut()
        {
            yield return new WaitForSeconds(1f);
            foreach (PokerPlayerManager player in this.PlayerManagers)
            {
                if (player.AccountId > 0 && !player.IsAllin)
                {
                    player.HideEffect();
                }
            }
        }
        private void HideEffect()
        {
            foreach (PokerPlayerManager player in this.PlayerManagers)
            {
                if (player.AccountId > 0)
                {
                    player.HideEffect();
                    player.PlayerChip.gameObject.SetActive(false);
                }
            }
        }
    }
}
