/*
 * Drives one seat at a three-card table. It shows the seat empty or filled, tracks the seated
 * account's coin and its stake this round, flips its cards, plays win and lose effects, and shows
 * chat bubbles, emotions and side-bet panels. GetUi runs in Awake and caches child objects by
 * path, and every other method relies on those cached references. Coin changes are queued by
 * FlyPrize and drained by Update, which floats one "+/-" amount at a time using a reused pool of
 * text objects. HideEffect clears the per-round state (staked total, flip flag, pending amounts),
 * and Init calls it to reset the seat to empty.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Model.BaCay;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.ThreeCard
{
    public class ThreeCardPlayerManager : MonoBehaviour
    {
        public Transform ChipPot;
        /// <summary>
        /// Floating amount labels cloned from the coin-fly text; the list grows whenever no entry
        /// is free.
        /// </summary>
        public List<GameObject> PoolTxtPrize = new List<GameObject>();

        /// <summary>
        /// 0 marks an empty seat: Init sets it to 0, and ShowDealer shows the dealer icon only when
        /// it is above 0.
        /// </summary>
        [HideInInspector] public long AccountId;
        /// <summary>
        /// The shown balance; each bet in UpdateBetted lowers it, and ShowResult raises it again.
        /// </summary>
        [HideInInspector] public long Coin;

        private Image _imgAvatar;
        private Image _imgLeaveRoom;
        private Image _imgChicken;
        private Image _imgDealer;
        private GameObject _bgInfo;
        private GameObject _rotationEffect;
        private GameObject _emptyPlayer;
        private GameObject _playerCardHide;
        private GameObject _ultimateWinEffect;

        [HideInInspector] public bool IsFlipCard;
        private ThreeCardCardManager _playerCard;
        private ThreeCardBetOtherManager _playerBetOther;
        private ThreeCardBetOtherView _playerBetOtherView;
        private CardGameTimer _playerTimer;
        private CardGameChip _playerChip;

        private AnimationControl _effectController;
        private Text _txtUsername;
        private Text _txtCoin;
        private GameObject _txtCoinFly;
        private Text _txtWin;

        /// <summary>
        /// Amounts waiting to float above the seat, shown by Update in arrival order.
        /// </summary>
        private readonly Queue<long> _listPrize = new Queue<long>();
        private Image _chatBg;
        private Text _txtChatMessage;
        private Image _chatEmotion;
        private GameObject _winJackpot;
        private Coroutine _coShowMessage;
        private Coroutine _coShowEmotion;
        /// <summary>
        /// Local position of the coin-fly text, captured in GetUi; new labels sit at its height and
        /// rise 50 units above it.
        /// </summary>
        private Vector3 _prizeAxis;
        /// <summary>
        /// Sum of bets placed this round; ShowResult adds it back to the round change, and
        /// HideEffect zeroes it.
        /// </summary>
        private long _totalBetted;
        /// <summary>
        /// Seconds left before Update may show the next queued amount.
        /// </summary>
        private float _timedelay;

        private void Awake()
        {
            GetUi();
        }

        private void GetUi()
        {
            _imgAvatar = transform.FindChild("BasicPlayer/Avatar").GetComponent<Image>();
            _imgLeaveRoom = transform.FindChild("ImgLeaveRoom").GetComponent<Image>();
            _imgChicken = transform.FindChild("ImgChicken").GetComponent<Image>();
            _imgDealer = transform.FindChild("ImgDealer").GetComponent<Image>();
            
            // The side-bet view, hidden card back and private betting panel are optional children,
            // and their fields stay null when absent; HideEffect, FlipCard, ShowCardHide and
            // HideBetOther test them before use.
            var ts =transform.FindChild("ImgBetPrivate");
            if (ts != null)
            {
                _playerBetOtherView =
                    ts.GetComponent<ThreeCardBetOtherView>();
            }
            _bgInfo = transform.FindChild("BasicPlayer/BGInfo").gameObject;
            _rotationEffect = transform.FindChild("RotationEff").gameObject;
            _emptyPlayer = transform.FindChild("BasicPlayer/EmptyPlayer").gameObject;

            _playerCard =
                transform.FindChild("BaCayCard").GetComponent<ThreeCardCardManager>();

            var trans = transform.FindChild("BaCayCardHide");
            if (trans != null)
            {
                _playerCardHide = trans.gameObject;
            }
            
            var trans2 = transform.FindChild("BettingPrivate");
            if (trans2 != null)
            {
                _playerBetOther =
                    trans2.GetComponent<ThreeCardBetOtherManager>();
            }

            _playerTimer = transform.FindChild("CardGameTimer").GetComponent<CardGameTimer>();
            _playerChip = transform.FindChild("CardGameChip").GetComponent<CardGameChip>();

            _effectController = transform.FindChild("BaCayPlayerEffect").GetComponent<AnimationControl>();
            _txtUsername = _bgInfo.transform.FindChild("TxtUsername").GetComponent<Text>();
            _txtCoin = _bgInfo.transform.FindChild("TxtCoin").GetComponent<Text>();
            _txtCoinFly = transform.FindChild("TxtCoinFly").gameObject;
            _txtWin = transform.FindChild("BaCayPlayerEffect/WinEffect/Text")
                .GetComponent<Text>();
            _ultimateWinEffect = transform.FindChild("UltimateWinEffect").gameObject;
            _chatBg = transform.FindChild("ChatMessage").GetComponent<Image>();
            _chatEmotion = transform.FindChild("ChatEmotion").GetComponent<Image>();
            _txtChatMessage = transform.FindChild("ChatMessage/Text").GetComponent<Text>();
            _winJackpot = transform.FindChild("WinJackpot").gameObject;
            _prizeAxis = _txtCoinFly.transform.localPosition;
        }

        /// <summary>
        /// Returns the seat to its empty look. It uses the children cached in Awake and reads the
        /// session from the ThreeCardManager singleton, so both must be in place first.
        /// </summary>
        public void Init()
        {
            AccountId = 0;
            HideEffect();
            _emptyPlayer.SetActive(true);
            _imgAvatar.gameObject.SetActive(false);
            _bgInfo.SetActive(false);
            _imgLeaveRoom.gameObject.SetActive(false);
            _imgChicken.gameObject.SetActive(false);
            _imgDealer.gameObject.SetActive(false);

            // The balance and the floating amounts take one colour for the NORMELOR money type and
            // another for any other type.
            _txtCoin.color = BSingleton<ThreeCardManager>.Instance.Session.MoneyType == Model.BaCay.MoneyType.NORMELOR
                ? Utils.HexToColor("FFF200FF")
                : Utils.HexToColor("FFFFFFFF");
            _txtCoinFly.GetComponent<Text>().color =
                BSingleton<ThreeCardManager>.Instance.Session.MoneyType == Model.BaCay.MoneyType.NORMELOR
                    ? Utils.HexToColor("FFF200FF")
                    : Utils.HexToColor("FFFFFFFF");
        }

        public void SetPlayerInfo(long accountId, string username, long coin, int avatar, bool isDealer,
            bool isFeedChicken)
        {
            AccountId = accountId;
            UpdateCoin(coin);
            _bgInfo.SetActive(true);
            _imgAvatar.gameObject.SetActive(true);
            _emptyPlayer.SetActive(false);
            _txtUsername.text = username;
            // An avatar index at or past the end of the shared sprite list falls back to the first
            // sprite; for example, index 12 with 10 sprites shows sprite 0.
            _imgAvatar.sprite = avatar >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count
                ? BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0]
                : BDontDestroySingleton<GameManager>.Instance.AvatarSprites[avatar];
            _imgDealer.gameObject.SetActive(isDealer);
            _imgChicken.gameObject.SetActive(isFeedChicken);
        }

        public void UpdateCoin(long coinValue)
        {
            Coin = coinValue;
            _txtCoin.text = Utils.NumberGroup(Coin);
        }

        /// <summary>
        /// Takes the bet out of the shown balance at once and queues it as a negative floating
        /// amount; the running total is what lets ShowResult settle the round.
        /// </summary>
        public void UpdateBetted(long betValue)
        {
            Coin -= betValue;
            _totalBetted += betValue;
            _txtCoin.text = Utils.NumberGroup(Coin);
            FlyPrize(-betValue);
        }

        public void ShowPlayerBet(long betValue)
        {
            _playerChip.Show(betValue);
        }

        /// <summary>
        /// Needs at least three cards; with fewer it returns before changing anything, including
        /// IsFlipCard. Otherwise it swaps the hidden card back for the face cards and runs the card
        /// manager's flip as a coroutine on this object.
        /// </summary>
        public void FlipCard(List<Card> cards)
        {
            if (cards.Count < 3) return;
            IsFlipCard = true;
            if (_playerCardHide)
            {
                _playerCardHide.SetActive(false);    
            }
            _playerCard.gameObject.SetActive(true);
            StartCoroutine(_playerCard.FlipCards(cards));
        }

        /// <summary>
        /// Clears per-round state and turns off the round visuals. Pooled labels already in flight
        /// are left alone; only amounts still queued are dropped.
        /// </summary>
        public void HideEffect()
        {
            _totalBetted = 0;
            IsFlipCard = false;
            _listPrize.Clear();
            _effectController.Stop();
            BlearPlayer(false);
            _rotationEffect.SetActive(false);
            _ultimateWinEffect.SetActive(false);
            _playerTimer.gameObject.SetActive(false);
            _playerCard.gameObject.SetActive(false);
            if (_playerCardHide)
            {
                _playerCardHide.gameObject.SetActive(false);
            }
            if (_playerBetOther)
            {
                _playerBetOther.gameObject.SetActive(false);
            }
            if (_playerBetOtherView)
            {
                _playerBetOtherView.Hide();
            }
            _txtCoinFly.gameObject.SetActive(false);
            _playerChip.gameObject.SetActive(false);
        }

        public void BlearPlayer(bool isBlear)
        {
            // Dims the avatar, info background, name and balance to 40% alpha, or restores them to
            // full.
            Utils.SetAlpha(_imgAvatar, isBlear ? 0.4f : 1);
            Utils.SetAlpha(_bgInfo.GetComponent<Image>(), isBlear ? 0.4f : 1);
            Utils.SetAlpha(_txtUsername, isBlear ? 0.4f : 1);
            Utils.SetAlpha(_txtCoin, isBlear ? 0.4f : 1);
        }

        /// <summary>
        /// Returns an inactive label that the caller then activates, so an entry is reused only
        /// after it becomes inactive again; new clones are parented to this seat with unit scale at
        /// x 0.
        /// </summary>
        public GameObject GetTxtPrize()
        {
            // check xem trong pool co khong
            for (var i = 0; i < PoolTxtPrize.Count; i++)
            {
                if (!PoolTxtPrize[i].activeInHierarchy) return PoolTxtPrize[i];
            }
            // neu chua co thi tao moi
            var obj = Instantiate(_txtCoinFly);
            obj.transform.SetParent(transform);
            obj.transform.localPosition = new Vector3(0, _prizeAxis.y, 0);
            obj.transform.localScale = Vector3.one;
            obj.SetActive(false);
            PoolTxtPrize.Add(obj);
            return obj;
        }

        public void FlyPrize(long prize)
        {
            // Zero amounts are dropped, so no label is shown for them.
            if (prize == 0) return;
            _listPrize.Enqueue(prize);
        }

        /// <summary>
        /// Shows at most one queued amount per 0.5 s. The first amount after an idle spell appears
        /// on the next frame because the delay is 0. Three arriving together appear at 0 s, 0.5 s
        /// and 1 s, and taking the last one resets the delay to 0 so the next arrival is not held
        /// back.
        /// </summary>
        private void Update()
        {
            if (_listPrize.Count > 0)
            {
                _timedelay -= Time.deltaTime;
                if (_timedelay <= 0)
                {
                    _timedelay = 0.5f;
                    var prize = _listPrize.Dequeue();
                    if (_listPrize.Count == 0) _timedelay = 0; // uu tien fly ngay neu ko co con nao nua
                    var txtPrize = GetTxtPrize();
                    txtPrize.SetActive(true);
                    // Negative amounts are negated before grouping, so the sign comes only from
                    // the prefix.
                    txtPrize.GetComponent<Text>().text = prize > 0 ? "+" + Utils.NumberGroup(prize) : "-" + Utils.NumberGroup(-prize);
                    // The label moves 50 units up from the prize axis over one second.
                    StartCoroutine(Utils.MoveNHide(txtPrize.transform,
                        new Vector3(_prizeAxis.x, _prizeAxis.y + 50, _prizeAxis.z), 1));
                }
            }
        }

        public void ShowLeaveRoom(bool isLeave)
        {
            _imgLeaveRoom.gameObject.SetActive(isLeave);
        }

        public void ShowDealer(bool isDealer)
        {
            _imgDealer.gameObject.SetActive(isDealer && AccountId > 0);
        }

        public void ShowFeedChicken(bool isFeedChicken)
        {
            _imgChicken.gameObject.SetActive(isFeedChicken);
        }

        public void ShowCardHide()
        {
            if (_playerCardHide)
            {
                _playerCardHide.gameObject.SetActive(true);    
            }
        }

        /// <summary>
        /// The shown balance already lost each bet in UpdateBetted, so the staked total is added
        /// back to the round change. With 100 staked and a balance of 900, a Change of -100 gives 0
        /// and nothing moves; a Change of 100 gives 200, raising the balance to 1100 and floating
        /// "+200". The staked total is cleared later by HideEffect, not here.
        /// </summary>
        public void ShowResult(ResultPrize result)
        {
            var prize = result.Change + _totalBetted;
            if (prize != 0)
            {
                UpdateCoin(Coin + prize);
                FlyPrize(prize);
            }
            _playerCard.ShowScore(result.Sum, result.Rank);
            _playerChip.Hide();
        }

        public void ShowTimer(int timer)
        {
            _playerTimer.Show(timer);
        }

        public void HideTimer()
        {
            _playerTimer.gameObject.SetActive(false);
        }

        public void ShowLose()
        {
            HideTimer();
        }

        public void ShowLoseAll()
        {
            _effectController.Play("CallEffect");
        }

        public void ShowWin()
        {
            _txtWin.text = "THẮNG";
            HideTimer();
            _effectController.Play("WinEff");
            _rotationEffect.SetActive(true);
        }

        /// <summary>
        /// Shares the WinEff animation with ShowWin and differs only in the label text.
        /// </summary>
        public void ShowWinChicken()
        {
            _txtWin.text = "THẮNG GÀ";
            HideTimer();
            _effectController.Play("WinEff");
            _rotationEffect.SetActive(true);
        }

        public void ShowUtilmateWin()
        {
            _ultimateWinEffect.gameObject.SetActive(true);
        }

        public void ShowAcceptedBetOther(int amount)
        {
            // Tells the view whether the accepted amount equals the session minimum bet, then
            // closes the betting panel.
            _playerBetOtherView.Show(BSingleton<ThreeCardManager>.Instance.Session.MinBet == amount, amount);
            HideBetOther();
        }

        public void HideBetOtherView()
        {
            _playerBetOtherView.Hide();
        }

        public void HideBetOther()
        {
            if (_playerBetOther)
            {
                _playerBetOther.Hide();
            }
        }

        public void ShowBetOther()
        {
            // Re-reads the session's min and max bet each time before showing the panel, as
            // ShowConfirmedBetOther also does.
            _playerBetOther.Init(AccountId, BSingleton<ThreeCardManager>.Instance.Session.MinBet,
                BSingleton<ThreeCardManager>.Instance.Session.MaxBet);
            _playerBetOther.Show();
        }

        public void ShowBettedBetOther(int amount)
        {
            _playerBetOther.ShowBetted(amount);
        }

        public void ShowConfirmedBetOther(int amount)
        {
            _playerBetOther.Init(AccountId, BSingleton<ThreeCardManager>.Instance.Session.MinBet,
                BSingleton<ThreeCardManager>.Instance.Session.MaxBet);
            _playerBetOther.Confirm(amount);
        }

        /// <summary>
        /// A new message stops the running message coroutine and starts over, so only the latest
        /// message shows. The timer splits into a quarter fading in, a half holding and a quarter
        /// fading out: 4 seconds gives 1 s, 2 s and 1 s.
        /// </summary>
        public void ShowMessage(string message, float timer)
        {
            _chatBg.gameObject.SetActive(true);
            if (_coShowMessage != null) StopCoroutine(_coShowMessage);
            _coShowMessage = StartCoroutine(IeShowMessage(message, timer));
        }

        public IEnumerator IeShowMessage(string message, float timer)
        {
            _txtChatMessage.text = message;
            // Text and background fade together, but only the background fade is awaited before
            // the hold starts.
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

        public IEnumerator IeShowEmotion(string emoName, float timer)
        {
            // Loads the sprite by name from the ChatInGame emotion folder in Resources, then uses
            // the same quarter, half, quarter timing as IeShowMessage.
            _chatEmotion.sprite = Resources.Load<Sprite>("Textures/ChatInGame/emotion/" + emoName);
            yield return StartCoroutine(Utils.FadeIn(_chatEmotion, timer / 4));
            yield return new WaitForSeconds(timer / 2);
            yield return StartCoroutine(Utils.FadeOut(_chatEmotion, timer / 4));
            _chatEmotion.gameObject.SetActive(false);
        }

        public void HideChat()
        {
            _chatBg.gameObject.SetActive(false);
            _chatEmotion.gameObject.SetActive(false);
        }

        /// <summary>
        /// Queues the jackpot amount as a floating label and shows the jackpot banner for six
        /// seconds.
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
