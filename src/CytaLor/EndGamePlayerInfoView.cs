using UnityEngine;
using UnityEngine.UI;
namespace CytaLor
{
    /// <summary>
    /// End game player's info.
    /// </summary>
    public class EndGamePlayerInfoView : MonoBehaviour
    {
        /// <summary>
        /// The player's name text.
        /// </summary>
        public Text playerName;

        /// <summary>
        /// The player's point text.
        /// </summary>
        public Text playerPoint;

        /// <summary>
        /// The player's coin text.
        /// </summary>
        public Text playerCoin;

        /// <summary>
        /// Only playerCoin is written. Positive amounts get a "+" prefix, while zero and negative
        /// amounts are shown without one.
        /// </summary>
        public void FillData(long coin)
        {
            if (coin > 0)
            {
                playerCoin.text = "+" + AppUtils.formatMoney4(coin);
            }
            else
            {
                playerCoin.text = AppUtils.formatMoney4(coin);
            }
        }
    }
}
