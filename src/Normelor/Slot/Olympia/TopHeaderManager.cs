/*
 * Keeps the header's balance counter in step with account data. While enabled, it listens to
 * GameManager.OnGetAccountInfo and sets the counter with a delay to NormelorBalance, or to
 * TotalStar when the balance isn't positive. The public methods set the counter directly through
 * SetTo.
 */
using Normelor.Slot.Olympia;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.Olympia {

    public class TopHeaderManager : BSingleton<TopHeaderManager>
    {
        public Button BtnHistory;
        public Button BtnRank;
        public Button BtnSetting;
        public TextNumberHelper TxtNormelorNumber;
        public TextNumberHelper TxtJackpot;

        private void OnEnable()
        {
            // Paired with the unsubscribe in OnDisable, so a disabled header stops receiving
            // account updates.
            GameManager.OnGetAccountInfo += OnGetAccountInfo;
        }

        private void OnDisable()
        {
            GameManager.OnGetAccountInfo -= OnGetAccountInfo;
        }

        private void OnGetAccountInfo()
        {
            // If neither value is positive, the counter is left unchanged.
            if (GameManager.Instance.AccountInfo.NormelorBalance > 0)
            {
                TxtNormelorNumber.StartSetValueWithDelay(GameManager.Instance.AccountInfo.NormelorBalance, 2);
            }
            else if (GameManager.Instance.AccountInfo.TotalStar > 0)
            {
                TxtNormelorNumber.StartSetValueWithDelay(GameManager.Instance.AccountInfo.TotalStar, 2);
            }
        }

        public void ShowUpdateAccountInfo(AccountModel info)
        {
            if (info == null)
                return;
            // For example, NormelorBalance 0 and TotalStar 50 show 50; if both are zero or less,
            // nothing is set.
            var normelor = info.NormelorBalance <= 0 ? info.TotalStar : info.NormelorBalance;
            if (normelor > 0)
            {
                TxtNormelorNumber.SetTo(normelor);
            }
        }

        public void ShowUpdateAccountInfoJoinGame(AccountModel info)
        {
            if (info == null)
                return;
            // info only guards against null. The value comes from GameManager's stored account,
            // with no TotalStar fallback, so a zero balance is set as-is.
            TxtNormelorNumber.SetTo(GameManager.Instance.AccountInfo.NormelorBalance);
        }

        public void SetNormelorNumber(long value)
        {
            TxtNormelorNumber.SetTo(value);
        }
    }
}
