/*
 * Drives the client view of a poker tournament table: the hub calls the public methods as server
 * events arrive, and each one updates the seat managers, the community cards, the chip pot, the
 * buttons and the effects. Seats are laid out relative to the local player, who is always shown in
 * PlayerManagers[0]; server seat numbers pass through ConvertPosFromServer to find the local seat.
 * Session, _myPlayer and _ownerId hold the latest server state and are read by the later handlers
 * and animations. Cards and chips come from three object pools that grow on demand and are
 * recycled by deactivating their objects. Animations run as coroutines using DOTween and
 * UnityEngine timing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Manager.Lobby;
using Assets.Scripts.Model.Tournament.PokerTournament;
using Assets.Scripts.Server.Tournament;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerManager : BSingleton<TourPokerManager>
    {
        /// <summary>
        /// Passed to the quick-link loader at Start; the same count of 12 is also the default chip
        /// count in IeMoveChip.
        /// </summary>
        private const int MaxChip = 12;

        [HideInInspector] public PokerTourHub Hub;

        public GameObject PanelPlayers;
        public GameObject FullHouseEff;
        public GameObject FourOfAKindEff;
        public GameObject StraightFlushEff;
        public GameObject FlushEff;
        public GameObject StraightEff;
        public GameObject RankEffect;
        public GameObject WinJackpotEff;
        public GameObject TableFinalEff;

        public Text TxtRank;
        public Text TxtPrizeJackpot;
        public Text TxtJackpot;
        public Text TxtBetValue;

        /// <summary>
        /// Local seat order: index 0 is the local player, and the other indexes follow
        /// ConvertPosFromServer and ConvertPos.
        /// </summary>
        public List<TourPokerPlayerManager> PlayerManagers;
        public FlashMessageManager FlashMessage;
        public TourPokerButtonManager ButtonManager;
        public TourPokerCommunityCard CommunityCardManager;
        public TourPokerRankingManager RankingManager;

        [SerializeField] public List<Sprite> CardSprites;
        [SerializeField] public Sprite CardHideSprite;

        /// <summary>
        /// Pooled objects: an inactive entry is free for reuse, and an active entry is in use.
        /// </summary>
        [HideInInspector] public List<GameObject> PoolCardObj;
        [HideInInspector] public List<GameObject> PoolChipObj;
        [HideInInspector] public List<GameObject> PoolChipPlayer;

        public GameObject CardTemp;
        public GameObject ChipTemp;
        public GameObject DealerTemp;

        public CardGameChip ChipPot;
        public List<CardGameChip> ChipRefunds;

        /// <summary>
        /// The local player's model, refreshed by MappingPlayer; its Position anchors the seat
        /// rotation for every other player.
        /// </summary>
        private PlayerModel _myPlayer;
        public GameSession Session;

        /// <summary>
        /// Account id of the current dealer; set on join and by ChangeDealer, and read by Init,
        /// Waiting timers and SlpitCard to find the dealing start seat.
        /// </summary>
        private long _ownerId;
        private AccountModel _accountInfo;
        /// <summary>
        /// Handles kept so a new invite delay or fake countdown can stop the previous one before
        /// starting again.
        /// </summary>
        private Coroutine _coInvite, _coFakeTimer;

        private void Start()
        {
            _accountInfo = GameManager.Instance.AccountInfo;
            QuickLinkLoader.Instance.InitQuickLink(MaxChip, "Canvas", LIST_JACKPOT_TYPE.SLOT);
            QuickLinkLoader.Instance.SetBtnListJackpotPosition(new Vector3(590, 225));
            QuickLinkLoader.Instance.SetBtnQuickLinkPosition(new Vector3(590, 125));
            Hub = GameManager.Instance.PokerTourHub;
            // The room is laid out before the hub is given this listener, so the later event
            // handlers find Session and _myPlayer already set.
            JoinRoom(Hub.Session);
            Hub.ClientListener(this);
        }

        private void OnEnable()
        {
            // Polls the jackpot every 5 seconds, starting 2 seconds after the object is enabled;
            // OnDisable cancels it by the same method name.
            InvokeRepeating(nameof(GetJackpot), 2f, 5f);
        }

        private void OnDisable()
        {
            CancelInvoke(nameof(GetJackpot));
        }

        #region JoinRoom

        public void JoinRoom(GameSession session)
        {
            HeaderManager.Instance.Hide();
            FlashMessage.Hide();
            Session = session;
            _ownerId = Session.Dealer;
            // Looks up the local player by account id; MappingPlayer replaces this value whenever
            // the player appears in a seated position.
            _myPlayer = Session.Players.Find(player => player.AccountId == _accountInfo.AccountID);
            TxtBetValue.text = ConvertRoomId(Session.RoomID);
            CardGameBackgroundManager.Instance.SetBackGround(true);
            Init();
        }

        /// <summary>
        /// Resets the table to a clean state and rebuilds it from Session; called on join, on the
        /// Waiting phase and on a table move.
        /// </summary>
        public void Init()
        {
            foreach (var playerManager in PlayerManagers)
            {
                playerManager.Init();
            }

            foreach (var item in PoolCardObj)
            {
                item.SetActive(false);
            }

            foreach (var item in PoolChipObj)
            {
                item.SetActive(false);
            }

            foreach (var item in PoolChipPlayer)
            {
                item.SetActive(false);
            }

            foreach (var refund in ChipRefunds)
            {
                refund.Hide();
            }

            HideSpecialCard();
            WinJackpotEff.SetActive(false);
            TableFinalEff.SetActive(false);
            CommunityCardManager.Init();
            ButtonManager.DisableButton();
            // Stopping the old countdown first keeps repeated Init calls from running two
            // countdowns that overwrite the same flash message.
            if (_coFakeTimer != null) StopCoroutine(_coFakeTimer);
            if (Session.IsFake)
            {
                // A fake session shows a countdown to the tournament start and fills every seat
                // except the local one with placeholder players.
                _coFakeTimer = StartCoroutine(FakeTimer(Session.RemainTime));
                FakePlayer();
            }
            else
            {
                FlashMessage.ShowMessageNotHide("CHỜ VÁN MỚI");
            }

            MappingPlayer(Session.Players);
            TourPokerPlayerManager player = PlayerManagers.Find(p => p.AccountId == _ownerId && _ownerId > 0);
            if (player != null) player.ShowDealer(true);
            // Joining in the middle of a hand: the pot, the board and the card backs of the
            // players in the hand are restored at once, without the dealing animation.
            if (Session.Phrase > PokerPhrases.Waiting)
            {
                ChipPot.Show(Session.TempPot);
                CommunityCardManager.ShowComCards(Session.CommunityCards);
                FakeCardsPlayer(Session.Players);
                FlashMessage.Hide();
            }
        }

        /// <summary>
        /// Shows the remaining time once per second, counting down to 1; a time of zero or less
        /// hides the message at once.
        /// </summary>
        private IEnumerator FakeTimer(int time)
        {
            while (time > 0)
            {
                FlashMessage.ShowMessageNotEffect("CHỜ GIẢI ĐẤU DIỄN RA: " + Utils.SecondToDateTime(time));
                time--;
                yield return new WaitForSeconds(1);
            }

            FlashMessage.Hide();
        }

        /// <summary>
        /// Returns the first inactive pooled card, or a new inactive clone of CardTemp added to the
        /// pool. The object comes back still inactive, so callers must activate it; until then the
        /// next call returns the same object.
        /// </summary>
        public GameObject GetCardObj()
        {
            for (int i = 0; i < PoolCardObj.Count; i++)
            {
                if (!PoolCardObj[i].activeSelf)
                {
                    return PoolCardObj[i];
                }
            }

            GameObject obj = Instantiate(CardTemp);
            obj.SetActive(false);
            PoolCardObj.Add(obj);
            return obj;
        }

        public GameObject GetChipObj()
        {
            for (int i = 0; i < PoolChipObj.Count; i++)
            {
                if (!PoolChipObj[i].activeSelf)
                {
                    return PoolChipObj[i];
                }
            }

            GameObject obj = Instantiate(ChipTemp);
            obj.SetActive(false);
            PoolChipObj.Add(obj);
            return obj;
        }

        /// <summary>
        /// Same pooling as GetCardObj, but new entries are clones of the ChipPot object and are
        /// stored in PoolChipPlayer.
        /// </summary>
        public GameObject GetChipPlayer()
        {
            for (int i = 0; i < PoolChipPlayer.Count; i++)
            {
                if (!PoolChipPlayer[i].activeSelf)
                {
                    return PoolChipPlayer[i];
                }
            }

            GameObject obj = Instantiate(ChipPot.gameObject);
            obj.SetActive(false);
            PoolChipPlayer.Add(obj);
            return obj;
        }

        /// <summary>
        /// Shows the timer only on the seat of accountId and hides it on every other seat; an
        /// accountId of zero or less hides all timers.
        /// </summary>
        private void ShowTimer(long accountId, int time)
        {
            foreach (var t in PlayerManagers)
            {
                if (accountId > 0 && t.AccountId == accountId)
                {
                    t.ShowTimer(time);
                }
                else
                {
                    t.HideTimer();
                }
            }
        }

        /// <summary>
        /// Restores hands without animation: other players in the hand get card backs, or a blur if
        /// folded, the local player gets face-up cards unless folded, and the board is flipped.
        /// Viewers and players who are not Playing are skipped.
        /// </summary>
        private void FakeCardsPlayer(List<PlayerModel> players)
        {
            foreach (var player in players)
            {
                if (player.PlayerStatus != PlayerStatus.Playing || player.Position < 0)
                    continue;
                if (player.AccountId != _myPlayer.AccountId)
                {
                    int pos = ConvertPosFromServer(player.Position, _myPlayer.Position);

                    if (!player.IsFold)
                    {
                        PlayerManagers[pos].ShowOtherPlayerCard();
                    }
                    else
                    {
                        PlayerManagers[pos].BlearPlayer(true);
                    }
                }
                else
                {
                    if (!player.IsFold)
                    {
                        PlayerManagers[0].ShowCard(player.Cards);
                    }
                }
            }

            CommunityCardManager.FlipCommunityCards(Session.CommunityCards);
        }

        public void UpdateConnectionStatus(PokerPlayerStatus playerStatus)
        {
            // Only the first seat with a matching account is updated, because of the break.
            foreach (var playerManager in PlayerManagers.Where(playerManager =>
                playerManager.AccountId == playerStatus.Id))
            {
                playerManager.ShowDisconnected(playerStatus.Status == ConnectionStatus.Disconnected);
                break;
            }
        }

        /// <summary>
        /// Only amount and chips are passed to the seat; the first seat with a matching account
        /// handles the refund.
        /// </summary>
        public void Refund(long accountId, long amount, long chips, long pot)
        {
            foreach (var t in PlayerManagers.Where(t => t.AccountId == accountId))
            {
                t.Refund(amount, chips);
                break;
            }
        }

        /// <summary>
        /// Handles a new phase. The phase is compared by order: every phase before Showdown remaps
        /// the players and refreshes the auto buttons, and every phase after PreFlop up to Showdown
        /// sweeps the bets into the pot. After that, the switch runs the step specific to the
        /// phase.
        /// </summary>
        public void ChangePhrase(int time, GameSession session)
        {
            Session = session;
            CardGameBackgroundManager.Instance.MappingRoomInfo("#" + Session.GameSessionID, string.Empty, string.Empty,
                string.Empty);
            if (Session.Phrase < PokerPhrases.Showdown)
            {
                MappingPlayer(Session.Players);
                ButtonManager.ShowAuto(_myPlayer.AutoList, _myPlayer.Auto);
                // Clears action effects one second later so the last action stays visible briefly;
                // see HideEffectTimeOut for the all-in exception.
                StartCoroutine(HideEffectTimeOut());
            }

            if (Session.Phrase > PokerPhrases.PreFlop && Session.Phrase <= PokerPhrases.Showdown)
            {
                StartCoroutine(MoveChipToPot());
                // The pot total is shown 0.5 seconds later, while MoveChipToPot is still
                // animating.
                StartCoroutine(ShowChipPot());
            }

            var comCards = Session.CommunityCards;
            switch (Session.Phrase)
            {
                case PokerPhrases.Waiting:
                    // A new hand resets everything, refreshes the ranking and runs the waiting
                    // timer on the dealer's seat.
                    Init();
                    RankingManager.GetRanking();
                    ShowTimer(_ownerId, time);
                    break;
                case PokerPhrases.PreFlop:
                    FlashMessage.Hide();
                    CommunityCardManager.Init();
                    ChipPot.Hide();
                    // PreFlop clears the board and pot from the previous hand, then runs the
                    // dealing animation.
                    StartCoroutine(SlpitCard(Session.Players));
                    break;
                // Flop, Turn and River all hand the full current board to the community card
                // manager.
                case PokerPhrases.Flop:
                    CommunityCardManager.FlipCommunityCards(comCards);
                    break;
                case PokerPhrases.Turn:
                    CommunityCardManager.FlipCommunityCards(comCards);
                    break;
                case PokerPhrases.River:
                    CommunityCardManager.FlipCommunityCards(comCards);
                    break;
                case PokerPhrases.Showdown:
                    StartCoroutine(ShowResult(Session.Players, comCards, Session.ListWinnerIDs));
                    break;
            }
        }

        private IEnumerator ShowChipPot()
        {
            yield return new WaitForSeconds(0.5f);
            ChipPot.Show(Session.TempPot);
        }

        /// <summary>
        /// Uses the hand of the first player in the list whose status is Playing to choose the rank
        /// effect. The winners are reported to the background manager, and 3 seconds later each
        /// distinct winner's refund chip runs.
        /// </summary>
        private IEnumerator ShowResult(List<PlayerModel> players, List<Card> comCards, List<long> playerWins)
        {
            var player = players.Find(p => PlayerStatus.Playing == p.PlayerStatus);
            List<Card> list = new List<Card>();
            list.AddRange(player.Cards);
            if (comCards.Count > 0)
            {
                list.AddRange(comCards);
            }

            // The rank effect is shown only when the hand and board total exactly 7 cards.
            if (list.Count == 7)
            {
                ShowSpecialCard(player.BestHandInfo.Name);
            }


            if (playerWins.Count >= 1)
            {
                BSingleton<CardGameBackgroundManager>.Instance.OnResultWin();
                List<int> results = new List<int>();
                // Winner ids are deduplicated and cast to int for the result info; an id listed
                // twice is reported once.
                foreach (var playerWin in playerWins.Distinct())
                {
                    results.Add((int) playerWin);
                }
                CardGameBackgroundManager.Instance.MappingResultInfo(results);
            }

            yield return new WaitForSeconds(3f);
            foreach (var playerWin in playerWins.Distinct())
            {
                // Each winner is matched to a refund chip by AccountId.
                var chipWin = ChipRefunds.Find(x => x.AccountId == playerWin);
                chipWin.Refund();
            }
        }


        public void ShowTableFinal()
        {
            TableFinalEff.SetActive(true);
        }

        /// <summary>
        /// Only one hand effect is visible at a time. Lower ranks share RankEffect with a text
        /// label, higher ranks have their own effect objects, and StraightFlush and RoyalFlush
        /// share one.
        /// </summary>
        private void ShowSpecialCard(FamilyName rank)
        {
            HideSpecialCard();
            switch (rank)
            {
                case FamilyName.HighCard:
                    RankEffect.SetActive(true);
                    TxtRank.text = "BÀI CAO";
                    break;
                case FamilyName.OnePair:
                    RankEffect.SetActive(true);
                    TxtRank.text = "ĐÔI";
                    break;
                case FamilyName.TwoPair:
                    RankEffect.SetActive(true);
                    TxtRank.text = "THÚ";
                    break;
                case FamilyName.ThreeOfAKind:
                    RankEffect.SetActive(true);
                    TxtRank.text = "XÁM";
                    break;
                case FamilyName.Straight:
                    StraightEff.SetActive(true);
                    break;
                case FamilyName.Flush:
                    FlushEff.SetActive(true);
                    break;
                case FamilyName.FullHouse:
                    FullHouseEff.SetActive(true);
                    break;
                case FamilyName.FourOfAKind:
                    FourOfAKindEff.SetActive(true);
                    break;
                case FamilyName.StraightFlush:
                case FamilyName.RoyalFlush:
                    StraightFlushEff.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Places each seated player. A player with a negative Position is a viewer and gets no
        /// seat, and if that viewer is the local player a message is shown. The local player always
        /// goes to seat 0; everyone else is rotated relative to _myPlayer.
        /// </summary>
        private void MappingPlayer(List<PlayerModel> playerModels)
        {
            foreach (var player in playerModels)
            {
                if (player.Position < 0)
                {
                    // player is viewer
                    if (player.AccountId == _accountInfo.AccountID)
                    {
                        FlashMessage.ShowMessage("Bạn đang ở chế độ người xem, xin vui lòng đợi", 3, 0);
                    }

                    continue;
                }

                if (player.AccountId == _accountInfo.AccountID)
                {
                    _myPlayer = player;
                    PlayerManagers[0].SetPlayerInfo(player, true);
                    PlayerManagers[0].BlearPlayer(player.PlayerStatus == PlayerStatus.Waiting || player.IsFold);
                }
                else
                {
                    int pos = ConvertPosFromServer(player.Position, _myPlayer.Position);
                    PlayerManagers[pos].SetPlayerInfo(player, false);
                    PlayerManagers[pos].BlearPlayer(player.PlayerStatus == PlayerStatus.Waiting || player.IsFold);
                    // Card backs for other players are shown only while they are Playing and not
                    // folded, and only in Flop, Turn or River, the phases strictly between PreFlop
                    // and Showdown.
                    if (player.PlayerStatus == PlayerStatus.Playing &&
                        ((Session.Phrase > PokerPhrases.PreFlop && Session.Phrase < PokerPhrases.Showdown) && !player.IsFold))
                    {
                        PlayerManagers[pos].ShowOtherPlayerCard();
                    }
                }
            }
        }

        /// <summary>
        /// Starts at index 1 so the local seat 0 keeps its real data.
        /// </summary>
        private void FakePlayer()
        {
            for (int i = 1; i < PlayerManagers.Count; i++)
            {
                PlayerManagers[i].FakePlayer();
            }
        }

        /// <summary>
        /// Session is updated even for viewers, who then return early without a seat.
        /// </summary>
        public void PlayerJoinRoom(PlayerModel player, GameSession session)
        {
            Session = session;
            if (player.Position < 0)
            {
                return;
            }

            int pos = ConvertPosFromServer(player.Position, _myPlayer.Position);
            PlayerManagers[pos].SetPlayerInfo(player, false);
            PlayerManagers[pos].BlearPlayer(player.PlayerStatus == PlayerStatus.Waiting);
        }

        /// <summary>
        /// When the local player leaves, the game is marked as in the lobby and the leave popup
        /// opens; when another player leaves, only that seat is reset and its chat is hidden.
        /// </summary>
        public void PlayerLeave(long accountId)
        {
            if (accountId == _myPlayer.AccountId)
            {
                FlashMessage.Hide();
                GameManager.Instance.IsInLobby = true;
                PopupTourPokerManager.Instance.ShowLeaveGame();
            }
            else
            {
                foreach (var t in PlayerManagers.Where(t => t.AccountId == accountId))
                {
                    t.Init();
                    t.HideChat();
                    break;
                }
            }
        }

        /// <summary>
        /// A new turn: the invite cue is rescheduled, the acting seat gets the timer and loses its
        /// old action effect, and the action buttons are shown only when the local player is the
        /// one to act.
        /// </summary>
        public void StartActions(int time, PokerState state)
        {
            if (_coInvite != null) StopCoroutine(_coInvite);
            _coInvite = StartCoroutine(ShowAniInvite(time));
            ShowTimer(state.Account, time);
            foreach (var playerManager in PlayerManagers)
            {
                if (playerManager.AccountId == state.Account)
                {
                    playerManager.HideEffect();
                    break;
                }
            }

            ButtonManager.DisableButton();
            if (_myPlayer.AccountId == state.Account)
            {
                ButtonManager.ShowAction(state.Actions);
            }
        }

        /// <summary>
        /// Plays the invite cue at half of the turn time; for example, a 20-second turn plays it
        /// after 10 seconds.
        /// </summary>
        private IEnumerator ShowAniInvite(int time)
        {
            yield return new WaitForSeconds(time / 2f);
            CardGameBackgroundManager.Instance.OnInvite();
        }

        /// <summary>
        /// Ends a turn: stops the pending invite cue, refreshes the auto buttons from the given
        /// player, and shows the action on the acting seat. A fold blurs the local cards when it is
        /// the local player's, or removes the card backs when it is another player's.
        /// </summary>
        public void FinishActions(long accountId, PokerRoundDetail roundDetail, int pot, PlayerModel player)
        {
            if (_coInvite != null) StopCoroutine(_coInvite);
            ButtonManager.ShowAuto(player.AutoList, player.Auto);
            for (int i = 0; i < PlayerManagers.Count; i++)
            {
                if (PlayerManagers[i].AccountId == accountId)
                {
                    PlayerManagers[i].ShowAction(roundDetail);
                    PlayerManagers[i].HideTimer();
                    if (_myPlayer.AccountId == accountId)
                    {
                        ButtonManager.DisableButton();
                        if (roundDetail.Action == PokerActions.Fold)
                        {
                            PlayerManagers[0].BlearCard(true);
                        }
                    }
                    else
                    {
                        if (roundDetail.Action == PokerActions.Fold)
                        {
                            PlayerManagers[i].RemoveOtherPlayerCard(i);
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Reveals another player's cards; the local seat is skipped because those cards are
        /// already face up.
        /// </summary>
        public void PlayerFlipCards(long accountId, List<Card> cards)
        {
            foreach (var playerManager in PlayerManagers)
            {
                if (playerManager.AccountId == accountId && playerManager.AccountId != _myPlayer.AccountId)
                {
                    playerManager.FlipCard(cards);
                    break;
                }
            }
        }
        #endregion

        #region Service
        /// <summary>
        /// Rotates a server seat so the local seat is 0, for six seats. Example: myPos 2, pos 4
        /// gives 6 - 4 + 2 = 4; myPos 4, pos 1 gives 4 - 1 = 3; a player's own position gives 0.
        /// </summary>
        private int ConvertPosFromServer(int pos, int myPos)
        {
            return myPos < pos ? 6 - pos + myPos : myPos - pos;
        }

        public void RecieveMessage(int accountId, string accountName, string message)
        {
            foreach (var t in PlayerManagers)
            {
                if (t.AccountId != accountId) 
                    continue;
                // A message containing the emoticon marker has the marker removed and the rest
                // shown as an emotion; anything else is shown as chat. Both use 3 as the duration
                // argument.
                if (message.Contains("__<emoticon>"))
                {
                    t.ShowEmotion(message.Replace("__<emoticon>", string.Empty), 3);
                }
                else
                {
                    t.ShowMessage(message, 3);
                }

                break;
            }
        }
        #endregion

        #region Effect
        /// <summary>
        /// Flies a pooled card from the deck point (6, 206) to toPos. Move, spin and growth to 80%
        /// of endScale take 80% of the duration, then 95% and 100% of endScale take 10% each. The
        /// card stays active afterwards; SlpitCard hides the whole pool later.
        /// </summary>
        private IEnumerator IeFlyCard(Vector3 toPos, float endScale, float zRotation, float duration)
        {
            var cardTemp = GetCardObj();
            cardTemp.SetActive(true);
            cardTemp.transform.SetParent(PanelPlayers.transform);
            cardTemp.transform.SetAsLastSibling();
            cardTemp.transform.localScale = new Vector3(0.2f, 0.2f, 1);
            cardTemp.transform.localPosition = new Vector3(6f, 206f, 0);
            cardTemp.transform.localRotation = Quaternion.Euler(Vector3.zero);
            cardTemp.transform.DOLocalMove(toPos, 0.8f * duration);
            cardTemp.transform.DOLocalRotate(new Vector3(0, 0, zRotation), 0.8f * duration, RotateMode.FastBeyond360);
            yield return cardTemp.transform.DOScale(0.8f * endScale, 0.8f * duration).WaitForCompletion();
            yield return cardTemp.transform.DOScale(0.95f * endScale, 0.1f * duration).WaitForCompletion();
            yield return cardTemp.transform.DOScale(endScale, 0.1f * duration).WaitForCompletion();
        }

        /// <summary>
        /// Same flight as IeFlyCard, but the card is deactivated at the end, returning it to the
        /// pool.
        /// </summary>
        private IEnumerator IeFlyCardNHide(Vector3 toPos, float endScale, float zRotation, float duration)
        {
            var cardTemp = GetCardObj();
            cardTemp.SetActive(true);
            cardTemp.transform.SetParent(PanelPlayers.transform);
            cardTemp.transform.SetAsLastSibling();
            cardTemp.transform.localScale = new Vector3(0.2f, 0.2f, 1);
            cardTemp.transform.localPosition = new Vector3(6f, 206f, 0);
            cardTemp.transform.localRotation = Quaternion.Euler(Vector3.zero);
            cardTemp.transform.DOLocalMove(toPos, 0.8f * duration);
            cardTemp.transform.DOLocalRotate(new Vector3(0, 0, zRotation), 0.8f * duration, RotateMode.FastBeyond360);
            yield return cardTemp.transform.DOScale(0.8f * endScale, 0.8f * duration).WaitForCompletion();
            yield return cardTemp.transform.DOScale(0.95f * endScale, 0.1f * duration).WaitForCompletion();
            yield return cardTemp.transform.DOScale(endScale, 0.1f * duration).WaitForCompletion();
            cardTemp.SetActive(false);
        }

        /// <summary>
        /// Flies a card from a seat back to the deck point while fading it out, then restores the
        /// color to white so the pooled card is visible the next time it is used.
        /// </summary>
        public IEnumerator IeMoveCardToDealer(int pos, float duration)
        {
            var cardTemp = GetCardObj();
            cardTemp.SetActive(true);
            cardTemp.transform.SetParent(PanelPlayers.transform);
            cardTemp.transform.SetAsLastSibling();
            cardTemp.transform.localScale = new Vector3(0.49f, 0.49f, 1);
            cardTemp.transform.localPosition = ConvertPos(pos);
            cardTemp.transform.localRotation = Quaternion.Euler(Vector3.zero);
            cardTemp.transform.DOLocalMove(new Vector3(6f, 206f, 0), duration);
            cardTemp.GetComponent<Image>().DOFade(0, duration);
            yield return cardTemp.transform.DOLocalRotate(new Vector3(0, 0, 350), duration, RotateMode.FastBeyond360).WaitForCompletion();
            cardTemp.SetActive(false);
            cardTemp.GetComponent<Image>().color = Color.white;
        }

        /// <summary>
        /// Moves the single DealerTemp marker to the target seat, then hides it and turns on that
        /// seat's own dealer display.
        /// </summary>
        public IEnumerator IeMoveDealerToPlayer(Vector3 from, int pos, float dur)
        {
            DealerTemp.SetActive(true);
            DealerTemp.transform.SetAsLastSibling();
            DealerTemp.transform.localPosition = from;
            DealerTemp.transform.localScale = Vector3.one;
            yield return DealerTemp.transform.DOLocalMove(PlayerManagers[pos].transform.localPosition, dur).WaitForCompletion();
            DealerTemp.SetActive(false);
            PlayerManagers[pos].ShowDealer(true);
        }

        /// <summary>
        /// Deals two cards to a seat, each taking half the duration. The second lands offset by
        /// distance, added on x and subtracted on y.
        /// </summary>
        private IEnumerator IeFlipCard(int pos, float endScale, Vector2 distance, float duration)
        {
            var toPos = ConvertPos(pos);
            yield return StartCoroutine(IeFlyCard(toPos, endScale, -350, duration / 2));
            yield return StartCoroutine(IeFlyCard(new Vector3(toPos.x + distance.x, toPos.y - distance.y, toPos.z), endScale, -370, duration / 2));
        }

        private void HideSpecialCard()
        {
            FullHouseEff.SetActive(false);
            FourOfAKindEff.SetActive(false);
            StraightFlushEff.SetActive(false);
            FlushEff.SetActive(false);
            StraightEff.SetActive(false);
            RankEffect.SetActive(false);
        }

        /// <summary>
        /// Dealing animation. Cards go from the dealer seat down to 0, then from the last seat down
        /// to the seat after the dealer; with six seats and the dealer at 2 the order is 2, 1, 0,
        /// 5, 4, 3. Only seats whose account is Playing are dealt, and each takes 0.4 seconds. The
        /// flying cards are then hidden and replaced with the seats' real cards and bets.
        /// </summary>
        private IEnumerator SlpitCard(List<PlayerModel> players)
        {
            // If no seat matches the dealer, dealing starts from seat 0.
            var dealerPos = 0;
            for (var i = 0; i < PlayerManagers.Count; i++)
            {
                if (PlayerManagers[i].AccountId == _ownerId)
                {
                    dealerPos = i;
                    break;
                }
            }
            CardGameBackgroundManager.Instance.OnSlpitCardPhare1();
            yield return new WaitForSeconds(0.2f);
            for (var i = dealerPos; i >= 0; i--)
            {
                var temp = players.Find(x => x.AccountId > 0 && x.AccountId == PlayerManagers[i].AccountId && x.PlayerStatus == PlayerStatus.Playing);
                if (temp != null)
                {
                    // The local seat 0 gets larger cards (scale 1.3) spread wider apart than the
                    // other seats (scale 0.49).
                    StartCoroutine(i == 0
                                ? IeFlipCard(i, 1.3f, new Vector2(49, 7) , 1f)
                                : IeFlipCard(i, 0.49f, new Vector2(12, 0.5f), 1f));

                    CardGameBackgroundManager.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(0.2f);
                    CardGameBackgroundManager.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(0.2f);
                }
            }

            for (var i = PlayerManagers.Count - 1; i > dealerPos; i--)
            {
                var temp = players.Find(x => x.AccountId > 0 && x.AccountId == PlayerManagers[i].AccountId && x.PlayerStatus == PlayerStatus.Playing);
                if (temp != null)
                {                   
                    StartCoroutine(i == 0
                                ? IeFlipCard(i, 1.3f, new Vector2(49, 7), 1f)
                                : IeFlipCard(i, 0.49f, new Vector2(12, 0.5f), 1f));

                    CardGameBackgroundManager.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(0.2f);
                    CardGameBackgroundManager.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(0.2f);
                }
            }

            yield return new WaitForSeconds(0.3f);
            CardGameBackgroundManager.Instance.OnIdle();
            foreach (var obj in PoolCardObj)
            {
                obj.SetActive(false);
            }

            for (var i = 0; i < PlayerManagers.Count; i++)
            {
                var player = players.Find(x => x.AccountId > 0 && x.AccountId == PlayerManagers[i].AccountId && x.PlayerStatus == PlayerStatus.Playing);
                if (player != null)
                {
                    if (i != 0)
                    {
                        PlayerManagers[i].ShowOtherPlayerCard();
                    }
                    else
                    {
                        // An OrdinalValue of -1 on the first card also gets the face-down display
                        // before FlipCard runs.
                        if (player.Cards[0].OrdinalValue == -1)
                        {
                            PlayerManagers[0].ShowOtherPlayerCard();
                        }

                        PlayerManagers[0].FlipCard(player.Cards);
                    }

                    PlayerManagers[i].ShowChip(player.BetInRound);
                }
            }
        }

        /// <summary>
        /// Local position of each of the six seats on PanelPlayers, used as the landing point for
        /// dealt cards; any other index gives the origin.
        /// </summary>
        private Vector3 ConvertPos(int pos)
        {
            switch (pos)
            {
                case 0:
                    return new Vector3(-83, -201, 0);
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
        /// Bet label for the room; room ids outside 1 to 5 give an empty label.
        /// </summary>
        private string ConvertRoomId(int roomId)
        {
            switch (roomId)
            {
                case 1:
                    return "50.000$";
                case 2:
                    return "100.000$";
                case 3:
                    return "200.000$";
                case 4:
                    return "10.000$";
                case 5:
                    return "500.000$";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Fades the chip in, jumps it once with height 10 to toPos, then snaps it to its final
        /// stack position newPos.
        /// </summary>
        private IEnumerator IeJumpChip(GameObject chipObj, Vector3 toPos, Vector3 newPos, float dur)
        {
            StartCoroutine(Utils.FadeIn(chipObj.GetComponent<Image>(), dur));
            yield return chipObj.transform.DOLocalJump(toPos, 10, 1, dur).WaitForCompletion();
            chipObj.transform.localPosition = newPos;
        }

        /// <summary>
        /// Moves one pooled chip from fromPos to toPos and deactivates it at the end so it returns
        /// to the pool; a zero or negative chip value does nothing.
        /// </summary>
        public IEnumerator IeMoveChipOne(Transform parent, long chip, Vector3 fromPos, Vector3 toPos, float scale,
            float duration = 0.5f)
        {
            if (chip <= 0)
            {
                yield break;
            }

            var chipTemp = GetChipPlayer();
            var trans = chipTemp.transform;
            trans.SetParent(parent);
            trans.localPosition = fromPos;
            trans.localScale = new Vector3(scale, scale, 1);
            chipTemp.GetComponent<CardGameChip>().Show(chip);
            StartCoroutine(chipTemp.GetComponent<CardGameChip>().FadeIn(duration));
            yield return trans.DOLocalMove(toPos, duration).SetEase(Ease.InOutQuad).WaitForCompletion();
            chipTemp.SetActive(false);
        }

        /// <summary>
        /// Throws chipNum chips into three stacks below toPos, which is first lowered by 60. With
        /// 12 chips, chips 0 to 4 stack at x at heights 5 to 25, chips 5 to 8 at x - 30 at heights
        /// 10 to 25, and chips 9 to 11 at x + 30 at heights 10 to 20. The chips are released
        /// duration/chipNum apart and all hidden 1.5 times the duration after the last one.
        /// </summary>
        public IEnumerator IeMoveChip(Transform parent, Vector3 fromPos, Vector3 toPos, float duration, int chipNum = 12)
        {
            var listChip = new List<GameObject>();
            var tempAxis = 0f;
            toPos.y -= 60;
            for (int i = 0; i < chipNum; i++)
            {
                float xAxis;
                float yAxis;
                if (i< 5*chipNum /12)
                {
                    xAxis = toPos.x;
                    yAxis = toPos.y + ((i + 1) * 5);
                    tempAxis = yAxis;
                }
                else if (i < 9 *chipNum/12)
                {
                    xAxis = toPos.x - 30;
                    yAxis = toPos.y + ((i + 1 - chipNum/3) * 5);
                }
                else
                {
                    xAxis = toPos.x + 30;
                    yAxis = toPos.y + ((i + 1 - 2*chipNum/3)* 5);
                }

                GameObject chipObj = GetChipObj();
                listChip.Add(chipObj);
                chipObj.SetActive(true);
                chipObj.transform.SetParent(parent);
                chipObj.transform.localPosition = fromPos;
                chipObj.transform.localScale = Vector3.one;
                // Every chip jumps to the top of the middle stack (tempAxis, last set by the first
                // group) before snapping to its own stack slot.
                StartCoroutine(IeJumpChip(chipObj, new Vector3(toPos.x, tempAxis), new Vector3(xAxis, yAxis), duration));
                yield return new WaitForSeconds(duration / chipNum);
            }

            yield return new WaitForSeconds(1.5f * duration);
            foreach (var t in listChip)
            {
                t.SetActive(false);
            }
        }

        /// <summary>
        /// Starts each betting seat's own sweep 0.1 seconds apart, then hides every pooled pot chip
        /// one second after the last one starts.
        /// </summary>
        private IEnumerator MoveChipToPot()
        {
            foreach (var player in PlayerManagers)
            {
                if (player.AccountId > 0 && player.BetInRound > 0)
                {
                    yield return new WaitForSeconds(0.1f);
                    StartCoroutine(player.MoveChipToPot());
                }
            }

            yield return new WaitForSeconds(1f);
            foreach (var chip in PoolChipObj)
            {
                chip.SetActive(false);
            }
        }

        /// <summary>
        /// All-in players keep their effect; the effect is cleared on every other occupied seat.
        /// </summary>
        private IEnumerator HideEffectTimeOut()
        {
            yield return new WaitForSeconds(1f);
            foreach (var player in PlayerManagers)
            {
                if (player.AccountId > 0 && !player.IsAllin)
                {
                    player.HideEffect();
                }
            }
        }

        /// <summary>
        /// Clears the action effect and zeroes the shown bet on every occupied seat.
        /// </summary>
        private void HideEffect()
        {
            foreach (var player in PlayerManagers)
            {
                if (player.AccountId > 0)
                {
                    player.HideEffect();
                    player.ShowChip(0);
                }
            }
        }

        public void PlayerRegisterLeave(long accountId)
        {
            foreach (var playerManager in PlayerManagers)
            {
                if (playerManager.AccountId == accountId)
                {
                    playerManager.ShowLeaveRoom(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Takes the blinds from each player, then sets the pot to the total of this batch,
        /// replacing any earlier value; blinds of 50 and 100 give a pot of 150. The pot appears 0.5
        /// seconds later.
        /// </summary>
        public void PlayerBlind(List<PokerBlindAction> results)
        {
            foreach (var result in results)
            {
                var playerManager = PlayerManagers.Find(p => p.AccountId == result.AccountID);
                playerManager.SubCoin(result.Chips);
            }

            Session.TempPot = results.Sum(x => x.Chips);
            StartCoroutine(ShowChipPot());
        }

        /// <summary>
        /// Each ante is animated by its own seat's coroutine, all started together.
        /// </summary>
        public void TaxAnt(List<PokerBlindAction> results)
        {
            foreach (var result in results)
            {
                var playerManager = PlayerManagers.Find(p => p.AccountId == result.AccountID);
                StartCoroutine(playerManager.TaxAnt(result.Chips));
            }
        }

        /// <summary>
        /// Starts the dealer choice for a new table and runs the local player's timer for the given
        /// interval.
        /// </summary>
        public void Division(int interval, GameSession session)
        {
            Session = session;
            StartCoroutine(ChooseDealer(session));
            ShowTimer(_myPlayer.AccountId, interval);
        }

        /// <summary>
        /// Deals one card to each Playing seat, from seat 3 down to 0, then from the last seat down
        /// to 4. Each card shows its value on the seat. After about 1.7 seconds, the dealer marker
        /// flies from (0, 185) to the dealer seat, and every occupied seat's card flies back to the
        /// deck point.
        /// </summary>
        private IEnumerator ChooseDealer(GameSession session)
        {
            CardGameBackgroundManager.Instance.OnSlpitCardPhare1();
            yield return new WaitForSeconds(0.2f);
            for (var i = 3; i >= 0; i--)
            {
                var temp = session.Players.Find(x =>
                    x.AccountId == PlayerManagers[i].AccountId && x.PlayerStatus == PlayerStatus.Playing);
                if (temp != null)
                {
                    StartCoroutine(i == 0
                           ? MoveCardToChooseDealer(temp.Cards[0].OrdinalValue, i, 1.3f, -360, 0.5f)
                           : MoveCardToChooseDealer(temp.Cards[0].OrdinalValue, i, 0.49f, -360, 0.5f));
                 
                    CardGameBackgroundManager.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(0.2f);
                }
            }

            for (var i = PlayerManagers.Count - 1; i > 3; i--)
            {
                var temp = session.Players.Find(x =>
                    x.AccountId == PlayerManagers[i].AccountId && x.PlayerStatus == PlayerStatus.Playing);
                if (temp != null)
                {                   
                    StartCoroutine(MoveCardToChooseDealer(temp.Cards[0].OrdinalValue, i, 0.49f, -360, 0.5f));
                    CardGameBackgroundManager.Instance.OnSlpitCardPhare2();
                    yield return new WaitForSeconds(0.2f);
                }
            }

            yield return new WaitForSeconds(0.2f);

            CardGameBackgroundManager.Instance.OnIdle();
            yield return new WaitForSeconds(1.5f);
            for (var i = 0; i < PlayerManagers.Count; i++)
            {
                if (PlayerManagers[i].AccountId == session.Dealer)
                {
                    StartCoroutine(IeMoveDealerToPlayer(new Vector3(0, 185, 0), i, 0.5f));
                }

                PlayerManagers[i].HideCardDealer();
                if (PlayerManagers[i].AccountId > 0)
                {
                    StartCoroutine(IeMoveCardToDealer(i, 0.5f));
                }
            }
        }

        /// <summary>
        /// The card flies and is hidden before the seat shows the value face, so the two never
        /// overlap.
        /// </summary>
        private IEnumerator MoveCardToChooseDealer(int cardValue, int i, float scale, float zRotation, float dur)
        {
            yield return StartCoroutine(IeFlyCardNHide(ConvertPos(i), scale, zRotation, dur));
            StartCoroutine(PlayerManagers[i].ShowCardDealer(cardValue));
        }

        /// <summary>
        /// Only the local player sees the moved message, but the table is reset for any account.
        /// </summary>
        public void PlayerJoinAnotherTable(long accountId)
        {
            if (accountId == _myPlayer.AccountId)
            {
                FlashMessage.ShowMessage("Bạn đã được chuyển sang bàn khác", 3, 0);
            }

            Init();
        }

        /// <summary>
        /// Updating _ownerId makes later dealing start from the new dealer. The marker flies from
        /// the old dealer's seat to the new one, and every other seat turns off its dealer display.
        /// </summary>
        public void ChangeDealer(long olderDealer, long dealer)
        {
            _ownerId = dealer;
            var dealerOld = PlayerManagers.Find(p => p.AccountId == olderDealer);
            for (var i = 0; i < PlayerManagers.Count; i++)
            {
                if (PlayerManagers[i].AccountId == dealer)
                {
                    StartCoroutine(IeMoveDealerToPlayer(dealerOld.transform.localPosition, i, 0.5f));
                }
                else
                {
                    PlayerManagers[i].ShowDealer(false);
                }
            }
        }


        /// <summary>
        /// Shows the jackpot win effect with the prize value as a grouped number.
        /// </summary>
        public void WinJackPot(PokerJackpot jackpot)
        {
            WinJackpotEff.SetActive(true);
            TxtPrizeJackpot.text = Utils.NumberGroup(jackpot.prizeValue);
        }

        public void TourPaused(int remainTime)
        {
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        private void GetJackpot()
        {
            // The null check on TxtJackpot covers a response that arrives after the text object
            // was destroyed.
            GameManager.Instance.Connector.GetJackpotPoker(delegate (long response)
            {
                if (TxtJackpot)
                {
                    TxtJackpot.GetComponent<TextNumberHelper>().StartIncreaseTo(response);
                }
            });
        }

        public void TourInfo(TournamentInfo info)
        {
            var strTotalPlayer = "Người chơi còn lại: " + info.CurrentAccounts + "/" + info.TotalPlayer;
            var strBlind = "Blinds: " + info.Level.SmallBlind + "/" + info.Level.BigBlind + ", Ante: " +
                           info.Level.Ante;
            // RemainTime is in seconds and is rounded to whole minutes with banker's rounding: 150
            // seconds gives 2.5, shown as 2; 210 seconds gives 3.5, shown as 4.
            var strLevel = "Level: " + info.Level.LevelID + ", Time: " + (int) Math.Round(info.RemainTime / 60f) + " min";
            CardGameBackgroundManager.Instance.MappingRoomInfo("#" + Session.GameSessionID, strTotalPlayer, strBlind,
                strLevel);
        }

        /// <summary>
        /// The popup always gets the full ranking. The local player's Rank picks the ending: below
        /// 3 opens the top-three popup, and anything else opens the normal end-game popup.
        /// </summary>
        public void TourFinished(List<Ranking> rankings)
        {
            PopupTourPokerManager.Instance.SetTopPlayer(rankings);
            if (rankings.Find(x => x.AccountID == _myPlayer.AccountId).Rank < 3)
            {
                PopupTourPokerManager.Instance.ShowTop3();
            }
            else
            {
                PopupTourPokerManager.Instance.ShowEndGame();
            }
        }

        public void Disconnect(int errorCode)
        {
          
        }

        #endregion
    }
}
