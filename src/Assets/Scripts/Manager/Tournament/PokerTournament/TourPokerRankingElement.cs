/*
 * One row of the ranking panel. It shows a highlight, avatar, name and prize, plus a rank number
 * only when the row has a rank label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament
{
    public class TourPokerRankingElement : MonoBehaviour
    {
        public Image ImgBlur;
        public Image ImgAvartar;
        public Text TxtNickName;
        public Text TxtPrize;
        public Text TxtRank;

        public void MappingRanking(bool isBlur, string nickName, int avt, long prize, int rank = 1)
        {
            ImgBlur.gameObject.SetActive(isBlur);
            ImgAvartar.sprite = avt >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count
                ? BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0]
                : BDontDestroySingleton<GameManager>.Instance.AvatarSprites[avt];
            TxtNickName.text = nickName;
            TxtPrize.text = Utils.NumberGroup(prize);

            // Rows without a rank text skip this step. The default rank of 1 applies when no rank
            // is passed.
            if (TxtRank)
            {
                TxtRank.text = rank.ToString();
            }
        }
    }
}
