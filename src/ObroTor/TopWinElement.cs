using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    /// <summary>
    /// One row of the top wins: rank, name and prize.
    /// </summary>
    public class TopWinElement : MonoBehaviour
    {
        private Text rankText;
        private Text nameText;
        private Text moneyText;

        public void CreateReference()
        {
            rankText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextRank");
            nameText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextName");
            moneyText = MiniDragonUtils.FindChildByName<Text>(gameObject, "TextMoney");
        }

        public void SetInfo(string rank, string name, string money)
        {
            rankText.text = rank;
            nameText.text = name;
            moneyText.text = money;
        }
    }
}
