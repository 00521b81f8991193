using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    /// <summary>
    /// One row of the cash-in or cash-out history: time, amount, balance and description.
    /// </summary>
    public class HistoryCashElement : MonoBehaviour
    {
        private Text timeText;
        private Text amountText;
        private Text balanceText;
        private Text descriptionText;

        public void CreateReference()
        {
            timeText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextTime");
            amountText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextAmount");
            balanceText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextBalance");
            descriptionText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextDescription");
        }

        public void SetInfo(string time, string amount, string balance, string description)
        {
            timeText.text = time;
            amountText.text = amount;
            balanceText.text = balance;
            descriptionText.text = description;
        }
    }
}
