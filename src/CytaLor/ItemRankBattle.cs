/*
 * Fills one battle ranking row and wraps every text in a rich-text color tag when isTop is set.
 * Rows are shaded alternately by index.
 */
using UnityEngine;
using UnityEngine.UI;
namespace CytaLor {
    public class ItemRankBattle : MonoBehaviour
    {

        public Text rank;  
        public Text name;
        public Text winRate;
        public Text profit;
        public Color oneColor;
        public Color twoColor;
        // Use this for initialization

        public void Init(int index, int rankUser,string nickName, long win, long total, long profitUser, bool isTop)
        {
            string objColorF = string.Empty;
            string objColorE = string.Empty;
            if (isTop)
            {
                objColorF = "<color=#EEF426FF>";
                objColorE = "</color>";
            }
            rank.text = objColorF + rankUser + objColorE;
            name.text = objColorF + nickName + objColorE;
            // Shows the raw counts rather than a percentage; 7 and 10 become "7/10".
            winRate.text = objColorF + win + "/" + total + objColorE;
            profit.text = objColorF + AppUtils.formatMoney4(profitUser) + objColorE;
            if (index % 2 == 0)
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
