/*
 * Drives a side-bet panel tied to one other player's account, offering a minimum and a maximum
 * amount. Init stores the account and both amounts, writes them into two label pairs and binds the
 * four buttons to hub calls. Show resets the panel to the offering state, ShowBetted marks which
 * amount was placed, and Confirm swaps in the accept button matching a given amount. Init takes
 * effect once until Hide clears _isInit, so Hide has to run before the panel can be bound to
 * another account or to new amounts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.ThreeCard
{
    public class ThreeCardBetOtherManager : MonoBehaviour
    {
        #region PUBLIC
        public long AccountId;
        public Text TxtMinValue1;
        public Text TxtMaxValue1;
        public Text TxtMinValue2;
        public Text TxtMaxValue2;
        public Button BtnMinBet;
        public Button BtnMaxBet;
        public Button BtnMinConfirm;
        public Button BtnMaxConfirm;
        public Image ImgMinBetted;
        public Image ImgMaxBetted;
        #endregion

        #region PRIVATE
        private int _minBet;
        private int _maxBet;
        private bool _isInit;
        #endregion
        
        #region MonoBehaviour functions

        #endregion

        #region PUBLIC FUNCTIONS

        public void Hide()
        {
            gameObject.SetActive(false);
            _isInit = false;
        }

        public void Init(long accountId, int minValue, int maxValue)
        {
            // Repeat calls, even with a different account or amounts, are ignored until Hide
            // resets the flag, so the labels and the values the listeners read stay as first set.
            if(_isInit) return;
            AccountId = accountId;
            _minBet = minValue;
            _maxBet = maxValue;
            TxtMinValue1.text = Utils.NumberGroup(_minBet);
            TxtMinValue2.text = Utils.NumberGroup(_minBet);
            TxtMaxValue1.text = Utils.NumberGroup(_maxBet);
            TxtMaxValue2.text = Utils.NumberGroup(_maxBet);
            Utils.ClickListener(BtnMinBet, () =>
            {
                BSingleton<ThreeCardManager>.Instance.Hub.BetOthers(AccountId, _minBet);
            });
            Utils.ClickListener(BtnMaxBet, () =>
            {
                BSingleton<ThreeCardManager>.Instance.Hub.BetOthers(AccountId, _maxBet);
            });
            // Both confirm buttons send the same AcceptBet(AccountId, true); which amount is being
            // accepted is not passed to the hub.
            Utils.ClickListener(BtnMinConfirm, () =>
            {
                BSingleton<ThreeCardManager>.Instance.Hub.AcceptBet(AccountId, true);
            });
            Utils.ClickListener(BtnMaxConfirm, () =>
            {
                BSingleton<ThreeCardManager>.Instance.Hub.AcceptBet(AccountId, true);
            });
            _isInit = true;
        }

        public void Show()
        {
            // Returns without resetting when already visible, so calling Show again does not undo
            // a state set by ShowBetted or Confirm.
            if (gameObject.activeInHierarchy) return;
            gameObject.SetActive(true);
            ImgMinBetted.gameObject.SetActive(false);
            ImgMaxBetted.gameObject.SetActive(false);
            BtnMinBet.gameObject.SetActive(true);
            BtnMaxBet.gameObject.SetActive(true);
            BtnMinConfirm.gameObject.SetActive(false);
            BtnMaxConfirm.gameObject.SetActive(false);
        }

        public void ShowBetted(int amount)
        {
            // An amount matching neither stored value changes nothing; if min and max are equal,
            // only the min branch runs.
            if (amount == _minBet)
            {
                ImgMinBetted.gameObject.SetActive(true);
                BtnMaxBet.gameObject.SetActive(false);
            }
            else if (amount == _maxBet)
            {
                BtnMinBet.gameObject.SetActive(false);
                ImgMaxBetted.gameObject.SetActive(true);
            }
        }

        public void Confirm(int amount)
        {
            // Unlike Show, this activates the panel without checking visibility and hides both bet
            // buttons first; an amount matching neither value leaves both confirm buttons in their
            // previous state.
            gameObject.SetActive(true);
            BtnMinBet.gameObject.SetActive(false);
            BtnMaxBet.gameObject.SetActive(false);
            if (amount == _minBet)
            {
                BtnMinConfirm.gameObject.SetActive(true);
                BtnMaxConfirm.gameObject.SetActive(false);
            }
            else if (amount == _maxBet)
            {
                BtnMinConfirm.gameObject.SetActive(false);
                BtnMaxConfirm.gameObject.SetActive(true);
            }
        }
        #endregion

        #region PRIVATE FUNCTIONS

        #endregion
    }
}
