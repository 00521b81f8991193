using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    /// <summary>
    /// One row of the game history: time, room, amount and description.
    /// </summary>
    public class HistoryGameElement : MonoBehaviour
    {
        private Text timeText;
        private Text roomText;
        private Text amountText;
        private Text descriptionText;

        public void CreateReference()
        {
            timeText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextTime");
            roomText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextRoom");
            amountText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextAmount");
            descriptionText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextDescription");
        }

        public void SetInfo(string time, string room, string amount, string description)
        {
            timeText.text = time;
            roomText.text = room;
            amountText.text = amount;
            descriptionText.text = description;
        }
    }
}
