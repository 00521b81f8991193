/*
 * Lets the player choose a stake with a slider. Init sets the range and resets the slider to 0.
 * Every slider change, including those made by the add and subtract buttons, goes through
 * OnBetValueChange, which maps the position 0..1 onto min..max and snaps it to the unit step with
 * BetRound. Confirm sends the current _betValue to the hub and hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.ThreeCard
{
    public class ThreeCardBettingManager : MonoBehaviour
    {
        #region PUBLIC
        public Slider SdBetting;
        public Text TxtBetValue;
        public Text TxtBet0;
        public Text TxtBet1;
        public Text TxtBet2;
        public Button BtnConfirm;
        public Button BtnAdd;
        public Button BtnSub;
        #endregion

        #region PRIVATE
        private int _betValue;
        private int _minBet;
        private int _maxBet;
        private int _unit;
        #endregion
        
        #region MonoBehaviour functions

        private void Start()
        {
            BtnConfirm.onClick.AddListener(SendBetting);
            SdBetting.onValueChanged.AddListener((a) => OnBetValueChange());
            BtnAdd.onClick.AddListener(AddBetValue);
            BtnSub.onClick.AddListener(SubBetValue);
        }

        #endregion

        #region PUBLIC FUNCTIONS

        public void Init(int min, int max)
        {
            gameObject.SetActive(true);
            // The step is one tenth of the minimum, e.g. a minimum of 1000 gives steps of 100.
            _unit = min / 10;
            _minBet = min;
            _maxBet = max;
            _betValue = min;
            // Setting the slider does not raise onValueChanged when it is already 0, so the
            // subtract button and the label are set directly here.
            SdBetting.value = 0;
            Utils.Disable(BtnSub);
            TxtBetValue.text = Utils.NumberGroup(_betValue);
            // Preset labels sit at 30%, 60% and 80% of the range, snapped; e.g. min 1000 and max
            // 10000 give 3700, 6400 and 8200.
            TxtBet0.text = Utils.NumberGroup(BetRound(_minBet + 0.3*(_maxBet - _minBet)));
            TxtBet1.text = Utils.NumberGroup(BetRound(_minBet + 0.6*(_maxBet - _minBet)));
            TxtBet2.text = Utils.NumberGroup(BetRound(_minBet + 0.8*(_maxBet - _minBet)));
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion

        #region PRIVATE FUNCTIONS

        private void SubBetValue()
        {
            if (_betValue > _unit)
            {
                // Moves the slider by one unit as a fraction of the range, e.g. 100 over a range
                // of 9000 is about 0.011; the slider clamps at 0 and 1.
                SdBetting.value -= (float)_unit / (_maxBet - _minBet);
            }
        }

        private void AddBetValue()
        {
            if (_betValue < _maxBet)
            {
                SdBetting.value += (float)_unit / (_maxBet - _minBet);
            }
        }

        private void SendBetting()
        {
            BSingleton<ThreeCardManager>.Instance.Hub.Bet(_betValue);
            Hide();
        }

        private int BetRound(double value)
        {
            if (value >= _maxBet) return _maxBet;
            if (value <= _minBet) return _minBet;
            // Snaps to the nearest multiple of the unit; e.g. 3749 with unit 100 gives 3700.
            // Math.Round rounds exact halves to even, so 3850 gives 3800.
            return (int)(Math.Round(value / _unit, 0) * _unit);
        }

        public void OnBetValueChange()
        {
            // E.g. slider 0.5 over 1000..10000 gives 1000 + 4500 = 5500, already a multiple of
            // 100.
            _betValue = BetRound(_minBet + Math.Round(SdBetting.value*(_maxBet - _minBet)));
            Utils.Enable(BtnAdd, _betValue < _maxBet);
            Utils.Enable(BtnSub, _betValue > _minBet);
            TxtBetValue.text = Utils.NumberGroup(_betValue);
        }
        #endregion
    }
}
