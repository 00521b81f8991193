/*
 * Runs the raise panel. Init sets the step unit, the range and the action. Slider positions 0 to 1
 * map linearly onto that range, and BetRound snaps them to multiples of the unit inside the
 * limits. Add and sub move the slider by one unit. Confirm sends _betValue with the stored action
 * and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Model.Lieng;
using System;

public class LiengBettingManager : MonoBehaviour {
    public Slider SdBetting;
    public Text TxtBetValue1;
    public Text TxtBetValue2;
    public Text TxtBet0;
    public Text TxtBet1;
    public Text TxtBet2;
    public Button BtnConfirm;
    public Button BtnAdd;
    public Button BtnSub;
    long _betValue;
    long _minBet;
    long _maxBet;
    long _unit;
    LiengActionName _action;

    void Start() {
        BtnConfirm.onClick.AddListener(SendBetting);
        SdBetting.onValueChanged.AddListener((a) => OnBetValueChange());
        BtnAdd.onClick.AddListener(AddBetValue);
        BtnSub.onClick.AddListener(SubBetValue);
    }

    public void Init(long minBet, long min, long max, LiengActionName action) {
        gameObject.SetActive(true);
        _unit = minBet;
        _minBet = min;
        _maxBet = max;
        _betValue = min;
        _action = action;
        // If the slider was elsewhere, this fires OnBetValueChange, which recomputes the bet from
        // the minimum.
        SdBetting.value = 0;
        Utils.Disable(BtnSub);
        TxtBetValue1.text = Utils.NumberGroup(_betValue);
        TxtBetValue2.text = Utils.NumberGroup(_betValue);
        // Preset labels at 30, 60 and 80 percent of the range. With min 400, max 2000 and unit
        // 100, the 30 percent point is 880, which shows as 900.
        TxtBet0.text = Utils.NumberGroup(BetRound(_minBet + 0.3 * (_maxBet - _minBet)));
        TxtBet1.text = Utils.NumberGroup(BetRound(_minBet + 0.6 * (_maxBet - _minBet)));
        TxtBet2.text = Utils.NumberGroup(BetRound(_minBet + 0.8 * (_maxBet - _minBet)));
    }

    void SubBetValue() {
        if (_betValue > _unit) {
            // One unit expressed as a slider fraction. With a range of 1600 and a unit of 100,
            // that is 0.0625.
            SdBetting.value -= (float)_unit / (_maxBet - _minBet);
        }
    }

    void AddBetValue() {
        if (_betValue < _maxBet) {
            SdBetting.value += (float)_unit / (_maxBet - _minBet);
        }
    }

    void SendBetting() {
        LiengManager.Instance.Hub.Bet(_betValue, _action);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Clamps to the limits before and after snapping, so the ends stay exact and no snapped
    /// value passes them even when they are not multiples of _unit.
    /// </summary>
    long BetRound(double value) {
        if (value >= _maxBet) {
            return _maxBet;
        }
        if (value <= _minBet) {
            return _minBet;
        }
        return Math.Min(_maxBet, Math.Max(_minBet, (long)(Math.Round(value / _unit, 0) * _unit)));
    }

    public void OnBetValueChange() {
        // Slider 0.5 over 400 to 2000 gives 400 + 800 = 1200, already a multiple of 100. Add and
        // sub are enabled only when there is room in that direction.
        _betValue = BetRound(_minBet + Math.Round(SdBetting.value * (_maxBet - _minBet)));
        Utils.Enable(BtnAdd, _betValue < _maxBet);
        Utils.Enable(BtnSub, _betValue > _minBet);
        TxtBetValue1.text = Utils.NumberGroup(_betValue);
        TxtBetValue2.text = Utils.NumberGroup(_betValue);
    }
}
