/*
 * Lets the player pick a bet or raise amount between a minimum and a maximum, using a slider, step
 * buttons and pot presets, and then sends it. Init must run each time the panel opens, because it
 * stores the range, pot and action that every other handler reads. The buttons only move the
 * slider. The slider's change event then runs OnBetValueChange, which maps the slider position
 * into the range and snaps it with BetRound. So _betValue is always the rounded amount that
 * SendBetting sends.
 */
using Assets.Scripts.Model.Poker;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Poker
{
    public class PokerBettingManager : MonoBehaviour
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

        private long _betValue;

        private long _minValue;

        private long _maxValue;
        private long _potValue;
        
        /// <summary>
        /// Smallest chip unit; amounts snap to multiples of twice this value.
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

            SdBetting.onValueChanged.AddListener(a1 => OnBetValueChange());
        }

        public void Init(int minBet,long min, long max, long pot, PokerActions action)
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            BtnConfirm.gameObject.SetActive(true);

            _minBet = minBet;
            _minValue = min;
            _maxValue = max;
            _potValue = pot;
            _betValue = min;
            // Unity's Slider raises onValueChanged only when the value actually changes, so no
            // event fires if it was already 0; that is why the labels and BtnSub are set directly
            // here.
            SdBetting.value = 0;
            _action = action;
            TxtBetValue1.text =_betValue.NumberGroup();
            TxtBetValue2.text = _betValue.NumberGroup();
            BtnSub.Disable();
            TxtPotValue.text = BetRound(_potValue).NumberGroup();
            // Labels for 25%, 50% and 75% of the range: with minBet 50 and range 100–5100, 1350
            // snaps to 1400, 2600 stays 2600, and 3850 snaps to 3900.
            TxtQMax.text = BetRound(_minValue + (_maxValue - _minValue) * 0.25f).NumberGroup();
            TxtHMax.text = BetRound(_minValue + (_maxValue - _minValue) * 0.5f).NumberGroup();
            Txt3QMax.text = BetRound(_minValue + (_maxValue - _minValue) * 0.75f).NumberGroup();

            // A pot button is usable only when that share of the pot is above the minimum and not
            // above the maximum, so its slider position stays inside the range.
            BtnHPot.Enable(0.5f * pot <= max && 0.5f * pot > min);
            Btn3QPot.Enable(0.75f * pot <= max && 0.75f * pot > min);
            BtnPot.Enable(pot <= max && pot > min);
        }

        private void SubBetValue()
        {
            // Each click moves the slider by one step of 2 × minBet as a fraction of the range;
            // with minBet 50 and range 100–5100 that is 100/5000 = 0.02.
            if (_betValue > _minValue)
                SdBetting.value -= 2f*_minBet / (_maxValue - _minValue);
        }

        private void AddBetValue()
        {
            if (_betValue < _maxValue)
                SdBetting.value += 2f*_minBet / (_maxValue - _minValue);
        }

        private void OnSelectHalfPot()
        {
            // Reverses the mapping in OnBetValueChange, turning half the pot into a slider
            // fraction.
            SdBetting.value = (0.5f * _potValue - _minValue) / (_maxValue - _minValue);
        }

        private void OnSelectPot()
        {
            // The float cast is needed because long by long division would truncate the fraction
            // to 0 or 1.
            SdBetting.value = (float)(_potValue - _minValue) / (_maxValue - _minValue);
        }

        private void OnSelect3QPot()
        {
            SdBetting.value = (0.75f*_potValue - _minValue) / (_maxValue - _minValue);
        }
        private void OnSelectMin()
        {
            SdBetting.value = 0;
        }

        private void SendBetting()
        {
            // Sends the last rounded amount with the action given to Init, then hides the confirm
            // button and the whole panel.
            BSingleton<PokerManager>.Instance.Hub.Bet(_betValue,_action);
            BtnConfirm.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns max or min unchanged when the value, truncated to long, reaches either bound.
        /// Otherwise it divides by the step 2 × minBet, rounds to two decimals, rounds up when the
        /// fractional part is about 0.45 or more, multiplies back and clamps. With minBet 50, 1244
        /// gives 12.44 and then 1200, while 1246 gives 12.46 and then 1300.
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
            var vl = System.Math.Round(value/(2 * _minBet),2,System.MidpointRounding.AwayFromZero);
            var ret = (vl - (long)vl >= 0.5f - 0.05f ? (long)vl + 1 : (long)vl) * 2 * _minBet;
            return System.Math.Min(_maxValue, System.Math.Max(_minValue, ret));
        }
        public void OnBetValueChange()
        {
            // The slider value is treated as a fraction of the range: 0 gives the minimum and 1
            // the maximum.
            _betValue =  BetRound(_minValue + SdBetting.value * (_maxValue - _minValue)); 
            BtnAdd.Enable(_betValue < _maxValue);
            BtnSub.Enable(_betValue > _minValue);
            TxtBetValue1.text = _betValue.NumberGroup();
            TxtBetValue2.text = _betValue.NumberGroup();
        }
    }
}
