/*
 * Runs a buy-in dialog. Init opens the container and stores the limits, the step, the currency and
 * the game type, then centres the slider. Each slider change maps linearly into [min, max], and
 * BetRound snaps the result to a multiple of the min bet. Agree sends the amount to the current
 * game hub, using PlayNow or one of two BuyChips overloads by game type; only the BuyChips calls
 * hide the dialog, in their callbacks. Init must run before Agree, because every branch reads the
 * fields it sets. _container is the first child, taken in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BuyChipManager : BSingleton<BuyChipManager>
{
    public Text TxtMin;
    public Text TxtMax;
    public Text TxtChips;
    public Text TxtTotalCoin;
    public Text TxtPlayerCoin;

    public Button BtnAdd;
    public Button BtnSub;
    public Button BtnAgree;
    public Button BtnCancel;
    public Slider SdBuyChip;
    public Toggle TgAuto;

    private int _minValue;
    private int _minBet;
    private long _maxValue;
    private long _betValue;
    private byte _moneyType;
    /// <summary>
    /// This is the slider fraction equal to one min bet. With min 1000, max 11000 and minBet 500,
    /// it is 500/10000 = 0.05, so each + or - click moves the bet by 500.
    /// </summary>
    private float _ratio;
    private GameType _gameType;
    private Action _cancelAction;

    private GameObject _container;

    /// <summary>
    /// Init casts its gameType byte to this enum. A byte above 4 matches no branch in the Agree
    /// handler, so nothing is sent.
    /// </summary>
    private enum GameType : int
    {
        NONE = 0,
        LIENG = 1,
        POKER = 2,
        XITO = 3,
        XITO_LOBBY = 4
    }

    protected override void Awake()
    {
        base.Awake();
        _container = transform.GetChild(0).gameObject;
    }

    private void Start()
    {
        SdBuyChip.onValueChanged.AddListener(a => { OnSliderValueChange(); });

        BtnAgree.onClick.AddListener(() =>
        {
            if (_gameType == GameType.NONE || _gameType == GameType.XITO_LOBBY)
            {
                BDontDestroySingleton<GameManager>.Instance.CurGameHub.PlayNow(_minBet, _moneyType, _betValue, TgAuto.isOn);
            }
            else if (_gameType == GameType.LIENG)
            {
                // The LIENG overload takes only the amount and the auto flag, with no min bet or
                // money type.
                BDontDestroySingleton<GameManager>.Instance.CurGameHub.BuyChips(_betValue, TgAuto.isOn, () =>
                {
                    if (_container != null) _container.SetActive(false);
                });
            }
            else if (_gameType == GameType.POKER || _gameType == GameType.XITO)
            {
                BDontDestroySingleton<GameManager>.Instance.CurGameHub.BuyChips(_minBet, _moneyType, _betValue, TgAuto.isOn, () =>
                {
                    if (_container != null) _container.SetActive(false);
                });
            }
        });

        BtnCancel.onClick.AddListener(() =>
        {
            if (_cancelAction != null) _cancelAction();
            // The action is cleared after it runs, so a later cancel cannot repeat it.
            _cancelAction = null;
            _container.SetActive(false);
        });

        BtnAdd.onClick.AddListener(AddChip);
        BtnSub.onClick.AddListener(SubChip);
    }

    private void SubChip()
    {
        // At a bound the button does nothing. Otherwise the slider moves one step and
        // OnSliderValueChange recomputes the bet.
        if (_betValue > _minValue)
            SdBuyChip.value -= _ratio;
    }

    private void AddChip()
    {
        if (_betValue < _maxValue)
            SdBuyChip.value += _ratio;
    }

    /// <summary>
    /// Clamps to [min, max] first, then snaps to the nearest multiple of minBet, kept inside
    /// [min, max]. Example: 2740 with minBet 500 gives 2500. A zero minBet only reaches this step
    /// when min &lt; value &lt; max, and the division then yields infinity or NaN.
    /// </summary>
    private long BetRound(double value)
    {
        if (value >= _maxValue) return _maxValue;
        if (value <= _minValue) return _minValue;
        return Math.Min(_maxValue, Math.Max(_minValue, (long) (Math.Round(value/_minBet, 0)*_minBet)));
    }

    public void Init(int minBet, byte moneyType, int min, long max, long totalCoin, byte gameType = 0, Action cancelAction = null)
    {
        _cancelAction = cancelAction;
        _container.SetActive(true);

        _minBet = minBet;

        _minValue = min;
        _maxValue = max;
        _betValue = min;
        _moneyType = moneyType;
        _gameType = (GameType) gameType;
        // When the range is zero or minBet is 0, the step falls back to 0.01 instead of dividing.
        // The buttons then move the slider 1% per click.
        _ratio = (max - min == 0 || minBet == 0) ? 0.01f : (float) minBet/(max - min);

        TxtMin.text = Utils.NumberGroup(_minValue);
        TxtMax.text = Utils.NumberGroup(_maxValue);
        TxtChips.text = Utils.NumberGroup(_minValue);
        TxtPlayerCoin.text = _moneyType != 1 ? "Số <color=#ff2495>XU</color> của bạn:" : "Số <color=#ff2495>Normelor</color> của bạn:";
        TxtTotalCoin.text = "<b><color=#fff200>" + Utils.NumberGroup(totalCoin) + "</color></b>";

        // Setting a Slider to its current value does not raise onValueChanged. Without this
        // recompute, the bet would stay at min while the slider shows the middle.
        if (SdBuyChip.value == 0.5f)
        {
            OnSliderValueChange();
        }
        else SdBuyChip.value = 0.5f;
        TgAuto.isOn = false;
    }

    public void Hide()
    {
        _container.SetActive(false);
    }

    public void OnSliderValueChange()
    {
        // Example with min 1000, max 11000 and minBet 500: a slider value of 0.27 gives 3700.
        // BetRound turns 3700/500 = 7.4 into 7, so the bet is 3500.
        _betValue = BetRound(_minValue + (_maxValue - _minValue)*SdBuyChip.value);
        TxtChips.text = Utils.NumberGroup(_betValue);
    }
}
