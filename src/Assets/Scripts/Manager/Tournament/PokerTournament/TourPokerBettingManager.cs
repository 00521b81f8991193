/*
 * Drives a bet-sizing panel. Init receives the allowed range, the pot and the action; after that
 * the slider, the step buttons and the pot-fraction shortcuts all move the slider, and
 * OnBetValueChange turns its position into a rounded amount held in _betValue. Every control
 * writes SdBetting.value rather than the amount, so the slider's change event is the one place
 * where the bet and its labels are recomputed. Confirm sends _betValue with the stored action
 * through TourPokerManager's hub and hides the panel, so Init must run again before the next bet.
 */
using System;
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerBettingManager : MonoBehaviour
    {
        public Slider SdBetting;
        public Text TxtBetValue1;
        public Text TxtBetValue2;
        public Text TxtQMax;
        public Text TxtHMax;
        public Text Txt3QMax;
        public Text TxtPotValue;
        public Button BtnConfirm;
        public Button BtnAdd;
        public Button BtnSub;
        public Button BtnHPot;
        public Button BtnPot;
        public Button Btn3QPot;
        public Button BtnMin;
        /// <summary>
        /// Set only to min in Init or to a BetRound result in OnBetValueChange.
        /// </summary>
        private long _betValue;
        private long _minValue;
        private long _maxValue;
        private long _potValue;
        /// <summary>
        /// Half of the rounding unit: amounts snap to multiples of 2 * _minBet, and Add and Sub
        /// move by that much.
        /// </summary>
        private int _minBet;
        private PokerActions _action;
        private void Start()
        {
            BtnConfirm.onClick.AddListener(SendBetting);
            BtnAdd.onClick.AddListener(AddBetValue);
            BtnSub.onClick.AddListener(SubBetValue);
            BtnHPot.onClick.AddListener(OnSelectHalfPot);
            BtnPot.onClick.AddListener(OnSelectPot);
            Btn3QPot.onClick.AddListener(OnSelect3QPot);
            BtnMin.onClick.AddListener(OnSelectMin);
            SdBetting.onValueChanged.AddListener(delegate { OnBetValueChange(); });
        }
        /// <summary>
        /// Resetting the slider to 0 fires OnBetValueChange only if the slider was elsewhere, so
        /// _betValue and the labels are also set directly here. The fields are assigned before that
        /// reset so the callback reads the new range. Shortcut labels show 25%, 50% and 75% of the
        /// range, rounded; with min 100, max 1100 and minBet 50 they read 400, 600 and 900.
        /// </summary>
        public void Init(int minBet, long min, long max, long pot, PokerActions action)
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            BtnConfirm.gameObject.SetActive(true);
            _minBet = minBet;
            _minValue = min;
            _maxValue = max;
            _potValue = pot;
            _betValue = min;
            SdBetting.value = 0;
            _action = action;
            TxtBetValue1.text = _betValue.NumberGroup();
            TxtBetValue2.text = _betValue.NumberGroup();
            Utils.Disable(BtnSub);
            TxtPotValue.text = BetRound(_potValue).NumberGroup();
            TxtQMax.text = (BetRound(_minValue + (_maxValue - _minValue) * 0.25f)).NumberGroup();
            TxtHMax.text = (BetRound(_minValue + (_maxValue - _minValue) * 0.5f)).NumberGroup();
            Txt3QMax.text = (BetRound(_minValue + (_maxValue - _minValue) * 0.75f)).NumberGroup();
            // A pot-fraction button is enabled only when that share of the pot is above min and no
            // more than max; pot 600 with range 100–1100 enables all three.
            Utils.Enable(BtnHPot, 0.5f * pot <= max && 0.5f * pot > min);
            Utils.Enable(Btn3QPot, 0.75f * pot <= max && 0.75f * pot > min);
            Utils.Enable(BtnPot, pot <= max && pot > min);
        }
        /// <summary>
        /// Steps the slider by 2 * _minBet as a fraction of the range; _minBet 50 over 100–1100
        /// gives 100 / 1000 = 0.1. The new amount comes from OnBetValueChange.
        /// </summary>
        private void SubBetValue()
        {
            if (_betValue > _minValue)
            {
                SdBetting.value -= 2f * _minBet / (_maxValue - _minValue);
            }
        }
        private void AddBetValue()
        {
            if (_betValue < _maxValue)
            {
                SdBetting.value += 2f * _minBet / (_maxValue - _minValue);
            }
        }
        /// <summary>
        /// Converts an amount into a slider fraction: pot 600 over 100–1100 gives (300 − 100) /
        /// 1000 = 0.2, which OnBetValueChange maps back to 300.
        /// </summary>
        private void OnSelectHalfPot()
        {
            SdBetting.value = (0.5f * _potValue - _minValue) / (_maxValue - _minValue);
        }
        private void OnSelectPot()
        {
            // The float cast keeps the long difference from being divided as integers.
            SdBetting.value = (_potValue - _minValue) / ((float)(_maxValue - _minValue));
        }
        private void OnSelect3QPot()
        {
            SdBetting.value = (0.75f * _potValue - _minValue) / (_maxValue - _minValue);
        }
        private void OnSelectMin()
        {
            SdBetting.value = 0;
        }
        private void SendBetting()
        {
            // _action is the action passed to Init.
            TourPokerManager.Instance.Hub.Bet(_betValue, _action);
            BtnConfirm.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Clamps to the range; otherwise snaps to a multiple of 2 * _minBet, rounding up when the
        /// fractional part of the quotient is at least 0.45 rather than 0.5. With _minBet 50, 430
        /// gives 4.3 and then 400, and 460 gives 4.6 and then 500. The final Min and Max keep the
        /// snapped value inside the range.
        /// </summary>
        private long BetRound(double value)
        {
            if ((long)value >= _maxValue)
            {
                return _maxValue;
            }
            if ((long)value <= _minValue)
            {
                return _minValue;
            }
            var temp = Math.Round(value / (2 * _minBet), 2, MidpointRounding.AwayFromZero);
            var round = temp - (long)temp < 0.45f ? (long)temp : (long)temp + 1;
            return Math.Min(Math.Max(round * 2 * _minBet, _minValue), _maxValue);
        }
        /// <summary>
        /// Maps the slider fraction onto the range and rounds it. Add and Sub are disabled at the
        /// ends, so they cannot step past the range.
        /// </summary>
        public void OnBetValueChange()
        {
            _betValue = BetRound(_minValue + SdBetting.value * (_maxValue - _minValue));
            Utils.Enable(BtnAdd, _betValue < _maxValue);
            Utils.Enable(BtnSub, _betValue > _minValue);
            TxtBetValue1.text = _betValue.NumberGroup();
            TxtBetValue2.text = _betValue.NumberGroup();
        }
    }
}
