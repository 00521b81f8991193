/*
 * Drives one seat's on-screen state at the card table. Awake caches every child UI object once.
 * Init resets the seat to an empty place, SetPlayerInfo fills it, and the show and hide methods
 * run during play and at the end of a round. The seat keeps its own running balance, which
 * UpdateCoin adjusts and redraws, and a fixed start point from which gain or loss text floats up.
 * Card display and card play are passed on to a child TLMNCardManager. Chat text and emotion
 * bubbles each run one coroutine at a time, and a new message stops the one before it.
 */
using Assets.Scripts.Model.TienLenMienNam;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.TLMN
{
    public class TLMNPlayerManager : MonoBehaviour
    {
        /// <summary>
        /// Zero after Init marks an empty seat. ShowUltimateWin compares this value with the local
        /// account to pick which effect to show.
        /// </summary>
        public long AccountId = 0;
        /// <summary>
        /// This class only ever clears this flag: Init, HideAllEffect, ShowFold and FightCard all
        /// set it to false.
        /// </summary>
        public bool IsAllowChan = false;
        /// <summary>
        /// Passed unchanged to the card manager whenever another player's cards are shown. Nothing
        /// in this class assigns it.
        /// </summary>
        public List<int> BaiThoi;
        private Image _imgAvatar;
        private Image _imgLeaveRoom;
        private GameObject _bgInfo;
        private GameObject _rotationEffect;
        private GameObject _ultimateWinEffect;             
        private GameObject _ultimateWinNoneEffect;
        private GameObject _cardCount;
        private GameObject _toitrangTypeObj;
        private GameObject _emptyPlayer;
        private TLMNCardManager _playerCardManager;
        private CardGameTimer _playerTimer;
        private AnimationControl _effectController;
        private AnimationControl _effectLoseController;
        private Text _txtUsername;
        private Text _txtCoin;
        private Text _txtCardCount;
        private Text _txtUltimateWinType;
        private Text _txtCoinFly;
        private Image _chatBg;
        private Text _txtChatMessage;
        private Image _chatEmotion;
        private GameObject _winJackpot;
        /// <summary>
        /// Handles to the running fade coroutines, kept so that a new chat message or emotion can
        /// stop the one already playing.
        /// </summary>
        private Coroutine _coShowMessage;
        private Coroutine _coShowEmotion;
        /// <summary>
        /// Set by SetPlayerInfo and moved by UpdateCoin. Init does not reset it.
        /// </summary>
        private long _balance;
        /// <summary>
        /// Captured once in GetUi. FlyPrize always works out its target from this stored point, not
        /// from where the text is now, so repeated flies aim at the same spot.
        /// </summary>
        private Vector3 _prizeAxis;

        /// <summary>
        /// Awake runs when the object loads, so the cached references exist before any other code
        /// calls Init or a show method.
        /// </summary>
        void Awake()
        {
            GetUi();
        }

        /// <summary>
        /// Every lookup depends on an exact child path. If a path is missing, FindChild returns
        /// null and the GetComponent or gameObject call after it throws.
        /// </summary>
        void GetUi()
        {
            _imgAvatar = transform.FindChild("BasicPlayer/Avatar").GetComponent<Image>();
            _imgLeaveRoom = transform.FindChild("ImgLeaveRoom").GetComponent<Image>();
            _bgInfo = transform.FindChild("BasicPlayer/BGInfo").gameObject;
            _rotationEffect = transform.FindChild("RotationEff").gameObject;
            _ultimateWinEffect = transform.FindChild("UltimateWinEffect").gameObject;
            _ultimateWinNoneEffect = transform.FindChild("ImgToiTrang").gameObject;
            _emptyPlayer = transform.FindChild("BasicPlayer/EmptyPlayer").gameObject;
            _cardCount = transform.FindChild("CardCount").gameObject;
            _playerTimer = transform.FindChild("CardGameTimer").GetComponent<CardGameTimer>();
            _effectController = transform.FindChild("TlmnPlayerEffect").GetComponent<AnimationControl>();
            _effectLoseController = transform.FindChild("TlmnSpecialLoseEffect").GetComponent<AnimationControl>();
            _txtUsername = _bgInfo.transform.FindChild("TxtUsername").GetComponent<Text>();
            _txtCoin = _bgInfo.transform.FindChild("TxtCoin").GetComponent<Text>();

            _txtCardCount = _cardCount.transform.FindChild("Text").GetComponent<Text>();
            _txtCoinFly = transform.FindChild("TxtCoinFly").GetComponent<Text>();
            _txtUltimateWinType = _ultimateWinEffect.transform.FindChild("ImgUltimateWin/TxtType").GetComponent<Text>();
            _chatBg = transform.FindChild("ChatMessage").GetComponent<Image>();
            _chatEmotion = transform.FindChild("ChatEmotion").GetComponent<Image>();
            _txtChatMessage = transform.FindChild("ChatMessage/Text").GetComponent<Text>();
            _winJackpot = transform.FindChild("WinJackpot").gameObject;
            _playerCardManager = transform.FindChild("TlmnMyCards").GetComponent<TLMNCardManager>();
            _toitrangTypeObj = transform.FindChild("TypeToiTrang").gameObject;
            // Read before any animation has moved the fly text, so this is its resting position in
            // the layout.
            _prizeAxis = _txtCoinFly.transform.localPosition;
        }

        /// <summary>
        /// Returns the seat to its empty look. The name text and the stored balance stay as they
        /// were until the next SetPlayerInfo.
        /// </summary>
        public void Init()
        {
            AccountId = 0;
            IsAllowChan = false;
            _emptyPlayer.SetActive(true);
            _imgAvatar.gameObject.SetActive(false);
            _bgInfo.SetActive(false);
            _playerTimer.gameObject.SetActive(false);
            _txtCoinFly.gameObject.SetActive(false);
            _cardCount.SetActive(false);
            // Besides stopping effects, this also resets the card display through InitCard and
            // clears IsAllowChan.
            HideAllEffect();
            _chatEmotion.gameObject.SetActive(false);
            _chatBg.gameObject.SetActive(false);
            BlearPlayer(false);
            _imgLeaveRoom.gameObject.SetActive(false);
            // NORMELOR balances use a different text color from every other money type.
            _txtCoin.color = BSingleton<TLMNManager>.Instance.Session.MoneyType != MoneyType.NORMELOR ? Utils.HexToColor("FFFFFFFF") : Utils.HexToColor("FFF200FF");
            // The floating amount follows the same colour rule as the balance, so both match for
            // the current money type.
            _txtCoinFly.color = BSingleton<TLMNManager>.Instance.Session.MoneyType != MoneyType.NORMELOR ? Utils.HexToColor("FFFFFFFF") : Utils.HexToColor("FFF200FF");
        }

        public void SetPlayerInfo(long accountId, string username, long coin, int avatar)
        {
            AccountId = accountId;
            _txtCoin.text = Utils.NumberGroup(coin);
            _bgInfo.SetActive(true);
            _imgAvatar.gameObject.SetActive(true);
            _emptyPlayer.SetActive(false);
            _txtUsername.text = username;
            _balance = coin;
            // An index at or past the end of the list falls back to the first sprite. For example,
            // with 10 sprites an avatar value of 10 shows sprite 0.
            _imgAvatar.sprite = avatar >= GameManager.Instance.AvatarSprites.Count
                ? GameManager.Instance.AvatarSprites[0]
                : GameManager.Instance.AvatarSprites[avatar];
            
        }

        /// <summary>
        /// Shows a label naming the special hand for a losing seat. None returns early without
        /// touching the label, and any type not listed in the switch leaves the label empty.
        /// </summary>
        public void ShowToiTrangWhenLose(ToiTrangType type)
        {
            if (type == ToiTrangType.None)
            {
                return;
            }
            _toitrangTypeObj.SetActive(true);
            string text = string.Empty;
            switch (type)
            {
                case ToiTrangType.BaDoiThongChuaBaBich:
                    text += "3 đôi thông chưa 3 bích";
                    break;
                case ToiTrangType.TuQuyHai:
                    text += "Tứ quý Heo";
                    break;
                case ToiTrangType.NamDoiThong:
                    text += "5 đôi thông";
                    break;
                case ToiTrangType.SanhRong:
                    text += "Sảnh rồng";
                    break;
                case ToiTrangType.SauDoiBatKy:
                    text += "6 đôi";
                    break;
                case ToiTrangType.TuQuyBa:
                    text += "Tứ quý 3";
                    break;
            }
            // The label text sits on the first child of the type object.
            _toitrangTypeObj.transform.GetChild(0).GetComponent<Text>().text = text;
        }

        /// <summary>
        /// A zero amount shows nothing. Since zero has already returned, the "&lt;= 0" branch below
        /// only handles negatives, which print as a minus sign followed by the grouped absolute
        /// value (-2500 gives "-" plus NumberGroup(2500)).
        /// </summary>
        public void FlyPrize(long prize)
        {
            if (prize == 0)
            {
                return;
            }
            _txtCoinFly.gameObject.SetActive(true);
            _txtCoinFly.text = prize <= 0 ? "-" + Utils.NumberGroup(-prize) : "+" + Utils.NumberGroup(prize);
            // Runs Utils.MoveNHide toward a point 50 units above the stored start, passing 2 as
            // its last argument.
            StartCoroutine(Utils.MoveNHide(_txtCoinFly.rectTransform, new Vector3(_prizeAxis.x, _prizeAxis.y + 50, _prizeAxis.z), 2f));
        }

        public void ShowLeaveRoom(bool isLeave)
        {
            _imgLeaveRoom.gameObject.SetActive(isLeave);
        }

        public void ShowTimer(int timer)
        {
            _playerTimer.Show(timer);
        }

        public void HideTimer()
        {
            _playerTimer.gameObject.SetActive(false);
        }

        /// <summary>
        /// A blurred seat fades its avatar, info background, name and coin to 0.4 alpha. A normal
        /// seat sets them back to 1.
        /// </summary>
        public void BlearPlayer(bool isBlear)
        {
            Utils.SetAlpha(_imgAvatar, !isBlear ? 1 : 0.4f);
            Utils.SetAlpha(_bgInfo.GetComponent<Image>(), !isBlear ? 1 : 0.4f);
            Utils.SetAlpha(_txtUsername, !isBlear ? 1 : 0.4f);
            Utils.SetAlpha(_txtCoin, !isBlear ? 1 : 0.4f);
        }

        /// <summary>
        /// coinValue is a change, not a total. For example, a balance of 10000 with coinValue -2500
        /// redraws 7500 and floats a minus amount of 2500.
        /// </summary>
        public void UpdateCoin(long coinValue)
        {
            _balance += coinValue;
            _txtCoin.text = Utils.NumberGroup(_balance);
            FlyPrize(coinValue);
        }

        public void ShowMyCardHide()
        {
            _playerCardManager.ShowMyPlayerCardHide();
        }
        /// <summary>
        /// Shows the instant-win banner with the hand's name. For None, every seat except the local
        /// player's swaps the banner for the separate ToiTrang image, while the local seat keeps
        /// the banner with empty text.
        /// </summary>
        public void ShowUltimateWin(ToiTrangType type)
        {
            _ultimateWinEffect.SetActive(true);
            string text = string.Empty;
            switch (type)
            {
                case ToiTrangType.BaDoiThongChuaBaBich:
                    text += "3 đôi thông chứa 3 bích";
                    break;
                case ToiTrangType.NamDoiThong:
                    text += "5 đôi thông";
                    break;
                case ToiTrangType.None:
                    if (AccountId != GameManager.Instance.AccountInfo.AccountID)
                    {
                        _ultimateWinEffect.SetActive(false);                        
                        _ultimateWinNoneEffect.SetActive(true);
                    }
                    break;
                case ToiTrangType.SanhRong:
                    text += "Sảnh rồng";
                    break;
                case ToiTrangType.SauDoiBatKy:
                    text += "6 đôi";
                    break;
                case ToiTrangType.TuQuyBa:
                    text += "Tứ quý 3";
                    break;
                case ToiTrangType.TuQuyHai:
                    text += "Tứ quý Heo";
                    break;
            }
            _txtUltimateWinType.text = text;
        }

        /// <summary>
        /// Clears every per-round visual and also resets the cards through InitCard and clears
        /// IsAllowChan, so calling it mid-round affects the hand as well.
        /// </summary>
        public void HideAllEffect()
        {
            IsAllowChan = false;
            _effectController.Stop();
            _effectLoseController.Stop();
            _toitrangTypeObj.SetActive(false);
            _rotationEffect.SetActive(false);
            _ultimateWinEffect.SetActive(false);
            // Child index 2 is the same object that IeShowFlyMoney later turns on or off.
            _ultimateWinEffect.transform.GetChild(2).gameObject.SetActive(false);
            _ultimateWinNoneEffect.SetActive(false);
            _playerCardManager.InitCard();
        }

        /// <summary>
        /// Stops the main effect first so the two animations don't overlap. CONG and TOI_TRANG play
        /// the same clip, THOI_BAI plays its own, and any other value only stops the main effect.
        /// </summary>
        public void ShowSpecialLose(ResultFamily type)
        {
            _effectController.Stop();
            switch (type)
            {
                case ResultFamily.CONG:
                    _effectLoseController.Play("TlmnCongEffect");
                    break;
                case ResultFamily.THOI_BAI:
                    _effectLoseController.Play("TlmnUngEffect");
                    break;
                default:
                    if (type != ResultFamily.TOI_TRANG)
                    {
                    }
                    else
                    {
                        _effectLoseController.Play("TlmnCongEffect");
                    }
                    break;
            }
        }

        /// <summary>
        /// Steps run in this order: clear everything, pick win or lose by the sign of money, add
        /// the effect for the result family, then add the lose label. Zero money takes the lose
        /// branch, but FlyPrize shows no amount for it.
        /// </summary>
        public void ShowResult(ResultFamily resultFamily, long money, ToiTrangType type, bool isMyPlayer = false)
        {
            HideAllEffect();
            if (money > 0)
            {
                ShowWin(money);
            }
            else
            {
                ShowLose(money);
            }
            switch (resultFamily)
            {
                case ResultFamily.BET:
                    ShowLose(money);
                    break;
                case ResultFamily.CONG:
                    ShowSpecialLose(resultFamily);
                    break;
                case ResultFamily.CONG_VA_THOI:
                    ShowSpecialLose(resultFamily);
                    break;
                case ResultFamily.NHAT:
                    ShowWin(money);
                    break;
                case ResultFamily.THOI_BAI:
                    ShowSpecialLose(resultFamily);
                    break;
                case ResultFamily.TOI_TRANG:
                    ShowUltimateWin(type);
                    StartCoroutine(IeShowFlyMoney(isMyPlayer));
                    break;
            }
            // The label is only for losing seats. It comes last, after every HideAllEffect call in
            // the branches above, so none of them hides it again.
            if (money < 0)
            {
                ShowToiTrangWhenLose(type);
            }
        }

        /// <summary>
        /// For the local player, the banner's child 2 appears after a one-second wait. For any
        /// other seat it is hidden at once.
        /// </summary>
        IEnumerator IeShowFlyMoney(bool isMyPlayer = true)
        {
            if (isMyPlayer)
            {
                yield return new WaitForSeconds(1f);
            }
            _ultimateWinEffect.transform.GetChild(2).gameObject.SetActive(isMyPlayer);
        }

        /// <summary>
        /// Clears earlier effects and the timer, undoes any blur, then floats the gain and plays
        /// the win animation with the rotation glow.
        /// </summary>
        public void ShowWin(long winValue)
        {
            HideAllEffect();
            HideTimer();
            BlearPlayer(false);
            FlyPrize(winValue);
            _effectController.Play("WinEff");
            _rotationEffect.SetActive(true);
        }

        /// <summary>
        /// Same clearing as ShowWin, but it fades the seat and plays the lose animation.
        /// </summary>
        public void ShowLose(long loseValue)
        {
            HideAllEffect();
            HideTimer();
            FlyPrize(loseValue);
            BlearPlayer(true);
            _effectController.Play("TlmnLoseEffect");
        }

        /// <summary>
        /// A fold during the round plays the fold animation and fades the seat. At the end of a
        /// round it only stops the current effect and leaves the alpha as it was.
        /// </summary>
        public void ShowFold(bool isEndround)
        {
            IsAllowChan = false;
            if (!isEndround)
            {
                _effectController.Play("FoldEffect");
                BlearPlayer(true);
            }
            else
            {
                _effectController.Stop();
            }
        }

        /// <summary>
        /// The local player's hand uses its own layout. For other players the cards are laid out at
        /// pos, and their card-count badge is hidden because the cards themselves now show.
        /// </summary>
        public void ShowCard(List<Card> cards, bool isMyPlayer = true, int pos = 3)
        {
            if (isMyPlayer)
            {
                _playerCardManager.ShowMyPlayerCards(cards);
            }
            else
            {
                _playerCardManager.ShowOtherPlayerCards(cards, BaiThoi, pos);
                _cardCount.SetActive(false);
            }
        }

        /// <summary>
        /// Always uses layout position 3, the same as ShowCard's default for other players.
        /// </summary>
        public void ShowCardResult(List<Card> cards)
        {
            _playerCardManager.ShowOtherPlayerCards(cards, BaiThoi, 3);
        }

        public void SortingCard(List<Card> cards)
        {
            // The sort runs as a coroutine on this component, so it stops if this seat's object is
            // deactivated.
            StartCoroutine(_playerCardManager.SortingCard(cards));
        }

        public void FightCard(List<int> cards)
        {
            IsAllowChan = false;
            // Position 0 is passed for the local seat's own play.
            _playerCardManager.FightCard(cards, 0);
        }

        public void OtherFightCard(List<int> cards, int pos)
        {
            _playerCardManager.OtherPlayerFight(cards, pos);
        }

        public void AllowChanNgay(List<Card> cards)
        {
            // Any current selection is cleared before the cards that may be played are offered.
            CancelSelectedCard();
            _playerCardManager.AllowChanNgay(cards);
        }

        public void CancelSelectedCard()
        {
            _playerCardManager.CancelSelectedCard();
        }

        public void MappingCardCount(int numCard)
        {
            // A count of zero or less hides the badge, though its text is still updated.
            _cardCount.SetActive(numCard > 0);
            _txtCardCount.text = numCard.ToString();
        }

        public void ShowMessage(string message, float timer)
        {
            _chatBg.gameObject.SetActive(true);
            // Stopping the earlier coroutine keeps two fades from fighting over the same bubble.
            // The bubble is made active first so the new fade can run.
            if (_coShowMessage != null)
            {
                StopCoroutine(_coShowMessage);
            }
            _coShowMessage = StartCoroutine(IeShowMessage(message, timer));
        }

        /// <summary>
        /// The timer is split into a quarter to fade in, a half to hold and a quarter to fade out;
        /// for example, 4 seconds gives 1, 2 and 1. The text fade is not awaited, so it runs
        /// alongside the background fade.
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
            if (_coShowEmotion != null)
            {
                StopCoroutine(_coShowEmotion);
            }
            _coShowEmotion = StartCoroutine(IeShowEmotion(message, timer));
        }

        /// <summary>
        /// Same quarter, half, quarter timing as IeShowMessage. The sprite is loaded by name from
        /// Resources each time.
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
        /// Hides both bubbles at once.
        /// </summary>
        public void HideChat()
        {
            _chatBg.gameObject.SetActive(false);
            _chatEmotion.gameObject.SetActive(false);
        }

        /// <summary>
        /// The amount floats while the jackpot banner stays up for a fixed 6 seconds.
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
