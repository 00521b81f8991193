/*
 * Drives one seat's on-screen state in the game: avatar, name, balance, turn timer, card-count
 * badge, chat bubbles and the end-of-round effects. Card display and card play are forwarded to
 * the seat's SamlocCardManager. Awake caches every child by hierarchy path, so all other methods
 * depend on Awake having run. Init returns the seat to empty, and SetPlayerInfo fills it and seeds
 * the local balance that UpdateCoin later adjusts. ShowResult is the end-of-round entry: it clears
 * effects, picks win, draw or lose from the sign of the money, then layers an effect chosen by the
 * result family.
 */
using System.Collections;
using Assets.Scripts.Model.SamLoc;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SamlocPlayerManager : MonoBehaviour
{
    /// <summary>
    /// AccountId is 0 after Init, and ShowUltimateWin compares it with the logged-in account.
    /// </summary>
    public long AccountId;
    /// <summary>
    /// Cleared by Init, HideAllEffect, ShowFold and FightCard; nothing here sets it to true.
    /// </summary>
    public bool IsAllowChan;

    /// <summary>
    /// Passed to ShowOtherPlayerCards as the card values to highlight, so it must be non-null by
    /// the time another seat's cards are shown.
    /// </summary>
    public System.Collections.Generic.List<int> BaiThoi;

    private Image _imgAvatar;
    private Image _imgLeaveRoom;
    private GameObject _bgInfo;
    private GameObject _rotationEffect;
    private GameObject _ultimateWinEffect;
    private GameObject _ultimateWinNoneEffect;
    private GameObject _winAdvantageEffect;
    private GameObject _cardCount;
    private GameObject _toitrangTypeObj;
    private GameObject _emptyPlayer;
    private SamlocCardManager _playerCardManager;
    private CardGameTimer _playerTimer;
    private AnimationControl _effectController;
    private AnimationControl _effectLoseController;
    private Text _txtUsername;
    private Text _txtCoin;
    private Text _txtCardCount;
    private Text _txtUltimateWinType;
    private Text _txtWinType;
    private Text _txtCoinFly;
    private Image _chatBg;
    private Text _txtChatMessage;
    private Image _chatEmotion;
    private GameObject _winJackpot;

    private Coroutine _coShowMessage = null;
    private Coroutine _coShowEmotion = null;

    /// <summary>
    /// SetPlayerInfo replaces this balance; UpdateCoin adds signed deltas to it.
    /// </summary>
    private long _balance;
    /// <summary>
    /// The resting local position of the flying prize text. FlyPrize always targets 50 units above
    /// it, so the target does not drift with the text's current position.
    /// </summary>
    private Vector3 _prizeAxis;

    private void Awake()
    {
        GetUi();
    }

    /// <summary>
    /// Every lookup is by a fixed child path, so a renamed or missing child makes the following
    /// GetComponent or gameObject access throw during Awake.
    /// </summary>
    private void GetUi()
    {
        _imgAvatar = transform.FindChild("BasicPlayer/Avatar").GetComponent<Image>();
        _imgLeaveRoom = transform.FindChild("ImgLeaveRoom").GetComponent<Image>();
        _bgInfo = transform.FindChild("BasicPlayer/BGInfo").gameObject;
        _rotationEffect = transform.FindChild("RotationEff").gameObject;
        _ultimateWinEffect = transform.FindChild("UltimateWinEffect").gameObject;
        _winAdvantageEffect = transform.FindChild("WinAdvantageEffect").gameObject;
        _ultimateWinNoneEffect = transform.FindChild("ImgToiTrang").gameObject;
        _emptyPlayer = transform.FindChild("BasicPlayer/EmptyPlayer").gameObject;
        _cardCount = transform.FindChild("CardCount").gameObject;
        _playerTimer = transform.FindChild("CardGameTimer").GetComponent<CardGameTimer>();
        _effectController = transform.FindChild("SamPlayerEffect").GetComponent<AnimationControl>();
        _effectLoseController = transform.FindChild("SamSpecialLoseEffect").GetComponent<AnimationControl>();
        _txtUsername = _bgInfo.transform.FindChild("TxtUsername").GetComponent<Text>();
        _txtCoin = _bgInfo.transform.FindChild("TxtCoin").GetComponent<Text>();
        _txtCardCount = _cardCount.transform.FindChild("Text").GetComponent<Text>();
        _txtCoinFly = transform.FindChild("TxtCoinFly").GetComponent<Text>();
        _txtUltimateWinType = _ultimateWinEffect.transform.FindChild("ImgUltimateWin/TxtType").GetComponent<Text>();
        _txtWinType = transform.FindChild("SamPlayerEffect/WinEffect/Text").GetComponent<Text>();
        _chatBg = transform.FindChild("ChatMessage").GetComponent<Image>();
        _chatEmotion = transform.FindChild("ChatEmotion").GetComponent<Image>();
        _txtChatMessage = transform.FindChild("ChatMessage/Text").GetComponent<Text>();
        _winJackpot = transform.FindChild("WinJackpot").gameObject;
        _playerCardManager = transform.FindChild("SamlocCards").GetComponent<SamlocCardManager>();
        _toitrangTypeObj = transform.FindChild("TypeToiTrang").gameObject;

        // Captured before any fly animation has moved the text.
        _prizeAxis = _txtCoinFly.transform.localPosition;
    }

    /// <summary>
    /// Needs SamLocManager's Session to be set, because the money type decides the text colours
    /// below.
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
        // HideAllEffect also hides the seat's card slots and card-count badge.
        HideAllEffect();
        _chatEmotion.gameObject.SetActive(false);
        _chatBg.gameObject.SetActive(false);
        BlearPlayer(false);
        _imgLeaveRoom.gameObject.SetActive(false);

        // Balances in NORMELOR money use yellow text; every other money type uses white.
        _txtCoin.color = BSingleton<SamLocManager>.Instance.Session.MoneyType != MoneyType.NORMELOR ? Utils.HexToColor("FFFFFFFF") : Utils.HexToColor("FFF200FF");
        // The flying prize text follows the same colour rule as the balance.
        _txtCoinFly.color = BSingleton<SamLocManager>.Instance.Session.MoneyType != MoneyType.NORMELOR ? Utils.HexToColor("FFFFFFFF") : Utils.HexToColor("FFF200FF");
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
        // An avatar index at or beyond the sprite count falls back to sprite 0; with 20 sprites,
        // index 25 shows sprite 0.
        _imgAvatar.sprite = avatar >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count ? BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0] : BDontDestroySingleton<GameManager>.Instance.AvatarSprites[avatar];
    }

    public void FlyPrize(long prize)
    {
        // A zero prize shows nothing.
        if (prize == 0)
        {
            return;
        }
        _txtCoinFly.gameObject.SetActive(true);
        // A prize of -1500 shows "-" followed by the grouped 1500; a positive prize gets "+".
        _txtCoinFly.text = prize <= 0 ? "-" + Utils.NumberGroup(-prize) : "+" + Utils.NumberGroup(prize);
        // The text moves up 50 units and hides over 2 seconds.
        StartCoroutine(
            Utils.MoveNHide(_txtCoinFly.rectTransform, new Vector3(_prizeAxis.x, _prizeAxis.y + 50, _prizeAxis.z), 2f));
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

    public void BlearPlayer(bool isBlear)
    {
        // An alpha of 0.4 dims the seat; ShowLose and mid-round ShowFold use it, while Init,
        // ShowWin and ShowPair restore 1.
        Utils.SetAlpha(_imgAvatar, isBlear ? 0.4f : 1f);
        Utils.SetAlpha(_bgInfo.GetComponent<Image>(), isBlear ? 0.4f : 1f);
        Utils.SetAlpha(_txtUsername, isBlear ? 0.4f : 1f);
        Utils.SetAlpha(_txtCoin, isBlear ? 0.4f : 1f);
    }

    public void UpdateCoin(long coinValue)
    {
        // For example, a balance of 10000 with coinValue -2000 displays 8000 and flies the -2000.
        _balance += coinValue;
        _txtCoin.text = Utils.NumberGroup(_balance);
        FlyPrize(coinValue);
    }

    public void ShowMyCardHide()
    {
        _playerCardManager.ShowMyPlayerCardHide();
    }

    public void ShowWinAdvantage()
    {
        _winAdvantageEffect.SetActive(true);
        StartCoroutine(IeShowParticleCoin());
    }

    /// <summary>
    /// Enables the third child (index 2) of the win-advantage effect 2 seconds after the effect
    /// appears.
    /// </summary>
    private IEnumerator IeShowParticleCoin()
    {
        yield return new WaitForSeconds(2f);
        var obj = _winAdvantageEffect.transform.GetChild(2).gameObject;
        if (obj != null)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Puts the round's instant-win type label on a losing seat. None returns without changing
    /// anything.
    /// </summary>
    public void ShowToiTrangWhenLose(ToiTrangType type)
    {
        if (type == ToiTrangType.None)
        {
            return;
        }
        var result = string.Empty;
        switch (type)
        {
            case ToiTrangType.HaiTuQuy:
                result += "2 tứ quý";
                break;
            case ToiTrangType.TuQuyHai:
                result += "Tứ quý Heo";
                break;
            case ToiTrangType.MuoiLaDongMau:
                result += "Đồng hoa";
                break;
            case ToiTrangType.SanhRong:
                result += "Sảnh rồng";
                break;
            case ToiTrangType.NamDoiBatKy:
                result += "5 đôi";
                break;
        }
        if (result.Length > 0)
        {
            _toitrangTypeObj.SetActive(true);
        }
        // The label text is written even when no case matched, leaving it empty.
        _toitrangTypeObj.transform.GetChild(0).GetComponent<Text>().text = result;
    }

    /// <summary>
    /// Shows the instant-win banner with the type's label.
    /// </summary>
    public void ShowUltimateWin(ToiTrangType type)
    {
        _ultimateWinEffect.SetActive(true);
        var result = string.Empty;
        switch (type)
        {
            case ToiTrangType.HaiTuQuy:
                result += "2 tứ quý";
                break;
            case ToiTrangType.TuQuyHai:
                result += "Tứ quý Heo";
                break;
            case ToiTrangType.MuoiLaDongMau:
                result += "Đồng hoa";
                break;
            case ToiTrangType.SanhRong:
                result += "Sảnh rồng";
                break;
            case ToiTrangType.NamDoiBatKy:
                result += "5 đôi";
                break;
            case ToiTrangType.None:
                 // For None, seats other than the logged-in player swap the banner for the
                 // ImgToiTrang object; the local player keeps the banner with an empty label.
                 if (AccountId != BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID)
                {
                    _ultimateWinEffect.SetActive(false);
                    _ultimateWinNoneEffect.SetActive(true);
                }
                break;
        }
        _txtUltimateWinType.text = result;
    }

    public void HideAllEffect()
    {
        // Also clears IsAllowChan, so every result display or reset ends the chance to play out of
        // turn.
        IsAllowChan = false;
        _effectController.Stop();
        _effectLoseController.Stop();
        _rotationEffect.SetActive(false);
        _toitrangTypeObj.SetActive(false);
        _ultimateWinEffect.SetActive(false);
        _winAdvantageEffect.SetActive(false);
        // Index 2 of the ultimate-win effect is the piece that IeShowFlyMoney turns on.
        _ultimateWinEffect.transform.GetChild(2).gameObject.SetActive(false);
        _ultimateWinNoneEffect.SetActive(false);
        // The card slots are emptied here too, so result displays begin from hidden cards.
        _playerCardManager.InitCard();
        _cardCount.SetActive(false);
    }

    /// <summary>
    /// CONG and CONG_VA_THOI share the same animation. Any family not listed only stops the main
    /// effect.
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
            case ResultFamily.CONG_VA_THOI:
                _effectLoseController.Play("TlmnCongEffect");
                break;
            case ResultFamily.DEN_SAM:
                 _effectLoseController.Play("SamLoseAdvantageEff");
                break;
        }
    }

    /// <summary>
    /// Show win or lose or win advantage or result family or ultimate win.
    /// </summary>
    /// <param name="resultFamily">Trường hợp chịu phạt lost or win.</param>
    /// <param name="money">Tiền thắng lost.</param>
    /// <param name="type">Loại tới trắng.</param>
    /// <param name="isMyPlayer">Xét trường hợp tới trắng.</param>
    public void ShowResult(ResultFamily resultFamily, long money, ToiTrangType type, bool isMyPlayer = false)
    {
        // ShowWin, ShowPair and ShowLose each call HideAllEffect again, so only what they and the
        // switch below start stays visible.
        HideAllEffect();
        // The money sign picks the base display: 5000 plays the win effect, 0 the draw effect,
        // -5000 the lose effect.
        if (money > 0)
        {
            ShowWin(money);
        }
        else if (money == 0)
        {
            ShowPair();
        }
        else
        {
            ShowLose(money);
        }

        switch (resultFamily)
        {
            // BET and NHAT call ShowLose or ShowWin a second time with the same money, which
            // restarts that effect and its FlyPrize.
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
                // The fly-money piece is shown after 1 s for the local player and hidden at once
                // for others.
                StartCoroutine(IeShowFlyMoney(isMyPlayer));
                break;
            case ResultFamily.DEN_SAM:
                ShowSpecialLose(resultFamily);
                break;
            case ResultFamily.CHAN_SAM:
                // ShowChanSam runs ShowWin, then replaces the win label.
                ShowChanSam(money);
                break;
            case ResultFamily.AN_CA_LANG:
                ShowWinAdvantage();
                break;
        }
        // Any losing seat also gets the instant-win type label for the round, unless the type is
        // None.
        if (money < 0)
        {
            ShowToiTrangWhenLose(type);
        }
    }

    private IEnumerator IeShowFlyMoney(bool isMyPlayer = true)
    {
        if (isMyPlayer)
        {
            yield return new WaitForSeconds(1f);
        }        
        // Shown only when isMyPlayer is true.
        _ultimateWinEffect.transform.GetChild(2).gameObject.SetActive(isMyPlayer);
    }

    public void ShowXinSam()
    {
        _effectController.Play("SamGetAdvantageEff");
    }

    public void ShowWin(long winValue)
    {
        // The win label is set at the end of this method each time, so an earlier ShowChanSam
        // label does not persist.
        HideAllEffect();
        HideTimer();
        BlearPlayer(false);
        FlyPrize( winValue);
        _effectController.Play("WinEff");
        _rotationEffect.SetActive(true);
        _txtWinType.text = "THẮNG";
    }

    public void ShowPair()
    {
        HideAllEffect();
        HideTimer();
        BlearPlayer(false);
        _effectLoseController.Play("SamlocPairEff");
    }

    public void ShowChanSam(long winValue)
    {
        ShowWin(winValue);
        _txtWinType.text = "CHẶN SÂM";
    }

    public void ShowLose(long loseValue)
    {
        HideAllEffect();
        HideTimer();
        // loseValue is expected to be negative, so the flying text starts with "-".
        FlyPrize(loseValue);
        BlearPlayer(true);
        _effectController.Play("TlmnLoseEffect");
    }

    public bool CheckFold()
    {
        // Reports whether the first child of the main effect controller is active in the
        // hierarchy, which depends on the animation last played or stopped.
        return _effectController.transform.GetChild(0).gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Mid-round, a fold plays the fold effect and dims the seat. At the end of a round, it only
    /// stops the effect and leaves the dimming as it was.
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

    public void ShowCard(System.Collections.Generic.List<Card> cards, bool isMyPlayer = true, int pos = 3)
    {
        if (isMyPlayer)
        {
            _playerCardManager.ShowMyPlayerCards(cards);
        }
        else
        {
            _playerCardManager.ShowOtherPlayerCards(cards, BaiThoi, pos);
            // Another seat's revealed cards replace its card-count badge.
            _cardCount.SetActive(false);
        }
    }

    public void ShowCardResult(System.Collections.Generic.List<Card> cards)
    {
        // Uses the default pos 3, so result hands are laid out left to right from slot 0.
        _playerCardManager.ShowOtherPlayerCards(cards, BaiThoi);
    }

    public void SortingCard(System.Collections.Generic.List<Card> cards)
    {
        // The outer coroutine runs on this seat's component, while the per-card flips it starts
        // run on the card manager.
        StartCoroutine(_playerCardManager.SortingCard(cards));
    }

    public void FightCard(System.Collections.Generic.List<int> cards)
    {
        IsAllowChan = false;
        _playerCardManager.FightCard(cards);
    }

    public void OtherFightCard(System.Collections.Generic.List<int> cards, int pos)
    {
        _playerCardManager.OtherPlayerFight(cards, pos);
    }

    public void AllowChanNgay(System.Collections.Generic.List<Card> cards)
    {
        // Cancel all selected card.
        CancelSelectedCard();

        // Select the allowed cards
        _playerCardManager.AllowChanNgay(cards);
    }

    public void CancelSelectedCard()
    {
        _playerCardManager.CancelSelectedCard();
    }

    public void MappingCardCount(int numCard)
    {
        // A count of 0 hides the badge, but the text is still updated.
        _cardCount.SetActive(numCard > 0);
        _txtCardCount.text = numCard.ToString();
    }

    /// <summary>
    /// Xuất hiện text chat.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="timer"></param>
    public void ShowMessage(string message, float timer)
    {
        _chatBg.gameObject.SetActive(true);
        // A new message stops the previous bubble's timing coroutine, so an old fade-out cannot
        // hide the new message.
        if (_coShowMessage != null)
        {
            StopCoroutine(_coShowMessage);
        }
        _coShowMessage = StartCoroutine(IeShowMessage(message, timer));
    }

    /// <summary>
    /// The timer is split into a quarter fading in, a half held, and a quarter fading out; timer 4
    /// gives 1 s, 2 s and 1 s. The text fade runs alongside the background fade, and only the
    /// background fade is awaited.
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
    /// Xuất hiện ảnh chat.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="timer"></param>
    public void ShowEmotion(string message, float timer)
    {
        _chatEmotion.gameObject.SetActive(true);
        // As with messages, a new emotion stops the previous timing coroutine before starting
        // again.
        if (_coShowEmotion != null)
        {
            StopCoroutine(_coShowEmotion);
        }
        _coShowEmotion = StartCoroutine(IeShowEmotion(message, timer));
    }

    public IEnumerator IeShowEmotion(string emoName, float timer)
    {
        // Resources.Load returns null when no sprite exists at that path, leaving the image
        // without a sprite.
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

    public void ShowWinJackpot(long jackpotValue)
    {
        FlyPrize(jackpotValue);
        StartCoroutine(IeShowJackpot());
    }

    private IEnumerator IeShowJackpot()
    {
        // The jackpot object stays visible for 6 seconds, independent of the 2-second prize fly
        // started with it.
        _winJackpot.SetActive(true);
        yield return new WaitForSeconds(6f);

        _winJackpot.SetActive(false);
    }
}
