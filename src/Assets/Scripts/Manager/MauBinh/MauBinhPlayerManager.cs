/*
 * Controls one seat at the table: avatar, name and balance, timer, chat bubbles, win, lose and
 * special-hand effects, and the hand shown through a child MauBinhPlayerCardManager. GetUi caches
 * the children in Awake. Init clears the seat, and SetPlayerInfo fills it and sets AccountId,
 * which later calls use to look up this player in the MauBinhNewManager session. Phase calls such
 * as ShowSorting, SortFinish, ShowCard, PlayerSoChi and ShowResult switch the card view and
 * effects. ShowWin, ShowLose, ShowBinhLung, ShowPair and their 3-chi variants each start with
 * HideAllEffect, so a later one replaces an earlier one.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Scripts.Model.MauBinh;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.MauBinh
{
    public class MauBinhPlayerManager : MonoBehaviour
    {
        /// <summary>
        /// Key into Session.Players for this seat; Init resets it to 0 while showing the empty-seat
        /// look.
        /// </summary>
        public long AccountId;
        private Image _imgAvatar;
        private Image _imgLeaveRoom;
        private GameObject _bgInfo;
        private GameObject _rotationEffect;
        private GameObject _maubinhEffect;
        private GameObject _typeMbObject;
        private GameObject _emptyPlayer;
        private MauBinhPlayerCardManager _playerCardManager;
        private CardGameTimer _playerTimer;
        private AnimationControl _effectController;
        private AnimationControl _otherEffectController;
        private Text _txtUsername;
        private Text _txtCoin;
        private Text _txtWinType;
        private Text _txtTypeMbLose;
        private Text _txtMbTypeWin;
        private Text _txtCoinFly;
        private Image _chatBg;
        private Text _txtChatMessage;
        private Image _chatEmotion;
        private GameObject _winJackpot;
        private Coroutine _coShowMessage;
        private Coroutine _coShowEmotion;
        /// <summary>
        /// The balance shown in _txtCoin; SetPlayerInfo sets it and UpdateCoin adds signed deltas
        /// to it.
        /// </summary>
        private long _balance;
        /// <summary>
        /// Resting local position of the flying coin text; every FlyPrize aims the text at a point
        /// 50 units above it.
        /// </summary>
        private Vector3 _prizeAxis;

        private void Awake()
        {
            GetUi();
        }

        private void GetUi()
        {
            _imgAvatar = transform.FindChild("BasicPlayer/Avatar").GetComponent<Image>();
            _imgLeaveRoom = transform.FindChild("ImgLeaveRoom").GetComponent<Image>();
            _bgInfo = transform.FindChild("BasicPlayer/BGInfo").gameObject;
            _rotationEffect = transform.FindChild("RotationEff").gameObject;
            _typeMbObject = transform.FindChild("TypeToiTrang").gameObject;
            _emptyPlayer = transform.FindChild("BasicPlayer/EmptyPlayer").gameObject;
            _maubinhEffect = transform.FindChild("WinMaubinhEffect").gameObject;
            _playerTimer = transform.FindChild("CardGameTimer").GetComponent<CardGameTimer>();
            _effectController = transform.FindChild("MauBinhPlayerEffect").GetComponent<AnimationControl>();
            _otherEffectController = transform.FindChild("MauBinhOtherEffect").GetComponent<AnimationControl>();
            _txtUsername = _bgInfo.transform.FindChild("TxtUsername").GetComponent<Text>();
            _txtCoin = _bgInfo.transform.FindChild("TxtCoin").GetComponent<Text>();
            _txtCoinFly = transform.FindChild("TxtCoinFly").GetComponent<Text>();
            _txtMbTypeWin = _maubinhEffect.transform.FindChild("ImgUltimateWin/TxtType").GetComponent<Text>();
            _txtTypeMbLose = _typeMbObject.transform.FindChild("Text").GetComponent<Text>();
            _txtWinType = transform.FindChild("MauBinhPlayerEffect/WinEffect/Text").GetComponent<Text>();
            _chatBg = transform.FindChild("ChatMessage").GetComponent<Image>();
            _chatEmotion = transform.FindChild("ChatEmotion").GetComponent<Image>();
            _txtChatMessage = transform.FindChild("ChatMessage/Text").GetComponent<Text>();
            _winJackpot = transform.FindChild("WinJackpot").gameObject;
            _playerCardManager = transform.FindChild("MauBinhHandCard").GetComponent<MauBinhPlayerCardManager>();
            // Read here, before any fly animation has moved the text, so it stays the fixed
            // starting point.
            _prizeAxis = _txtCoinFly.transform.localPosition;
        }

        /// <summary>
        /// Resets the seat to its empty state and clears effects, cards, chat and dimming. It reads
        /// Session.MoneyType, so the manager's session must exist before this runs.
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
            HideHandCard();
            _chatEmotion.gameObject.SetActive(false);
            _chatBg.gameObject.SetActive(false);
            BlearPlayer(false);
            _imgLeaveRoom.gameObject.SetActive(false);
            // One hex color is used for NORMELOR money and another for every other money type; the
            // same choice is applied to the flying text below.
            _txtCoin.color = 
                BSingleton<MauBinhNewManager>.Instance.Session.MoneyType == MoneyType.NORMELOR
                    ? Utils.HexToColor("FFF200FF")
                    : Utils.HexToColor("FFFFFFFF");
            _txtCoinFly.color =
                 BSingleton<MauBinhNewManager>.Instance.Session.MoneyType == MoneyType.NORMELOR
                    ? Utils.HexToColor("FFF200FF")
                    : Utils.HexToColor("FFFFFFFF");
        }

        /// <summary>
        /// Resets _balance to coin, so later UpdateCoin deltas start from this value.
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
            // An avatar index at or beyond the end of AvatarSprites falls back to the first
            // sprite.
            _imgAvatar.sprite = avatar >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count
                ? BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0]
                : BDontDestroySingleton<GameManager>.Instance.AvatarSprites[avatar];
        }

        /// <summary>
        /// Zero shows nothing. A negative value shows a minus sign and its magnitude, e.g. -1500
        /// shows "-" plus NumberGroup(1500); a positive value gets a plus sign.
        /// </summary>
        public void FlyPrize(long prize)
        {
            if (prize == 0) return;
            _txtCoinFly.gameObject.SetActive(true);
            _txtCoinFly.text = prize <= 0 ? "-" + Utils.NumberGroup(-prize) : "+" + Utils.NumberGroup(prize);
            // Hands the text to Utils.MoveNHide with a target 50 units above _prizeAxis and a time
            // of 2.
            StartCoroutine(Utils.MoveNHide(_txtCoinFly.rectTransform,
                new Vector3(_prizeAxis.x, _prizeAxis.y + 50, _prizeAxis.z), 2f));
        }

        /// <summary>
        /// Stops both animation controllers and hides the rotation, special-hand and lose-type
        /// objects. It also turns off the third child of _maubinhEffect, the one IeShowFlyMoney
        /// turns on.
        /// </summary>
        public void HideAllEffect()
        {
            _effectController.Stop();
            _otherEffectController.Stop();
            _rotationEffect.SetActive(false);
            _maubinhEffect.SetActive(false);
            _typeMbObject.SetActive(false);
            _maubinhEffect.transform.GetChild(2).gameObject.SetActive(false);
        }

        public void HideHandCard()
        {
            _playerCardManager.HideAllChi();
        }

        public void MapHandCard(System.Collections.Generic.List<Card> cards)
        {
            _playerCardManager.MapHandCard(cards);
        }

        public void FlipHandCard(System.Collections.Generic.List<Card> cards)
        {
            _playerCardManager.ShowFlipCard(cards);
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
        /// Dims avatar, info background, name and coin to alpha 0.4, or restores them to 1.0; card
        /// tint is handled separately by the card manager.
        /// </summary>
        public void BlearPlayer(bool isBlear)
        {
            Utils.SetAlpha(_imgAvatar, isBlear ? 0.4f : 1.0f, 0);
            Utils.SetAlpha(_bgInfo.GetComponent<Image>(), isBlear ? 0.4f : 1.0f, 0);
            Utils.SetAlpha(_txtUsername, isBlear ? 0.4f : 1.0f, 0);
            Utils.SetAlpha(_txtCoin, isBlear ? 0.4f : 1.0f, 0);
        }

        /// <summary>
        /// Adds a signed delta: a balance of 10000 with coinValue -2500 shows 7500.
        /// </summary>
        public void UpdateCoin(long coinValue)
        {
            _balance += coinValue;
            _txtCoin.text = Utils.NumberGroup(_balance);
        }

        /// <summary>
        /// Shows the special-hand banner with its type text. For the local account its extra child
        /// appears after 1 second; for anyone else that child is hidden at once.
        /// </summary>
        public void ShowMauBinhEffect(ResultType type)
        {
            _maubinhEffect.SetActive(true);
            _txtMbTypeWin.text = BSingleton<MauBinhNewManager>.Instance.ConvertMaubinhType(type);
            StartCoroutine(IeShowFlyMoney(AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID));
        }

        public void ShowTypeMbWhenLose(ResultType type)
        {
            _typeMbObject.SetActive(true);
            _txtTypeMbLose.text = BSingleton<MauBinhNewManager>.Instance.ConvertMaubinhType(type);
        }

        /// <summary>
        /// Lays out the final hand and settles money: the player's Money is added to the balance,
        /// then its sign picks win, tie or loss. ShowWin, ShowPair and ShowLose each begin with
        /// HideAllEffect, so the special-hand display is set after them or it would be hidden. A
        /// MauBinhToiTrang of Sanh or above gets the full banner on a win and the smaller label on
        /// a tie or loss.
        /// </summary>
        public void ShowResult(GameSession session)
        {
            HideAllEffect();
            var player = BSingleton<MauBinhNewManager>.Instance.Session.Players[AccountId];
            _playerCardManager.MapHandCard(player.BaiRac);
            // Money is converted to long to match the balance.
            var coinValue = Convert.ToInt64(player.Money);
            UpdateCoin(coinValue);
            if (coinValue > 0)
            {
                ShowWin(coinValue);
                if (player.MauBinhToiTrang >= ResultType.Sanh)
                {
                    ShowMauBinhEffect(player.MauBinhToiTrang);
                }
            }
            else if (coinValue == 0)
            {
                ShowPair();
                if (player.MauBinhToiTrang >= ResultType.Sanh)
                {
                    ShowTypeMbWhenLose(player.MauBinhToiTrang);
                }
            }
            else
            {
                ShowLose(coinValue);
                // ShowBinhLung also starts with HideAllEffect and FlyPrize, so it replaces the
                // lose animation with its own and dims the cards too; the type label follows it
                // for the same reason.
                if (player.BinhLung)
                {
                    ShowBinhLung(coinValue);
                }
                if (player.MauBinhToiTrang >= ResultType.Sanh)
                {
                    ShowTypeMbWhenLose(player.MauBinhToiTrang);
                }
            }
        }

        /// <summary>
        /// Only players with status PLAYING react. A step below 1 clears effects and cards, 1 opens
        /// the shared zoom panel, 2 closes it, and 3 or more closes it and shows the result.
        /// </summary>
        public void ShowCard(int step)
        {
            if (BSingleton<MauBinhNewManager>.Instance.Session.Players[AccountId].Status != PlayerStatus.PLAYING)
            {
                return;
            }
            
            if (step < 1)
            {
                HideAllEffect();
                HideHandCard();
            }
            else if (step == 1)
            {
                BSingleton<MauBinhNewManager>.Instance.ShowPanelCardZoom();
            }
            else if (step == 2)
            {
                BSingleton<MauBinhNewManager>.Instance.HidePanelZoom();
            }
            else
            {
                BSingleton<MauBinhNewManager>.Instance.HidePanelZoom();
                ShowResult(BSingleton<MauBinhNewManager>.Instance.Session);
            }
        }

        /// <summary>
        /// For chi 0, 1 or 2 this reveals that group, with results[0] supplying the badge, so
        /// results must not be empty. It sums every entry's Money to choose win, tie or loss: money
        /// of 3 and -1 gives 2, so ShowWin(2). For chi 3 or above, all cards are laid out and only
        /// the three-chi outcome is shown.
        /// </summary>
        public void PlayerSoChi(int chi, System.Collections.Generic.List<MauBinhResult> results)
        {
            var player = BSingleton<MauBinhNewManager>.Instance.Session.Players[AccountId];
            HideAllEffect();
            if (chi >= 3)
            {
                // hien thi 3 chi
                HaBai();
                // A positive SapBaChiMoney counts as a win only when LamSapBaChi is set. A
                // negative one always goes to the loss branch, and any other case shows nothing
                // beyond the cards.
                if (player.LamSapBaChi && player.SapBaChiMoney > 0)
                {
                    ShowWin3Chi(player.SapBaChiMoney);
                    BlearPlayer(false);

                }
                else if (player.SapBaChiMoney < 0)
                {
                    ShowLose3Chi(player.SapBaChiMoney);
                    BlearPlayer(true);
                }
            }
            else
            {
                _playerCardManager.ShowFlipCardSoChi(chi, player.BaiRac,results[0]);
                var coinValue = 0L;
                coinValue += results.Sum(t => t.Money);
                if (coinValue > 0)
                {
                    ShowWin(coinValue);
                }
                else if (coinValue == 0)
                {
                    ShowPair();
                }
                else
                {
                    ShowLose(coinValue);
                }
            }
        }

        /// <summary>
        /// Marks the player ready, closes the zoom panel and lays out the sorted cards by sprite
        /// index. The resort button is re-enabled only when the manager's IsAllowResort is set.
        /// </summary>
        public void SortFinish(System.Collections.Generic.List<int> cards)
        {
            ShowReady();
            BSingleton<MauBinhNewManager>.Instance.HidePanelZoom();
            _playerCardManager.MapHandCard(cards);
            if (BSingleton<MauBinhNewManager>.Instance.IsAllowResort)
            {
                Utils.Enable(BSingleton<MauBinhNewManager>.Instance.BtnReSort);
            }
        }

        /// <summary>
        /// Stops the sorting animation, then lays the player's BaiRac out face up at once without
        /// flip animation.
        /// </summary>
        public void HaBai()
        {
            ShowEffectSortCard(false);
            MapHandCard(BSingleton<MauBinhNewManager>.Instance.Session.Players[AccountId].BaiRac);
        }

        public void ShowWin(long winValue)
        {
            HideAllEffect();
            HideTimer();
            BlearPlayer(false);
            FlyPrize(winValue);
            _effectController.Play("WinEff");
            _rotationEffect.SetActive(true);
            _txtWinType.text = "THẮNG";
        }

        /// <summary>
        /// Same sequence as ShowWin, with a different label.
        /// </summary>
        public void ShowWin3Chi(long winValue) 
        {
            HideAllEffect();
            HideTimer();
            BlearPlayer(false);
            FlyPrize(winValue);
            _effectController.Play("WinEff");
            _rotationEffect.SetActive(true);
            _txtWinType.text = "THẮNG 3 CHI";
        }

        /// <summary>
        /// Unlike ShowLose3Chi and ShowBinhLung, this leaves the card tint alone and plays its
        /// animation on the main controller.
        /// </summary>
        public void ShowLose(long loseValue)
        {
            HideAllEffect();
            HideTimer();
            FlyPrize(loseValue);
            BlearPlayer(true);
            _effectController.Play("TlmnLoseEffect");
        }

        public void ShowLose3Chi(long loseValue)
        {
            HideAllEffect();
            HideTimer();
            FlyPrize(loseValue);
            BlearPlayer(true);
            _playerCardManager.BlearAllChi(true);
            _otherEffectController.Play("MbThua3ChiEff");
        }

        public void ShowBinhLung(long value)
        {
            HideAllEffect();
            HideTimer();
            FlyPrize(value);
            BlearPlayer(true);
            _playerCardManager.BlearAllChi(true);
            _otherEffectController.Play("MbBinhLungEff");
        }

        public void ShowPair()
        {
            HideAllEffect();
            HideTimer();
            _otherEffectController.Play("MbPairEff");
            BlearPlayer(false);
        }

        public void ShowEffectSortCard(bool isSort)
        {
            if (isSort)
            {
                _playerCardManager.PlayEffectSort();
            }
            else
            {
                _playerCardManager.StopEffectSort();
            }
        }

        /// <summary>
        /// Plays the sorting badge on the secondary controller and starts the hand's sort
        /// animation; ShowReady reverses both.
        /// </summary>
        public void ShowSorting()
        {
            _otherEffectController.Play("MbSortingEff");
            ShowEffectSortCard(true);
        }

        public void ShowReady()
        {
            _otherEffectController.Play("MbReadyEff");
            ShowEffectSortCard(false);
        }

        /// <summary>
        /// Lays the full hand out face down: all images visible, face-down sprite, no dimming.
        /// </summary>
        public void ShowCardHide()
        {
            _playerCardManager.ShowAllChi();
            _playerCardManager.ShowCardHide();
            _playerCardManager.BlearAllChi(false);
        }

        /// <summary>
        /// With isMyPlayer set, this waits 1 second and then shows the third child; otherwise it
        /// hides that child immediately. HideAllEffect also hides it.
        /// </summary>
        private IEnumerator IeShowFlyMoney(bool isMyPlayer = true)
        {
            if (isMyPlayer)
            {
                yield return new WaitForSeconds(1);
            }
            _maubinhEffect.transform.GetChild(2).gameObject.SetActive(isMyPlayer);
        }

        /// <summary>
        /// A new message stops the previous coroutine, so the newest message always gets a full
        /// fade cycle.
        /// </summary>
        public void ShowMessage(string message, float timer = 3)
        {
            _chatBg.gameObject.SetActive(true);
            if (_coShowMessage != null)
            {
                StopCoroutine(_coShowMessage);
            }
            _coShowMessage = StartCoroutine(IeShowMessage(message,timer));
        }

        /// <summary>
        /// Splits timer into a quarter for fade-in, a half for the hold and a quarter for fade-out;
        /// the default 3 gives 0.75, 1.5 and 0.75. The text fades in parallel and only the
        /// background's fade is awaited before hiding.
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
        /// Same restart rule as ShowMessage; here message is the name of the emotion sprite.
        /// </summary>
        public void ShowEmotion(string message, float timer = 3)
        {
            _chatEmotion.gameObject.SetActive(true);
            if (_coShowEmotion != null)
            {
                StopCoroutine(_coShowEmotion);
            }
            _coShowEmotion = StartCoroutine(IeShowEmotion(message, timer));
        }

        public IEnumerator IeShowEmotion(string emoName, float timer)
        {
            // Resources.Load returns null when no sprite exists at that path, which leaves the
            // image without a sprite.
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
        /// Flies the jackpot amount and shows the jackpot object for 6 seconds through
        /// IeShowJackpot.
        /// </summary>
        public void ShowWinJackpot(long jackpotValue)
        {
            FlyPrize((int) jackpotValue);
            StartCoroutine(IeShowJackpot());
        }

        IEnumerator IeShowJackpot()
        {
            _winJackpot.SetActive(true);
            yield return new WaitForSeconds(6);
            _winJackpot.SetActive(false);
        }
    }
}
