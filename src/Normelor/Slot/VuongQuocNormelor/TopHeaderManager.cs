/*
 * Top bar of this slot game, showing the player's balance and the jackpot, with buttons that open
 * the setting panel or call VQR_Statistic for jackpot and history. Balance arrives two ways. It is
 * pushed by the GameManager account-info event while this object is enabled, or set directly
 * through Show and ShowUpdateAccountInfo. Both paths prefer NormelorBalance, fall back to Balance,
 * and skip the update when neither is above zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelor
{
    public class TopHeaderManager : BSingleton<TopHeaderManager> {
        #region Props

        public TextNumberHelper TxtNormelorNumber;
        public TextNumberHelper TxtJackpot;
        public Button BtnJackpot;
        public Button BtnHistory;
        public Button BtnSetting;

        #endregion

        #region LifeCycle

        // Use this for initialization
        void Start ()
        {
            BtnJackpot.onClick.AddListener(OnClickJackpot);
            BtnHistory.onClick.AddListener(OnClickHistory);
            BtnSetting.onClick.AddListener(OnClickSetting);
        }

        /// <summary>
        /// Subscribing here and removing the handler in OnDisable keeps the static event from
        /// calling this object while it is disabled or after it is destroyed.
        /// </summary>
        void OnEnable()
        {
            GameManager.OnGetAccountInfo += OnGetAccountInfo;
        }
        void OnDisable()
        {
            GameManager.OnGetAccountInfo -= OnGetAccountInfo;
        }

        /// <summary>
        /// Uses StartSetValueWithDelay, while ShowUpdateAccountInfo sets the text at once with
        /// SetTo.
        /// </summary>
        void OnGetAccountInfo()
        {
            // Normelor balance takes priority over plain balance; when both are zero or less the
            // shown number stays unchanged.
            if (GameManager.Instance.AccountInfo.NormelorBalance > 0)
                TxtNormelorNumber.StartSetValueWithDelay(GameManager.Instance.AccountInfo.NormelorBalance, 2);
            else if (GameManager.Instance.AccountInfo.Balance > 0)
                TxtNormelorNumber.StartSetValueWithDelay(GameManager.Instance.AccountInfo.Balance, 2);
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Does nothing unless the connector reports a login. It reads the slot manager's
        /// AccountInfo, not GameManager's.
        /// </summary>
        public void Show()
        {
            if (GameManager.Instance.Connector.IsLogin)
                ShowUpdateAccountInfo(SlotManager<VuongQuocNormelorManager>.Instance.AccountInfo);
        }

        public void ShowUpdateAccountInfo(AccountModel info)
        {
            if (info == null)
                return;

            // Falls back to Balance when NormelorBalance is zero or less, for example 0 and 500
            // shows 500.
            long moneyDisplay = info.NormelorBalance <= 0 ? info.Balance : info.NormelorBalance;
            if (moneyDisplay > 0)
                TxtNormelorNumber.SetTo(moneyDisplay);
        }

        /// <summary>
        /// Null jackpot data is ignored. Otherwise the value is handed to StartIncreaseTo on the
        /// jackpot text.
        /// </summary>
        public void ShowJackpot(JackpotData jackpot)
        {
            if (jackpot == null)
                return;

            long jackPot = jackpot.Jackpot;
            TxtJackpot.StartIncreaseTo(jackPot);
        }

        #endregion

        #region Event Handler

        public void OnClickSetting()
        {
            SlotManager<VuongQuocNormelorManager>.Instance.Container.PanelSetting.SetActive(true);
        }

        public void OnClickJackpot()
        {
            BSingleton<VQR_Statistic>.Instance.Call_One_JackPot(1);
        }

        public void OnClickHistory()
        {
            BSingleton<VQR_Statistic>.Instance.Call_One_History(1);
        }

        #endregion
    }
}
