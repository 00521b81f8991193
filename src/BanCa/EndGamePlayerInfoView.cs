/*
 * Fills one player's end-game coin text, adding a "+" before positive amounts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BanCa
{
    public class EndGamePlayerInfoView : MonoBehaviour
    {
        public Text playerName;
        public Text playerPoint;
        public Text playerCoin;

        public void FillData(long coin)
        {
            if (coin > 0)
            {
                // Zero and negative amounts are shown without a prefix.
                playerCoin.text = "+" + AppUtils.formatMoney4(coin);
            }
            else
            {
                playerCoin.text = AppUtils.formatMoney4(coin);
            }
        }
    }
}
