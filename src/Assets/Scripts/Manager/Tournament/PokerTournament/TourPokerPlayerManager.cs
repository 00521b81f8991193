/*
 * Drives one seat at the tournament poker table. Awake caches child UI by fixed hierarchy paths,
 * Init resets the seat to its empty look, and SetPlayerInfo fills it from a PlayerModel. During a
 * hand, ShowAction, TaxAnt and Refund keep the public Chip and BetInRound counters in step with
 * the labels. Chip moves are animated through coroutines on the shared TourPokerManager, and
 * ShowAction also adds each action's amount to that manager's session pot. Card display, the
 * timer, dealer and status badges, win or lose styling and chat bubbles are handed to child
 * components or run as coroutines owned by this seat.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.Tournament.PokerTournament;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerPlayerManager : MonoBehaviour
    {
        /// <summary>
        /// Zero marks a seat that Init has emptied; the profile button sends this id with its
        /// profile request.
        /// </summary>
        public long AccountId;
        /// <summary>
        /// The chip count shown in the coin label. UpdateCoin sets both together, and ShowAction
        /// and SubCoin subtract from it.
        /// </summary>
        [HideInInspector]
        public long Chip;
        /// <summary>
        /// Chips this player has put in during the current betting round. MoveChipToPot animates
        /// this amount and then sets it to zero.
        /// </summary>
        [HideInInspector]
        public long BetInRound;
        /// <summary>
        /// Set by an all-in action and cleared only by Init.
        /// </summary>
        [HideInInspector]
        public bool IsAllin;
        /// <summary>
        /// Chooses the chip animation duration: 1 second for the local player and 1.25 seconds for
        /// others.
        /// </summary>
        [HideInInspector]
        public bool IsMyPlayer;
        /// <summary>
        /// The pot target for MoveChipToPot. It is briefly parented to this seat so that its local
        /// position is in this seat's space.
        /// </summary>
        [SerializeField]
        public GameObject ChipPot;

        private Image _imgAvatar;
        private Image _imgLeaveRoom;
        private Image _imgDealer;
        private Image _imgDisconnect;
        private Image _cardDealer;
        private GameObject _bgInfo;
        private GameObject _rotationEffect;
        private GameObject _emptyPlayer;
        private Text _txtUsername;
        private Text _txtCoin;
        private Text _txtCoinFly;
        private Text _txtRaise;
        private Button _btnProfile;
        private CardGameTimer _playerTimer;
        private AnimationControl _effectController;
        private CommonCardGame.CardGameChip _playerChip;
        private TourPokerCardPlayer _playerCard;
        private Image _chatBg;
        private Text _txtChatMessage;
        private Image _chatEmotion;
        /// <summary>
        /// Handles to the running chat and emotion coroutines, kept so that a new message stops the
        /// old one before starting.
        /// </summary>
        private Coroutine _coShowMessage;
        private Coroutine _coShowEmotion;
        /// <summary>
        /// The starting local position of the fly text, captured once in GetUi so that every
        /// FlyPrize restarts from the same spot.
        /// </summary>
        private Vector3 _prizeAxis;
        private Coroutine _coPrize;
        /// <summary>
        /// Null while the seat is empty, and the profile button does nothing then.
        /// </summary>
        private PlayerModel _playerInfo;

        private void Awake()
        {
            GetUi();
        }

        /// <summary>
        /// Looks up every child by a fixed path, so renaming or moving a child in the prefab breaks
        /// these lookups. Awake runs this before any other method can use the cached fields.
        /// </summary>
        private void GetUi()
        {
            _imgAvatar = transform.FindChild("BasicPlayer/Avatar").GetComponent<Image>();
            _imgLeaveRoom = transform.FindChild("ImgLeaveRoom").GetComponent<Image>();
            _imgDealer = transform.FindChild("ImgDealer").GetComponent<Image>();
            _imgDisconnect = transform.FindChild("ImgDisconnect").GetComponent<Image>();
            _cardDealer = transform.FindChild("CardDealer").GetComponent<Image>();
            _bgInfo = transform.FindChild("BasicPlayer/BGInfo").gameObject;
            _rotationEffect = transform.FindChild("RotationEff").gameObject;
            _emptyPlayer = transform.FindChild("BasicPlayer/EmptyPlayer").gameObject;
            _playerChip = transform.FindChild("PlayerChip").GetComponent<CommonCardGame.CardGameChip>();
            _playerCard = transform.FindChild("PokerCards").GetComponent<TourPokerCardPlayer>();
            _playerTimer = transform.FindChild("CardGameTimer").GetComponent<CardGameTimer>();
            _effectController = transform.FindChild("PokerPlayerEffect").GetComponent<AnimationControl>();

            _txtUsername = _bgInfo.transform.FindChild("TxtUsername").GetComponent<Text>();
            _txtCoin = _bgInfo.transform.FindChild("TxtCoin").GetComponent<Text>();
            _txtCoinFly = transform.FindChild("TxtCoinFly").GetComponent<Text>();
            _txtRaise = transform.FindChild("PokerPlayerEffect/RaiseEffect/Text").GetComponent<Text>();

            _chatBg = transform.FindChild("ChatMessage").GetComponent<Image>();
            _chatEmotion = transform.FindChild("ChatEmotion").GetComponent<Image>();
            _txtChatMessage = transform.FindChild("ChatMessage/Text").GetComponent<Text>();

            _prizeAxis = _txtCoinFly.transform.localPosition;

            _txtCoin.color = Utils.HexToColor("FFF200FF");
            _txtCoinFly.color = Utils.HexToColor("FFF200FF");

            _btnProfile = transform.FindChild("BtnProfile").GetComponent<Button>();
            // The profile is fetched by AccountId on each click and shown together with the cached
            // account from _playerInfo.
            _btnProfile.onClick.AddListener(() => {
                if (_playerInfo == null) return;
                BDontDestroySingleton<GameManager>.Instance.Connector.GetPokerProfile(AccountId, profile =>
                {
                    BSingleton<PopupTourPokerManager>.Instance.ShowProfile(profile, _playerInfo.Account);
                });
            });
        }

        /// <summary>
        /// Returns the seat to its empty look and clears identity and all-in state. Chip and
        /// BetInRound keep their old values until SetPlayerInfo or a later action overwrites them.
        /// </summary>
        public void Init()
        {
            AccountId = 0;
            _playerInfo = null;
            IsAllin = false;
            _emptyPlayer.SetActive(true);
            _imgAvatar.gameObject.SetActive(false);
            _bgInfo.SetActive(false);
            _playerTimer.gameObject.SetActive(false);
            _playerChip.gameObject.SetActive(false);
            _playerCard.gameObject.SetActive(false);
            _txtCoinFly.gameObject.SetActive(false);
            _cardDealer.gameObject.SetActive(false);
            HideEffect();
            BlearPlayer(false);
            _playerCard.BlearCard(false);
            _imgDealer.gameObject.SetActive(false);
            _imgLeaveRoom.gameObject.SetActive(false);
            _imgDisconnect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Fills the seat from a server player: chips go through UpdateCoin, and the current round
        /// bet goes into BetInRound and the chip stack. Name, avatar and the disconnect badge are
        /// set as well.
        /// </summary>
        public void SetPlayerInfo(PlayerModel player, bool isMyPlayer)
        {
            _playerInfo = player;
            AccountId = player.AccountId;
            IsMyPlayer = isMyPlayer;
            UpdateCoin(player.Chips);
            BetInRound = player.BetInRound;
            _playerChip.Show(player.BetInRound);
            _bgInfo.SetActive(true);
            _imgAvatar.gameObject.SetActive(true);
            _emptyPlayer.SetActive(false);
            _txtUsername.text = player.Account.NickName;
            // An avatar id past the end of the sprite list falls back to sprite 0. For example, id
            // 12 with 10 sprites shows sprite 0.
            _imgAvatar.sprite = player.Account.AvatarID >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count
                ? BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0]
                : BDontDestroySingleton<GameManager>.Instance.AvatarSprites[player.Account.AvatarID];
            _imgDisconnect.gameObject.SetActive(player.ConnectionStatus == ConnectionStatus.Disconnected);
        }

        /// <summary>
        /// Chỉ Fake mỗi Avatar
        /// </summary>
        public void FakePlayer()
        {
            _imgAvatar.gameObject.SetActive(true);
            _imgAvatar.sprite = BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0];
        }

        /// <summary>
        /// The one place where Chip and the coin label are set together, with NumberGroup
        /// formatting the number for display.
        /// </summary>
        public void UpdateCoin(long coinValue)
        {
            Chip = coinValue;
            _txtCoin.text = Utils.NumberGroup(coinValue);
        }

        /// <summary>
        /// Trừ Coin và hiển thị Text trừ
        /// </summary>
        public void SubCoin(long subValue)
        {
            // Example: with Chip at 1,000 and subValue 200, Chip becomes 800 and the fly text
            // shows a negative 200.
            UpdateCoin(Chip - subValue);
            FlyPrize(-subValue);
        }

        /// <summary>
        /// Hoàn tiền
        /// </summary>
        public void Refund(long amount, long chips)
        {
            // The refunded amount leaves this round's bet. The coin label then takes the server's
            // chip total rather than adding amount. The chip animation runs from the stack back to
            // the point where MoveChipToBet starts.
            BetInRound -= amount;
            FlyPrize(amount);
            UpdateCoin(chips);
            _playerChip.Show(BetInRound);
            StartCoroutine(BSingleton<TourPokerManager>.Instance.IeMoveChip(transform, _playerChip.transform.localPosition, new Vector3(0, -10), 0.5f));
        }

        /// <summary>
        /// Applies one player action. The amount leaves Chip and joins the shared session pot
        /// before the switch picks the animation. Check and Fold move no chips, and Fold also dims
        /// the seat. The chip stack shows roundDetail.BetInRound once the move animation finishes.
        /// </summary>
        public void ShowAction(PokerRoundDetail roundDetail)
        {
            Chip -= roundDetail.Amount;
            BSingleton<TourPokerManager>.Instance.Session.GamePot += roundDetail.Amount;
            // A zero amount, as in a check, shows no fly text.
            if (roundDetail.Amount > 0) FlyPrize(-roundDetail.Amount);

            UpdateCoin(Chip);
            BetInRound = roundDetail.BetInRound;
            switch (roundDetail.Action)
            {
                case PokerActions.Bet:
                    StartCoroutine(MoveChipToBet(roundDetail.Amount, roundDetail.BetInRound));
                    _txtRaise.text = "CƯỢC";
                    _effectController.Play("RaiseEffect");
                    break;
                case PokerActions.Raise:
                    StartCoroutine(MoveChipToBet(roundDetail.Amount, roundDetail.BetInRound));
                    _txtRaise.text = "TĂNG CƯỢC";
                    _effectController.Play("RaiseEffect");
                    break;
                case PokerActions.Call:
                    StartCoroutine(MoveChipToBet(roundDetail.Amount, roundDetail.BetInRound));
                    _effectController.Play("CallEffect");
                    break;
                case PokerActions.Check:
                    _effectController.Play("CheckEffect");
                    break;
                case PokerActions.AllIn:
                    StartCoroutine(MoveChipToBet(roundDetail.Amount, roundDetail.BetInRound));
                    _effectController.Play("AllInEffect");
                    IsAllin = true;
                    break;
                case PokerActions.Fold:
                    _effectController.Play("FoldEffect");
                    BlearPlayer(true);
                    break;
            }
        }

        public void RemoveOtherPlayerCard(int pos)
        {
            StartCoroutine(_playerCard.RemoveCard(pos));
        }

        public void ShowOtherPlayerCard()
        {
            _playerCard.Init(true);
        }

        /// <summary>
        /// Flips the card shown over the seat in two 0.3 second turns. From -180 to -90 degrees on
        /// Y the card is seen edge-on, and there the back sprite is swapped for
        /// CardSprites[cardNum]. It then turns on to face front. A negative cardNum shows nothing.
        /// </summary>
        public IEnumerator ShowCardDealer(int cardNum)
        {
            if (cardNum < 0) yield break;
            _cardDealer.gameObject.SetActive(true);
            _cardDealer.sprite = BSingleton<TourPokerManager>.Instance.CardHideSprite;
            _cardDealer.transform.localEulerAngles = new Vector3(0, -180, 10);
            yield return _cardDealer.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, -90, 0)), 0.3f).WaitForCompletion();
            _cardDealer.sprite = BSingleton<TourPokerManager>.Instance.CardSprites[cardNum];
            yield return _cardDealer.transform.DOLocalRotateQuaternion(Quaternion.Euler(Vector3.zero), 0.3f).WaitForCompletion();
        }

        public void HideCardDealer()
        {
            _cardDealer.gameObject.SetActive(false);
        }

        public void FlipCard(List<Card> cards)
        {
            // Needs at least two cards. An OrdinalValue of -1 on the first card is treated as an
            // unknown card, and nothing is flipped.
            if (cards.Count < 2 || cards[0].OrdinalValue == -1) return;

            StartCoroutine(_playerCard.FlipCards(cards));
        }

        public void ShowCard(List<Card> cards)
        {
            _playerCard.ShowCard(cards);
        }

        public void ShowCardResult(List<int> myCardsBest)
        {
            _playerCard.ShowCardResult(myCardsBest);
        }

        /// <summary>
        /// The ante leaves Chip with fly text and becomes the round bet. MoveChipToPot then carries
        /// it to the pot and resets BetInRound to 0.
        /// </summary>
        public IEnumerator TaxAnt(long amount)
        {
            SubCoin(amount);
            BetInRound = amount;
            yield return StartCoroutine(MoveChipToPot());
        }

        /// <summary>
        /// Chips fly from a point just below the seat to the stack, and the stack total updates
        /// only after the flight ends.
        /// </summary>
        public IEnumerator MoveChipToBet(long amount, long totalChip)
        {
            yield return StartCoroutine(BSingleton<TourPokerManager>.Instance.IeMoveChipOne(transform, amount, new Vector3(0, -10), _playerChip.transform.localPosition, IsMyPlayer ? 1f : 1.25f));
            _playerChip.Show(totalChip);
        }

        /// <summary>
        /// Hides the stack first so that the flying chips replace it. ChipPot is moved under this
        /// seat so that both positions passed to IeMoveChipOne share this seat's local space. It is
        /// handed back to the seat's parent afterwards.
        /// </summary>
        public IEnumerator MoveChipToPot()
        {
            _playerChip.gameObject.SetActive(false);
            ChipPot.transform.SetParent(transform);
            yield return StartCoroutine(BSingleton<TourPokerManager>.Instance.IeMoveChipOne(transform, BetInRound, _playerChip.transform.localPosition, ChipPot.transform.localPosition, IsMyPlayer ? 1f : 1.25f));
            ChipPot.transform.SetParent(transform.parent);
            // Set to zero after the move, so callers reading BetInRound during the animation still
            // see the amount.
            BetInRound = 0;
        }

        public void ShowTimer(int timer)
        {
            _playerTimer.Show(timer);
        }

        public void HideTimer()
        {
            _playerTimer.gameObject.SetActive(false);
        }

        public void ShowLeaveRoom(bool isLeave)
        {
            _imgLeaveRoom.gameObject.SetActive(isLeave);
        }

        public void ShowDisconnected(bool isDisconnect)
        {
            _imgDisconnect.gameObject.SetActive(isDisconnect);
        }

        public void ShowDealer(bool isDealer)
        {
            _imgDealer.gameObject.SetActive(isDealer);
        }

        /// <summary>
        /// Stops the action animation and the win rotation. Init, ShowLose and ShowWin call it
        /// before they restyle the seat.
        /// </summary>
        public void HideEffect()
        {
            _effectController.Stop();
            _rotationEffect.SetActive(false);
        }

        /// <summary>
        /// Shows a signed amount that rises 50 units from _prizeAxis over 1 second and then hides.
        /// For example, -500 shows a minus sign plus NumberGroup(500), and 300 shows a plus sign
        /// plus NumberGroup(300). An amount of 0 shows nothing.
        /// </summary>
        public void FlyPrize(long prize)
        {
            if (prize == 0) return;
            _txtCoinFly.gameObject.SetActive(true);
            _txtCoinFly.transform.localPosition = _prizeAxis;
            _txtCoinFly.text = prize <= 0 ? ("-" + Utils.NumberGroup(-prize)) : ("+" + Utils.NumberGroup(prize));
            // Stops a rise that is still running, so two amounts never animate the same text at
            // once.
            if (_coPrize != null) StopCoroutine(_coPrize);
            _coPrize = StartCoroutine(Utils.MoveNHide(_txtCoinFly.rectTransform, new Vector3(_prizeAxis.x, _prizeAxis.y + 50, _prizeAxis.z), 1f));
        }

        /// <summary>
        /// A loser keeps full-alpha info but has dimmed cards. This also undoes the dimmed seat
        /// left by a fold.
        /// </summary>
        public void ShowLose()
        {
            HideEffect();
            BlearPlayer(false);
            _playerCard.BlearCard(true);
        }

        public void ShowWin(long winValue)
        {
            HideEffect();
            BlearPlayer(false);
            FlyPrize(winValue);
            _effectController.Play("WinEff");
            _rotationEffect.SetActive(true);
        }

        /// <summary>
        /// Uses alpha 0.4 when dimmed and 1 otherwise, applied to the avatar, the info background,
        /// the name and the coin label.
        /// </summary>
        public void BlearPlayer(bool isBlear)
        {
            Utils.SetAlpha(_imgAvatar, isBlear ? 0.4f : 1);
            Utils.SetAlpha(_bgInfo.GetComponent<Image>(), isBlear ? 0.4f : 1);
            Utils.SetAlpha(_txtUsername, isBlear ? 0.4f : 1);
            Utils.SetAlpha(_txtCoin, isBlear ? 0.4f : 1);
        }

        public void BlearCard(bool isBlear)
        {
            _playerCard.BlearCard(isBlear);
        }

        public void ShowChip(long chips)
        {
            _playerChip.Show(chips);
        }

        /// <summary>
        /// The bubble is activated before the coroutine so the fade starts on a visible object. A
        /// new message cancels the previous one, even mid-fade.
        /// </summary>
        public void ShowMessage(string message, float timer)
        {
            _chatBg.gameObject.SetActive(true);
            if (_coShowMessage != null) StopCoroutine(_coShowMessage);
            _coShowMessage = StartCoroutine(IeShowMessage(message, timer));
        }

        /// <summary>
        /// Splits timer into quarters. With timer 4, text and bubble fade in together over 1
        /// second, stay for 2 seconds, then fade out over 1 second. Only the bubble fades are
        /// awaited; the text fades run alongside them.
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

        public void ShowEmotion(string message, float timer)
        {
            _chatEmotion.gameObject.SetActive(true);
            if (_coShowEmotion != null) StopCoroutine(_coShowEmotion);
            _coShowEmotion = StartCoroutine(IeShowEmotion(message, timer));
        }

        /// <summary>
        /// Loads the sprite by name from the Resources emotion folder. It then fades in, holds and
        /// fades out using the same quarter, half and quarter split as messages.
        /// </summary>
        public IEnumerator IeShowEmotion(string emoName, float timer)
        {
            _chatEmotion.sprite = Resources.Load<Sprite>("Textures/ChatInGame/emotion/" + emoName);

            yield return StartCoroutine(Utils.FadeIn(_chatEmotion, timer / 4));
            yield return new WaitForSeconds(timer / 2);

            yield return StartCoroutine(Utils.FadeOut(_chatEmotion, timer / 4));
            _chatEmotion.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides both chat bubbles immediately.
        /// </summary>
        public void HideChat()
        {
            _chatBg.gameObject.SetActive(false);
            _chatEmotion.gameObject.SetActive(false);
        }
    }
}
