/*
 * Action bar for betting on all other players and for feeding the chicken. Init writes the min and
 * max labels and binds the buttons. Each bet button calls ThreeCardManager.BetOtherAll with its
 * amount and then hides both bet buttons, while the feed button calls the hub and hides itself.
 * Show, ShowNotChicken and ShowFeedChicken choose which controls are visible. The toggle copies
 * its state into IsConfirmBetOther and asks the manager to confirm bets on others when switched
 * on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.ThreeCard
{
    public class ThreeCardButtonManager : MonoBehaviour
    {
        #region PUBLIC
        public bool IsConfirmBetOther;
        public Button BtnBetOtherMin;
        public Button BtnBetOtherMax;
        public Button BtnFedChicken;
        public Toggle TgConfirmBetOther;
        public Text TxtMinBet;
        public Text TxtMaxBet;
        #endregion

        #region PRIVATE
        #endregion
        
        #region MonoBehaviour functions
        private void Start()
        {
            TgConfirmBetOther.onValueChanged.AddListener(OnTgConfirmChanged);
        }

        #endregion

        #region PUBLIC FUNCTIONS

        private void OnTgConfirmChanged(bool isOn)
        {
            // Reads isOn rather than the argument; both hold the same value when the toggle fires.
            // Only switching on calls ConfirmBetOthers, and switching off just clears the flag.
            IsConfirmBetOther = TgConfirmBetOther.isOn;
            if (IsConfirmBetOther)
                BSingleton<ThreeCardManager>.Instance.ConfirmBetOthers();
        }

        public void Init(int minBet, int maxBet)
        {
            TxtMinBet.text = Utils.NumberGroup(minBet);
            TxtMaxBet.text = Utils.NumberGroup(maxBet);
            // minBet and maxBet are captured by the closures, so the amounts sent match the labels
            // from the same Init call.
            Utils.ClickListener(BtnBetOtherMin, () =>
                                {
                                    BSingleton<ThreeCardManager>.Instance.BetOtherAll(minBet);
                                    BtnBetOtherMin.gameObject.SetActive(false);
                                    BtnBetOtherMax.gameObject.SetActive(false);
                                });
            Utils.ClickListener(BtnBetOtherMax, () =>
                                {
                                    BSingleton<ThreeCardManager>.Instance.BetOtherAll(maxBet);
                                    BtnBetOtherMax.gameObject.SetActive(false);
                                    BtnBetOtherMin.gameObject.SetActive(false);
                                });
            Utils.ClickListener(BtnFedChicken, () =>
                                {
                                    BSingleton<ThreeCardManager>.Instance.Hub.FeedChicken();
                                    BtnFedChicken.gameObject.SetActive(false);
                                });
        }

        public void ShowFeedChicken()
        {
            BtnFedChicken.gameObject.SetActive(true);
            BtnBetOtherMin.gameObject.SetActive(false);
            BtnBetOtherMax.gameObject.SetActive(false);
            TgConfirmBetOther.gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        public void Show()
        {
            BtnFedChicken.gameObject.SetActive(true);
            BtnBetOtherMin.gameObject.SetActive(true);
            BtnBetOtherMax.gameObject.SetActive(true);
            TgConfirmBetOther.gameObject.SetActive(true);
            gameObject.SetActive(true);
        }

        public void ShowNotChicken()
        {
            BtnFedChicken.gameObject.SetActive(false);
            BtnBetOtherMin.gameObject.SetActive(true);
            BtnBetOtherMax.gameObject.SetActive(true);
            TgConfirmBetOther.gameObject.SetActive(true);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            // If the toggle was on, resetting it fires the listener with false, which clears
            // IsConfirmBetOther without calling ConfirmBetOthers.
            TgConfirmBetOther.isOn = false;
            gameObject.SetActive(false);
        }
        #endregion

        #region PRIVATE FUNCTIONS
        #endregion
    }
}
