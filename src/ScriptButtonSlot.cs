/*
 * Controls one slot game's tile in a multi-slot view: it shows the bet, jackpot, prize pop-ups and
 * win effects, and tracks whether the tile is shown, minimized, or minimized on auto spin. Awake
 * caches child objects by path, so the tile's hierarchy must contain those names. Status drives
 * the tile: effects appear only in MinimizeAuto, and Minimize returns at once while the tile is
 * Showing. The status button toggles between Minimize and MinimizeAuto, and entering auto asks
 * MultiSlotManager to spin the matching game.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScriptButtonSlot : MonoBehaviour
{
    private Text _txtPrizevalue;
    private TextNumberHelper _txtJackpot;
    private Text _txtBetValue;
    private Button _btnStatus;
    private GameObject _imgFocus;
    private GameObject _effectJackpot;
    private GameObject _effectBigwin;
    private GameObject _effectBonus;
    private GameObject _effectFree;

    private Text _txtJackpotPrize;
    private Text _txtBigwinPrize;
    private Text _txtFreeSpinCount;

    /// <summary>
    /// The bet shown on the tile when minimized; it stays 100 until SetBetValue runs.
    /// </summary>
    public long BetValue = 100;

    public bool IsJackpot = false;
    public bool IsBigWin = false;
    public bool IsBonus = false;
    public bool IsFreeSpin = false;
    /// <summary>
    /// Current display state; the effect methods, Minimize and OnClickBtnStatus all branch on it.
    /// </summary>
    public ESlotState Status;

    public SlotGame SlotGameType;

    public bool IsJoinGame = false;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        _txtPrizevalue = transform.FindChild("TxtPrizeValue").GetComponent<Text>();
        _txtJackpot = transform.FindChild("TxtJackpot").GetComponent<TextNumberHelper>();
        _txtBetValue = transform.transform.FindChild("TxtBet").GetComponent<Text>();
        _btnStatus = transform.FindChild("BtnStatus").GetComponent<Button>();
        _imgFocus = transform.FindChild("ImgFocus").gameObject;
        _effectJackpot = transform.FindChild("Effect/ImgEffectJackpot").gameObject;
        _effectBigwin = transform.FindChild("Effect/ImgEffectBigwin").gameObject;
        _effectBonus = transform.FindChild("Effect/ImgEffectBonus").gameObject;
        _effectFree = transform.FindChild("Effect/ImgEffectFree").gameObject;

        _txtJackpotPrize = _effectJackpot.transform.FindChild("TxtJackpot").GetComponent<Text>();
        _txtBigwinPrize = _effectBigwin.transform.FindChild("TxtBigwin").GetComponent<Text>();
        _txtFreeSpinCount = _effectFree.transform.FindChild("TxtFreeCount").GetComponent<Text>();

        // The tile starts with no status button and no bet text until Minimize fills them in.
        _btnStatus.gameObject.SetActive(false);
        _txtBetValue.text = string.Empty;
    }

    public void SetPrizeValue(long prize)
    {
        StartCoroutine(IESetPrize(prize));
    }
    /// <summary>
    /// Shows "+prize", floats it up to y 30 over two seconds, then clears it and moves it back to y
    /// −30 for the next win.
    /// </summary>
    public IEnumerator IESetPrize(long prize)
    {
        _txtPrizevalue.text = "+" + prize.NumberGroup();
        _txtPrizevalue.transform.DOLocalMoveY(30, 2);
        yield return new WaitForSeconds(2);
        _txtPrizevalue.text = string.Empty;
        _txtPrizevalue.transform.localPosition = new Vector2(_txtPrizevalue.transform.localPosition.x, -30);
    }
    public void SetBetValue(long bet)
    {
        BetValue = bet;
        _txtBetValue.text = bet.FormatMoney();
    }
    public void UpdateJackpot(long jackpot)
    {
        // Zero or negative values are ignored, leaving the jackpot counter unchanged.
        if (jackpot > 0)
        {
            _txtJackpot.StartIncreaseTo(jackpot);
        }
    }
    /// <summary>
    /// Effects show only while the tile is minimized on auto spin, and each one hides itself after
    /// three seconds.
    /// </summary>
    public void EffectJackpot(long jackpot)
    {
        if (Status == ESlotState.MinimizeAuto)
        {
            _effectJackpot.SetActive(true);
            _txtJackpotPrize.text = jackpot.NumberGroup();
            StartCoroutine(IEHideEffect());
        }
    }
    public void EffectBigwin(long prize)
    {
        if (Status == ESlotState.MinimizeAuto)
        {
            _effectBigwin.SetActive(true);
            _txtBigwinPrize.text = prize.NumberGroup();
            StartCoroutine(IEHideEffect());
        }
    }
    public void EffecBonus()
    {
        if (Status == ESlotState.MinimizeAuto)
        {
            _effectBonus.SetActive(true);
            StartCoroutine(IEHideEffect());
        }
    }
    public void EffectFreeSpin(int count)
    {
        if (Status == ESlotState.MinimizeAuto)
        {
            _effectFree.SetActive(true);
            _txtFreeSpinCount.text = count.ToString();
            StartCoroutine(IEHideEffect());
        }
    }
    /// <summary>
    /// Clears all four effects together, so a timer started by one effect also removes any effect
    /// shown after it.
    /// </summary>
    void HideEffect()
    {
        _txtJackpotPrize.text = string.Empty;
        _txtBigwinPrize.text = string.Empty;
        _txtFreeSpinCount.text = string.Empty;

        _effectJackpot.SetActive(false);
        _effectBigwin.SetActive(false);
        _effectBonus.SetActive(false);
        _effectFree.SetActive(false);
    }
    IEnumerator IEHideEffect()
    {
        yield return new WaitForSeconds(3);
        HideEffect();
    }
    /// <summary>
    /// Showing makes later Minimize calls return early, so Status must change before the tile can
    /// be minimized again.
    /// </summary>
    public void Show()
    {
        Status = ESlotState.Showing;
        HideEffect();

        _imgFocus.SetActive(true);
        _btnStatus.gameObject.SetActive(false);
        _txtPrizevalue.text = string.Empty;
    }
    public void Minimize()
    {
        if (Status == ESlotState.Showing)
            return;
        if (Status == ESlotState.MinimizeAuto)
        {
            _btnStatus.gameObject.SetActive(true);
            _btnStatus.image.sprite = BSingleton<MultiSlotManager>.Instance.SprStart;
        }
        else if (Status == ESlotState.Minimize)
        {
            _btnStatus.gameObject.SetActive(true);
            _btnStatus.image.sprite = BSingleton<MultiSlotManager>.Instance.SprStop;
        }
        _imgFocus.SetActive(false);
        // Restores the bet text that Init cleared.
        _txtBetValue.text = BetValue.FormatMoney();
    }
    /// <summary>
    /// Clicking toggles the state: leaving auto clears the prize text, and entering auto requests a
    /// spin straight away.
    /// </summary>
    public void OnClickBtnStatus()
    {
        if (Status == ESlotState.MinimizeAuto)
        {
            _btnStatus.image.sprite = BSingleton<MultiSlotManager>.Instance.SprStart;
            Status = ESlotState.Minimize;
            _txtPrizevalue.text = string.Empty;
        }
        else if (Status == ESlotState.Minimize)
        {
            _btnStatus.gameObject.SetActive(true);
            _btnStatus.image.sprite = BSingleton<MultiSlotManager>.Instance.SprStop;
            Status = ESlotState.MinimizeAuto;
            AutoSpin();
        }
    }
    /// <summary>
    /// Puts the tile in MinimizeAuto with the button visible, but does not start a spin.
    /// </summary>
    public void UpdateBtnStatusAuto()
    {
        _btnStatus.gameObject.SetActive(true);
        _btnStatus.image.sprite = BSingleton<MultiSlotManager>.Instance.SprStart;
        Status = ESlotState.MinimizeAuto;
    }
    /// <summary>
    /// Picks the manager's spin method for this game type; any other type does nothing.
    /// </summary>
    private void AutoSpin()
    {
        if (SlotGameType == SlotGame.VQR)
        {
            BSingleton<MultiSlotManager>.Instance.VQRMinimizeSpin();
        }
        else if (SlotGameType == SlotGame.OCEAN)
        {
            BSingleton<MultiSlotManager>.Instance.OceanMinimizeSpin();
        }
        else if (SlotGameType == SlotGame.DANCING)
        {
            BSingleton<MultiSlotManager>.Instance.DancingMinimizeSpin();
        }
        else if (SlotGameType == SlotGame.OLYMPIA)
        {
            BSingleton<MultiSlotManager>.Instance.OlympiaMinimizeSpin();
        }
    }
}
