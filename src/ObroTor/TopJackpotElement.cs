using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    /// <summary>
    /// One row of the top jackpots: time, name, money, the winner's rank and the jackpot type.
    /// </summary>
    public class TopJackpotElement : MonoBehaviour
    {
        private Text timeText;
        private Text nameText;
        private Text moneyText;
        private Text rankText;
        private Text typeText;

        public void CreateReference()
        {
            timeText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextTime");
            nameText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextName");
            moneyText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextMoney");
            rankText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextRank");
            typeText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextType");
        }

        public void SetInfo(string time, string name, string money, int rank, int type)
        {
            timeText.text = time;
            nameText.text = name;
            moneyText.text = money;
            rankText.text = rank.ToString();
            typeText.text = type.ToString();
        }
    }
}
