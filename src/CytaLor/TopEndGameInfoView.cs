/*
 * Shows an end-of-game coin result: a positive amount gets a leading plus sign and the win image,
 * while zero or a negative amount shows without either.
 */
namespace CytaLor
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TopEndGameInfoView : MonoBehaviour
    {
        public GameObject winImg;
        public Text playerCoin;
        public void FillDataTopEndGame(long coin)
        {
            if (coin > 0)
            {
                playerCoin.text = "+" + AppUtils.formatMoney4(coin);
                winImg.SetActive(true);
            }
            else
            {
                playerCoin.text = AppUtils.formatMoney4(coin);
                winImg.SetActive(false);
            }
        }
    }
}
