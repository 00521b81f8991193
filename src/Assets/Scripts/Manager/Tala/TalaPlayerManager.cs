/*
 * Drives one seat at a Tala card table: it shows a player's avatar, name, balance, chat and
 * emotion bubbles, discards, melds (phom), eaten cards and win or lose effects. Awake caches every
 * child widget once through GetUi, and Init returns the seat to its empty look; the other public
 * methods are then called as game events arrive. A `_baiRac` list holds the ordinal values of this
 * seat's discards in play order, aligned index for index with the `_cardsFight` slots. Card
 * flights are coroutines that move pooled card objects across `TalaNewManager.PanelGame`. BiAnBai
 * and KyGui also write to other seats' managers through the manager's PlayerManagers list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Tala;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tala
{
    public class TalaPlayerManager : MonoBehaviour
    {
        /// <summary>
        /// Id of the account in this seat. Init sets it to 0 for an empty seat, and BiAnBai, KyGui
        /// and ShowUltimateWin match seats by comparing against it.
        /// </summary>
        public long AccountId;
        private Image _imgAvatar;
        private Image _imgLeaveRoom;
        private GameObject _bgInfo;
        private GameObject _rotationEffect;
        private GameObject _ultimateWinEffect;
        private GameObject _panelPhom;
        private GameObject _cardCount;
        /// <summary>
        /// Parent of the six discard slots; IeHaBai and ShowHaBai shrink it once melds are laid
        /// down.
        /// </summary>
        private GameObject _panelCardFight;
        private GameObject _objHaDau;
        private GameObject _emptyPlayer;
        private TalaCardManager _cardManager;
        private CardGameTimer _playerTimer;
        private AnimationControl _effectController;
        private AnimationControl _effectLoseController;
        /// <summary>
        /// Six discard slot images; slot i shows the i-th entry of `_baiRac`.
        /// </summary>
        private List<Image> _cardsFight;
        /// <summary>
        /// Three slots for cards this player has eaten; BiAnBai on another seat fills them through
        /// CardEatImages.
        /// </summary>
        private List<Image> _cardsEat;
        private Text _txtUsername;
        private Text _txtCoin;
        private Text _txtScore;
        private Text _txtCoinFly;
        private Image _chatBg;
        private Text _txtChatMessage;
        private Image _chatEmotion;
        private Image _imgTypeU;
        private Image _imgLoseSort;
        private GameObject _winJackpot;
        /// <summary>
        /// The three meld rows, Phom1 to Phom3, that are filled with SetData when melds are laid or
        /// extended.
        /// </summary>
        private List<TalaFamilyEntry> _listPhom;
        /// <summary>
        /// Ordinal values of this seat's discards in the order they were played. DanhBai and
        /// OtherPlayerDanhBai append to it, BiAnBai removes from it, and HideAllEffect and
        /// MappingBaiRac clear it.
        /// </summary>
        private List<int> _baiRac;
        private Coroutine _coShowMessage;
        private Coroutine _coShowEmotion;
        /// <summary>
        /// Cached balance. SetPlayerInfo sets it and UpdateCoin adds deltas to it, so the shown
        /// coin text follows this value.
        /// </summary>
        private long _balance;
        /// <summary>
        /// Resting local position of the flying prize text; FlyPrize sends it to 50 units above
        /// this point.
        /// </summary>
        private Vector3 _prizeAxis;
        /// <summary>
        /// Scale of the discard panel as authored, captured in GetUi so HideAllEffect can undo the
        /// 0.6 or 0.8 shrink from laying melds.
        /// </summary>
        private Vector3 _oriScale;
        /// <summary>
        /// Chosen by other code before ShowLose runs: 1 and 2 pick the Nhi and Ba lose images,
        /// while 3 or any other value picks the Bet image.
        /// </summary>
        [HideInInspector]
        public int SortResult;

        private void Awake()
        {
            GetUi();
        }

        /// <summary>
        /// Resolves every child widget by hierarchy path and builds the slot lists. A renamed or
        /// moved child makes its lookup throw here, so the paths must match the prefab.
        /// </summary>
        private void GetUi()
        {
            _cardsFight = new List<Image>();
            _listPhom = new List<TalaFamilyEntry>();
            _baiRac = new List<int>();
            _cardsEat = new List<Image>();
            _imgAvatar = transform.FindChild("BasicPlayer/Avatar").GetComponent<Image>();
            _imgLeaveRoom = transform.FindChild("ImgLeaveRoom").GetComponent<Image>();
            _bgInfo = transform.FindChild("BasicPlayer/BGInfo").gameObject;
            _rotationEffect = transform.FindChild("RotationEff").gameObject;
            _cardCount = transform.FindChild("CardCount").gameObject;
            _objHaDau = transform.FindChild("ObjHaDau").gameObject;
            _emptyPlayer = transform.FindChild("BasicPlayer/EmptyPlayer").gameObject;
            _playerTimer = transform.FindChild("CardGameTimer").GetComponent<CardGameTimer>();
            _effectController = transform.FindChild("TaLaPlayerEffect").GetComponent<AnimationControl>();
            _effectLoseController = transform.FindChild("TalaSpecialLoseEffect").GetComponent<AnimationControl>();
            _ultimateWinEffect = transform.FindChild("TalaUltimateWinEffect").gameObject;
            _txtUsername = _bgInfo.transform.FindChild("TxtUsername").GetComponent<Text>();
            _txtCoin = _bgInfo.transform.FindChild("TxtCoin").GetComponent<Text>();
            _txtCoinFly = transform.FindChild("TxtCoinFly").GetComponent<Text>();
            _chatBg = transform.FindChild("ChatMessage").GetComponent<Image>();
            _chatEmotion = transform.FindChild("ChatEmotion").GetComponent<Image>();
            _txtChatMessage = transform.FindChild("ChatMessage/Text").GetComponent<Text>();
            _winJackpot = transform.FindChild("WinJackpot").gameObject;
            _cardManager = transform.FindChild("TalaCards").GetComponent<TalaCardManager>();
            _panelPhom = transform.FindChild("TalaPanelPhom").gameObject;
            _txtScore = transform.FindChild("TalaPanelPhom/TxtScore").GetComponent<Text>();
            _panelCardFight = transform.FindChild("TalaPanelCardFight").gameObject;
            _oriScale = _panelCardFight.transform.localScale;
            _imgLoseSort = transform.FindChild("TaLaPlayerEffect/LoseBg/LoseEffect").GetComponent<Image>();
            // Fixed counts: three meld rows, three eaten-card slots and six discard slots, named
            // with a 1-based suffix.
            for (int i = 0; i < 3; i++)
            {
                _listPhom.Add(transform.FindChild("TalaPanelPhom/Phom" + (i + 1)).GetComponent<TalaFamilyEntry>());
            }
            for (int i = 0; i < 3; i++)
            {
                _cardsEat.Add(transform.FindChild("TalaPanelCardEat/Card" + (i + 1)).GetComponent<Image>());
            }
            for (int i = 0; i < 6; i++)
            {
                _cardsFight.Add(transform.FindChild("TalaPanelCardFight/Card" + (i + 1)).GetComponent<Image>());
            }
            // The ultimate-win image sits at one of two paths depending on the prefab. If
            // ImgUltimateType is absent, GetComponent on the missing transform throws and the
            // catch uses the nested ImgToiTrang path instead.
            try
            {
                _imgTypeU = _ultimateWinEffect.transform.FindChild("ImgUltimateType").GetComponent<Image>();
            }
            catch (Exception)
            {
                _imgTypeU = _ultimateWinEffect.transform.FindChild("ImgUltimateWin/ImgToiTrang/Image")
                .GetComponent<Image>();
            }
            _prizeAxis = _txtCoinFly.transform.localPosition;
        }

        /// <summary>
        /// Returns the seat to its empty state: no account, placeholder shown, info, timer, chat
        /// and effects hidden, and full alpha restored. HideAllEffect also clears the discard list
        /// and meld rows.
        /// </summary>
        public void Init()
        {
            AccountId = 0;
            _emptyPlayer.SetActive(true);
            _imgAvatar.gameObject.SetActive(false);
            _bgInfo.SetActive(false);
            _playerTimer.gameObject.SetActive(false);
            _txtCoinFly.gameObject.SetActive(false);
            HideAllEffect();
            _chatEmotion.gameObject.SetActive(false);
            _chatBg.gameObject.SetActive(false);
            BlearPlayer(false);
            _imgLeaveRoom.gameObject.SetActive(false);
            // The coin and flying-prize text colors depend on the session's money type, so the two
            // texts always share one color.
            _txtCoin.color = BSingleton<TalaNewManager>.Instance.Session.MoneyType != MoneyType.NORMELOR
                ? Utils.HexToColor("FFFFFFFF")
                    : Utils.HexToColor("FFF200FF");
            _txtCoinFly.color = BSingleton<TalaNewManager>.Instance.Session.MoneyType != MoneyType.NORMELOR
                ? Utils.HexToColor("FFFFFFFF")
                    : Utils.HexToColor("FFF200FF");
        }

        /// <summary>
        /// Fills the seat for a joining player and seeds `_balance`, which later UpdateCoin deltas
        /// build on.
        /// </summary>
        public void SetPlayerInfo(long accountId, string username, long coin, int avatar)
        {
            AccountId = accountId;
            _txtCoin.text = Utils.NumberGroup(coin);
            _bgInfo.SetActive(true);
            _imgAvatar.gameObject.SetActive(true);
            _emptyPlayer.SetActive(false);
            _txtUsername.text = username;
            _balance = coin;
            // An avatar index at or beyond the sprite list count falls back to sprite 0. For
            // example, index 12 with 10 sprites shows sprite 0.
            _imgAvatar.sprite = avatar >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count
                ? BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0]
                    : BDontDestroySingleton<GameManager>.Instance.AvatarSprites[avatar];
        }

        /// <summary>
        /// Dims the avatar, info background, name and coin to alpha 0.4 when true and restores 1
        /// when false. ShowLose dims and ShowWin restores.
        /// </summary>
        public void BlearPlayer(bool isBlear)
        {
            Utils.SetAlpha(_imgAvatar, isBlear ? 0.4f : 1f, 0);
            Utils.SetAlpha(_bgInfo.GetComponent<Image>(), isBlear ? 0.4f : 1f, 0);
            Utils.SetAlpha(_txtUsername, isBlear ? 0.4f : 1f, 0);
            Utils.SetAlpha(_txtCoin, isBlear ? 0.4f : 1f, 0);
        }

        /// <summary>
        /// Applies a signed delta. For example, a balance of 10000 and UpdateCoin(-2000) shows a
        /// grouped 8000 and flies a minus sign followed by the grouped 2000.
        /// </summary>
        public void UpdateCoin(long coinValue)
        {
            _balance += coinValue;
            _txtCoin.text = Utils.NumberGroup(_balance);
            FlyPrize(coinValue);
        }

        /// <summary>
        /// A zero prize shows nothing. A negative prize is negated before grouping and given a
        /// leading "-", and a positive one gets "+". The text then rises 50 units over 2 seconds
        /// and is hidden by Utils.MoveNHide.
        /// </summary>
        public void FlyPrize(long prize)
        {
            if (prize == 0)
            {
                return;
            }
            _txtCoinFly.gameObject.SetActive(true);
            _txtCoinFly.text = prize <= 0
                ? "-" + Utils.NumberGroup(-prize)
                    : "+" + Utils.NumberGroup(prize);
            StartCoroutine(Utils.MoveNHide(_txtCoinFly.rectTransform,
                new Vector3(_prizeAxis.x, _prizeAxis.y + 50, _prizeAxis.z), 2f));
        }

        public void StatusCard()
        {
            _cardManager.StatusCard();
        }

        /// <summary>
        /// Resets every per-round visual: effects stopped, card count, Ha Dau marker and eaten
        /// cards hidden, score cleared, discards emptied and recolored, meld rows reset, discard
        /// panel scale restored, and the hand reinitialized. Init runs this too.
        /// </summary>
        public void HideAllEffect()
        {
            _effectController.Stop();
            _rotationEffect.SetActive(false);
            _cardCount.SetActive(false);
            ShowHaDau(false);
            BlearCardFight(false);
            _panelCardFight.transform.localScale = _oriScale;
            foreach (var item in _cardsEat)
            {
                item.gameObject.SetActive(false);
            }
            _ultimateWinEffect.SetActive(false);
            _effectLoseController.Stop();
            _txtScore.text = string.Empty;
            _baiRac.Clear();
            foreach (var item in _listPhom)
            {
                item.Init();
            }
            foreach (var item in _cardsFight)
            {
                item.gameObject.SetActive(false);
                item.color = Utils.HexToColor("FFFFFFFF");
            }
            _cardManager.InitCard();
        }

        /// <summary>
        /// Rebuilds the discard row from a full list, as when a seat is redrawn. Slot i shows
        /// cards[i], so the list can hold at most six cards. Each earlier slot gets the same tint
        /// BlearCardFight(true) uses, leaving only the newest untinted.
        /// </summary>
        public void MappingBaiRac(List<TalaCard> cards)
        {
            _baiRac.Clear();
            for (int i = 0; i < cards.Count; i++)
            {
                _baiRac.Add(cards[i].OrdinalValue);
                _cardsFight[i].gameObject.SetActive(true);
                _cardsFight[i].sprite = BSingleton<TalaNewManager>.Instance.CardSprites[cards[i].OrdinalValue];
                if (i > 0)
                {
                    _cardsFight[i - 1].color = Utils.HexToColor("767676FF");
                }
            }
        }

        public void MappingCardCount()
        {
            _cardCount.SetActive(true);
        }

        /// <summary>
        /// The local player's cards are shown face up through the card manager. For others the flag
        /// is false, and the card count and eaten cards are hidden because the revealed hand
        /// replaces them.
        /// </summary>
        public void ShowCard(List<TalaCard> cards, bool isMyPlayer = true)
        {
            if (isMyPlayer)
            {
                _cardManager.ShowMyPlayerCards(cards, true);
            }
            else
            {
                _cardManager.ShowMyPlayerCards(cards, false);
                _cardCount.SetActive(false);
                foreach (var item in _cardsEat)
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Sets the tint on all six discard slots, active or not. ShowResult calls it with true,
        /// and HideAllEffect calls it with false.
        /// </summary>
        public void BlearCardFight(bool blear)
        {
            foreach (var item in _cardsFight)
            {
                item.color = blear
                    ? Utils.HexToColor("767676FF")
                    : Utils.HexToColor("FFFFFFFF");
            }
        }

        public void ShowCardResult(List<TalaCard> cards)
        {
            _cardManager.ShowMyPlayerCards(cards, false);
        }

        /// <summary>
        /// Stops any special lose animation, hides the timer and undims the seat before the win
        /// effect and rotating glow play.
        /// </summary>
        public void ShowWin(long value)
        {
            _effectLoseController.Stop();
            HideTimer();
            BlearPlayer(false);
            FlyPrize(value);
            _effectController.Play("TalaWinEff");
            _rotationEffect.SetActive(true);
        }

        /// <summary>
        /// Runs only for the local player. After 2 seconds it turns on the third child of the
        /// ultimate-win effect, the one made the coin particles here.
        /// </summary>
        private IEnumerator IeShowParticleCoin(bool isMyPlayer = true)
        {
            if (isMyPlayer)
            {
                yield return new WaitForSeconds(2f);
                var obj = _ultimateWinEffect.transform.GetChild(2).gameObject;
                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The order matters: the seat is dimmed after the prize flies. The lose effect's rank
        /// image is then picked from SortResult and resized to its sprite.
        /// </summary>
        public void ShowLose(long value)
        {
            _effectLoseController.Stop();
            HideTimer();
            FlyPrize(value);
            BlearPlayer(true);
            _effectController.Play("TalaLoseEff");
            switch (SortResult)
            {
                case 1:
                    _imgLoseSort.sprite = BSingleton<TalaNewManager>.Instance.SprNhi;
                    break;
                case 2:
                    _imgLoseSort.sprite = BSingleton<TalaNewManager>.Instance.SprBa;
                    break;
                case 3:
                    _imgLoseSort.sprite = BSingleton<TalaNewManager>.Instance.SprBet;
                    break;
                default:
                    _imgLoseSort.sprite = BSingleton<TalaNewManager>.Instance.SprBet;
                    break;
            }
            _imgLoseSort.SetNativeSize();
        }

        /// <summary>
        /// Replaces the normal result animation with the Mom lose clip. ShowDenlang below does the
        /// same with the Den lang clip.
        /// </summary>
        public void ShowMom()
        {
            _effectController.Stop();
            _effectLoseController.Play("TalaSpecialLoseMom");
        }

        public void ShowDenlang()
        {
            _effectController.Stop();
            _effectLoseController.Play("TalaSpecialLoseDenlang");
        }

        /// <summary>
        /// Picks the sprite for U thuong, U den or U khan. Any other value keeps the previous
        /// sprite. The coin particle coroutine gets true only when this seat is the local account.
        /// </summary>
        public void ShowUltimateWin(TalaResultFamily type)
        {
            switch (type)
            {
                case TalaResultFamily.U_THUONG:
                    _imgTypeU.sprite = BSingleton<TalaNewManager>.Instance.SprU;
                    break;
                case TalaResultFamily.U_DEN:
                    _imgTypeU.sprite = BSingleton<TalaNewManager>.Instance.SprUDen;
                    break;
                case TalaResultFamily.U_KHAN:
                    _imgTypeU.sprite = BSingleton<TalaNewManager>.Instance.SprUKhan;
                    break;
            }
            _imgTypeU.SetNativeSize();
            _ultimateWinEffect.SetActive(true);
            StartCoroutine(IeShowParticleCoin(AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID));
        }

        public void ShowTaiLuot()
        {
            _effectController.Play("TalaTaiEff");
        }

        public void ShowHaDau(bool isShow)
        {
            _objHaDau.SetActive(isShow);
        }

        /// <summary>
        /// Dims discards and shows the score unless it is 0. Win or lose is decided by Money &gt;
        /// 0, so zero counts as a loss. The result family then adds an effect on top. For MOM with
        /// no gain, the Mom clip replaces the lose clip and the score is cleared. NORMAL adds
        /// nothing.
        /// </summary>
        public void ShowResult(TalaResult result)
        {
            BlearCardFight(true);
            _txtScore.text = result.Score != 0
                ? result.Score + " Điểm"
                : string.Empty;
            if (result.Money > 0)
            {
                ShowWin(result.Money);
            }
            else
            {
                ShowLose(result.Money);
            }
            switch (result.ResultFamily)
            {
                case TalaResultFamily.MOM:
                    if (result.Money > 0)
                    {
                        ShowWin(result.Money);
                    }
                    else
                    {
                        // ShowMom stops the effect controller that ShowLose just started, so only
                        // the Mom clip remains.
                        ShowMom();
                        ShowEmotion("cry", 3f);
                    }
                    _txtScore.text = string.Empty;
                    break;
                case TalaResultFamily.NORMAL:
                    break;
                case TalaResultFamily.U_THUONG:
                    ShowUltimateWin(TalaResultFamily.U_THUONG);
                    ShowEmotion("big_smile", 3f);
                    break;
                case TalaResultFamily.U_DEN:
                    ShowUltimateWin(TalaResultFamily.U_DEN);
                    ShowEmotion("beauty", 3f);
                    break;
                case TalaResultFamily.U_KHAN:
                    ShowUltimateWin(TalaResultFamily.U_KHAN);
                    ShowEmotion("big_smile", 3f);
                    break;
                case TalaResultFamily.DEN_LANG:
                    ShowDenlang();
                    ShowEmotion("beat_shot", 3f);
                    break;
            }
        }

        public void ShowTimer(int timer)
        {
            _playerTimer.Show(timer);
        }

        public void HideTimer()
        {
            _playerTimer.gameObject.SetActive(false);
        }

        public void ShowMyCardHide(int count)
        {
            _cardManager.ShowMyPlayerCardHide(count);
        }

        /// <summary>
        /// Runs the card manager's sorting animation as a coroutine on this component, so it stops
        /// if this object is disabled.
        /// </summary>
        public void SortingCard(List<TalaCard> cards)
        {
            StartCoroutine(_cardManager.SortingCard(cards));
        }

        /// <summary>
        /// The card is appended before the flight, so the target is the slot for the new count. For
        /// example, the third discard flies to `_cardsFight[2]`.
        /// </summary>
        public void DanhBai(int card, TalaGameSession session)
        {
            _baiRac.Add(card);
            StartCoroutine(_cardManager.FightCard(card, session, _cardsFight[_baiRac.Count - 1].transform.position));
        }

        /// <summary>
        /// The card flies from this seat's card count stack to its discard slot. Once the flight
        /// ends, all slots are redrawn from `_baiRac`, so the sprite only appears after the
        /// animation.
        /// </summary>
        public IEnumerator OtherPlayerDanhBai(int card)
        {
            _baiRac.Add(card);
            yield return StartCoroutine(_cardManager.OtherPlayerFightCard(card, _cardCount.transform.position,
                    _cardsFight[_baiRac.Count - 1].transform.position));
            for (var i = 0; i < _baiRac.Count; i++)
            {
                _cardsFight[i].gameObject.SetActive(true);
                _cardsFight[i].sprite = BSingleton<TalaNewManager>.Instance.CardSprites[_baiRac[i]];
                if (i > 0)
                {
                    _cardsFight[i - 1].color = Utils.HexToColor("767676FF");
                }
            }
        }

        /// <summary>
        /// Draw animation for this seat, run by the card manager with the session and the drawing
        /// account.
        /// </summary>
        public void BocBai(TalaGameSession session, long accountId)
        {
            StartCoroutine(_cardManager.IeBocBai(session, accountId));
        }

        /// <summary>
        /// Another player (accountId) eats a card from this seat's discards. The visible slot whose
        /// sprite matches the card is hidden and removed from `_baiRac`. A pooled copy flies in 0.3
        /// seconds from that slot to the eater's card count. If the eater is not the local account,
        /// the copy is placed in the eater's first free eaten-card slot.
        /// </summary>
        public IEnumerator BiAnBai(int card, long accountId)
        {
            foreach (var item in _cardsFight)
            {
                if (BSingleton<TalaNewManager>.Instance.CardSprites[card] == item.GetComponent<Image>().sprite && item.gameObject.activeInHierarchy)
                {
                    var temp = BSingleton<TalaNewManager>.Instance.GetCardHide();
                    temp.SetActive(true);
                    var rect = temp.transform;
                    // Reparenting to the shared game panel lets the copy move freely between seats
                    // without inheriting this seat's scale or layout.
                    rect.SetParent(BSingleton<TalaNewManager>.Instance.PanelGame.transform);
                    temp.GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardSprites[card];
                    rect.position = item.transform.position;
                    rect.localScale = new Vector3(0.6f, 0.6f, 1f);
                    var pos = 0;
                    var endPos = new Vector3();
                    // Finds the eater's seat index and card count position. If no seat matches,
                    // the copy flies to the zero vector and index 0 is used.
                    foreach (var player in BSingleton<TalaNewManager>.Instance.PlayerManagers)
                    {
                        if (accountId == player.AccountId)
                        {
                            pos = BSingleton<TalaNewManager>.Instance.PlayerManagers.IndexOf(player);
                            endPos = player.GetPosCardCount();
                        }
                    }
                    // The slot is hidden before the tween starts, so the card looks as if it left
                    // the row. Once hidden, the slot can no longer match later in the loop.
                    if (_baiRac.Count > 0)
                    {
                        item.gameObject.SetActive(false);
                        _baiRac.Remove(card);
                    }
                    yield return rect.DOMove(endPos, 0.3f).WaitForCompletion();
                    temp.SetActive(false);
                    var isShow = false;
                    foreach (var playerManager in BSingleton<TalaNewManager>.Instance.PlayerManagers)
                    {
                        // The local player's eaten cards are not drawn here. For other eaters,
                        // only one slot is filled, guarded by isShow, and the manager then checks
                        // for duplicates on that seat.
                        if (playerManager.AccountId != BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID)
                        {
                            if (BSingleton<TalaNewManager>.Instance.PlayerManagers.IndexOf(playerManager) == pos && !temp.activeInHierarchy)
                            {
                                for (var i = 0; i < playerManager.CardEatImages.Count; i++)
                                {
                                    if (!playerManager.CardEatImages[i].gameObject.activeInHierarchy && !isShow)
                                    {
                                        playerManager.CardEatImages[i].gameObject.SetActive(true);
                                        playerManager.CardEatImages[i].sprite =
                                            BSingleton<TalaNewManager>.Instance.CardSprites[card];
                                        isShow = true;
                                        break;
                                    }
                                }
                                BSingleton<TalaNewManager>.Instance.CheckDupplicateCardEat(playerManager);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lays down melds. With a session and fewer than three melds, each one is animated in
        /// turn. ShowHaBai builds the card objects, which then fly to their meld row at 0.6 scale,
        /// each starting 0.03 seconds after the one before. The row is then filled and seats are
        /// remapped. With three or more melds, rows are filled without animation. Without a
        /// session, only data is set and eaten cards are hidden.
        /// </summary>
        public IEnumerator IeHaBai(List<TalaModel> listPhom, long accountId, TalaGameSession session = null)
        {
            if (session != null)
            {
                if (listPhom.Count < 3)
                {
                    var objList = new List<GameObject>();
                    foreach (var phom in listPhom)
                    {
                        _cardManager.ShowHaBai(phom, objList);
                        yield return new WaitForSeconds(0.2f);
                        for (var i = 0; i < objList.Count; i++)
                        {
                            objList[i].transform.DOMove(_listPhom[listPhom.IndexOf(phom)].transform.position, 0.3f);
                            objList[i].transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.3f);
                            yield return new WaitForSeconds(0.03f);
                        }
                        yield return new WaitForSeconds(0.3f);
                        foreach (var item in objList)
                        {
                            item.SetActive(false);
                        }
                        // The row for a meld is its position in listPhom, so the first meld goes
                        // to Phom1.
                        int index = listPhom.IndexOf(phom);
                        _listPhom[index].SetData(phom.Cards);
                        BSingleton<TalaNewManager>.Instance.MappingPlayer(session.Players);
                    }
                }
                else
                {
                    for (var i = 0; i < listPhom.Count; i++)
                    {
                        _listPhom[i].SetData(listPhom[i].Cards);
                    }
                    BSingleton<TalaNewManager>.Instance.MappingPlayer(session.Players);
                }
                // After laying down with a session, the discard panel shrinks to 0.6. The branch
                // without a session uses 0.8, the same split ShowHaBai makes between the local
                // player and others.
                _panelCardFight.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            else
            {
                _panelCardFight.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                foreach (var item in _cardsEat)
                {
                    item.gameObject.SetActive(false);
                }
                for (var i = 0; i < listPhom.Count; i++)
                {
                    _listPhom[i].SetData(listPhom[i].Cards);
                }
            }
        }

        /// <summary>
        /// Redraws meld rows without animation. The discard panel shrinks to 0.6 for the local
        /// account and 0.8 for other seats.
        /// </summary>
        public void ShowHaBai(List<TalaModel> listPhom)
        {
            for (var i = 0; i < listPhom.Count; i++)
            {
                _listPhom[i].SetData(listPhom[i].Cards);
            }
            _panelCardFight.transform.localScale = AccountId != BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID
                ? new Vector3(0.8f, 0.8f, 0.8f)
                    : new Vector3(0.6f, 0.6f, 0.6f);
        }

        /// <summary>
        /// Plays the kyGui move, where this seat's player adds a card to someone's laid meld. The
        /// card is the last entry in the actor's BaiGui list. The owner is found by scanning every
        /// player's melds for that ordinal, and the last match wins, with 0 if none. The owner's
        /// meld rows are then refreshed from the session.
        /// </summary>
        public IEnumerator KyGui(TalaGameSession session, long accountId)
        {
            var obj = BSingleton<TalaNewManager>.Instance.GetCardHide();
            obj.GetComponent<Image>().sprite = BSingleton<TalaNewManager>.Instance.CardHide;
            var rect = obj.transform;
            rect.SetParent(BSingleton<TalaNewManager>.Instance.PanelGame.transform);
            rect.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            rect.position = GetPosCardCount();
            obj.SetActive(true);
            var baigui = session.Players[accountId].BaiGui[session.Players[accountId].BaiGui.Count - 1];
            var biguiId = 0L;
            foreach (var player in session.Players)
            {
                if (player.Value.BaiHa.Count > 0)
                {
                    foreach (var baiHa in player.Value.BaiHa)
                    {
                        foreach (var card in baiHa.Cards)
                        {
                            if (card.OrdinalValue == baigui)
                            {
                                biguiId = player.Key;
                            }
                        }
                    }
                }
            }
            // For the local player the card manager runs the flight with the pooled object. Other
            // seats only tween the face-down copy for 0.4 seconds from this seat's card count to
            // the owner's meld panel.
            if (accountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID)
            {
                yield return StartCoroutine(_cardManager.KyGui
                        (
                            baigui,
                            BSingleton<TalaNewManager>.Instance.PlayerManagers
                            .Find(x => x.AccountId == biguiId)
                            ._panelPhom.transform.position, obj));
            }
            else
            {
                yield return rect.DOMove(BSingleton<TalaNewManager>.Instance.PlayerManagers
                        .Find(x => x.AccountId == biguiId)
                        ._panelPhom.transform.position, 0.4f).WaitForCompletion();
            }
            obj.SetActive(false);
            // Rows are written on the owner's manager, not this one, because the card joined the
            // owner's meld.
            for (var i = 0; i < session.Players[biguiId].BaiHa.Count; i++)
            {
                BSingleton<TalaNewManager>.Instance.PlayerManagers.Find(x => x.AccountId == biguiId)
                        ._listPhom[i].SetData(session.Players[biguiId].BaiHa[i].Cards);
            }
            BSingleton<TalaNewManager>.Instance.MappingPlayer(session.Players);
        }

        public void ShowLeaveRoom(bool isLeave)
        {
            _imgLeaveRoom.gameObject.SetActive(isLeave);
        }

        public Vector3 GetPosCardCount()
        {
            return _cardCount.transform.position;
        }

        /// <summary>
        /// Lets another seat's BiAnBai fill this seat's eaten-card slots.
        /// </summary>
        public List<Image> CardEatImages
        {
            get
            {
                return _cardsEat;
            }
        }

        /// <summary>
        /// Hiển thị tin nhắn trò truyện
        /// </summary>
        /// <param name="message">Nội dung tin nhắn</param>
        /// <param name="timer">thời gian hiển thị</param>
        public void ShowMessage(string message, float timer)
        {
            _chatBg.gameObject.SetActive(true);
            if (_coShowMessage != null)
            {
                StopCoroutine(_coShowMessage);
            }
            _coShowMessage = StartCoroutine(IeShowMessage(message, timer));
        }

        /// <summary>
        /// The timer is split into quarters. For example, 4 seconds gives a 1-second fade in, a
        /// 2-second hold and a 1-second fade out. Text and background fade together, and the wait
        /// follows the background fade.
        /// </summary>
        public IEnumerator IeShowMessage(string message, float timer)
        {
            _txtChatMessage.text = message;
            StartCoroutine(Utils.FadeIn(_txtChatMessage, timer / 4));
            yield return StartCoroutine(Utils.FadeIn(_chatBg, timer / 4));
            yield return new WaitForSeconds(timer / 2);
            StartCoroutine(Utils.FadeOut(_txtChatMessage, timer / 4));
            yield return StartCoroutine(Utils.FadeOut(_chatBg, timer / 4));
            _chatBg.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hiển thị hình emotion
        /// </summary>
        /// <param name="message">Tên emotion</param>
        /// <param name="timer">thời gian hiển thị</param>
        public void ShowEmotion(string message, float timer)
        {
            _chatEmotion.gameObject.SetActive(true);
            if (_coShowEmotion != null)
            {
                StopCoroutine(_coShowEmotion);
            }
            _coShowEmotion = StartCoroutine(IeShowEmotion(message, timer));
        }

        /// <summary>
        /// The sprite is loaded by name from the Resources emotion folder. ShowResult passes names
        /// such as "cry" and "big_smile", which need a matching sprite there.
        /// </summary>
        public IEnumerator IeShowEmotion(string emoName, float timer)
        {
            _chatEmotion.sprite =
                Resources.Load<Sprite>("Textures/ChatInGame/emotion/" +
                        emoName);
            yield return StartCoroutine(Utils.FadeIn(_chatEmotion, timer / 4));
            yield return new WaitForSeconds(timer / 2);
            yield return StartCoroutine(Utils.FadeOut(_chatEmotion, timer / 4));
            _chatEmotion.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides both bubbles at once. Running display coroutines are not stopped here.
        /// </summary>
        public void HideChat()
        {
            _chatBg.gameObject.SetActive(false);
            _chatEmotion.gameObject.SetActive(false);
        }

        /// <summary>
        /// Flies the jackpot amount as a prize and shows the jackpot object for 6 seconds. Each
        /// call starts its own timer.
        /// </summary>
        public void ShowWinJackpot(long jackpotValue)
        {
            FlyPrize(jackpotValue);
            StartCoroutine(IeShowJackpot());
        }

        private IEnumerator IeShowJackpot()
        {
            _winJackpot.SetActive(true);
            yield return new WaitForSeconds(6f);
            _winJackpot.SetActive(false);
        }
    }
}
