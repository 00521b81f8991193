/*
 * Fills a top-win row with rank, name and prize, and wraps them in a rich-text color tag when
 * isTop is set. Shading follows the rank rather than a list index, so rank 1 gets twoColor and
 * rank 2 gets oneColor.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;

namespace CytaLor
{
    public class ItemRankTopWin : MonoBehaviour
    {
        public Text rank;
        public Text userName;
        public Text prizeValue;
        public Color oneColor;
        public Color twoColor;
        // Use this for initialization
        public void Init(int rank,  string nickName, long rewardType, bool isTop)
        {
            string objColorF = string.Empty;
            string objColorE = string.Empty;
            if (isTop)
            {
                objColorF = "<color=#EEF426FF>";
                objColorE = "</color>";
            }
            // The parameter rank hides the field, so this. is needed to reach the Text.
            this.rank.text = objColorF + rank + objColorE;
            userName.text = objColorF + nickName + objColorE;
            // The long passed as rewardType is what gets formatted and shown as the prize value.
            prizeValue.text = objColorF + AppUtils.formatMoney4(rewardType) + objColorE;
            if (rank % 2 == 0)
            {
                this.GetComponent<Image>().color = oneColor;
            }
            else
            {
                this.GetComponent<Image>().color = twoColor;
            }

        }
    }
}
