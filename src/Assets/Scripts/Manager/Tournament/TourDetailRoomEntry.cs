/*
 * Fills one row of a tournament ranking list. Init blanks the texts and hides the row; both
 * MapData methods show it with rank, nickname and score, and the detail form adds the prize.
 */
using Assets.Scripts.Model.Tournament;
using Normelor.Slot.Olympia;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament
{

    public class TourDetailRoomEntry : MonoBehaviour
    {
        public Text TxtRank;
        public Text TxtScore;
        public Text TxtNickname;
        public Text TxtPrize;


        public void Init()
        {
            TxtNickname.text = string.Empty;
            TxtRank.text = string.Empty;
            TxtPrize.text = string.Empty;
            TxtScore.text = string.Empty;
            gameObject.SetActive(false);
        }

        public void MapDataView(GameViewModel viewInfo, int retry)
        {
            gameObject.SetActive(true);
            TxtRank.text = viewInfo.Position.ToString();

            // The nickname is shown in yellow only when both the nickname and the retry value
            // match, so the same player's rows with other retry values stay plain.
            TxtNickname.text =
                viewInfo.Nickname == BDontDestroySingleton<GameManager>.Instance.AccountInfo.NickName && retry == viewInfo.Retry
                    ? "<color=yellow>" + viewInfo.Nickname + "</color>"
                    : viewInfo.Nickname;
            TxtScore.text = "<color=#F912F3FF>" + Utils.NumberGroup(viewInfo.TotalScore) + "</color>";
            // The view model carries no prize, so the prize cell is blanked.
            TxtPrize.text = string.Empty;
        }

        public void MapDataDetail(TourGameDetailModel detailInfo, int retry)
        {
            gameObject.SetActive(true);
            TxtRank.text = detailInfo.Position.ToString();
            TxtNickname.text =
                detailInfo.Nickname == BDontDestroySingleton<GameManager>.Instance.AccountInfo.NickName && retry == detailInfo.Retry
                    ? "<color=yellow>" + detailInfo.Nickname + "</color>"
                    : detailInfo.Nickname;
            TxtScore.text = "<color=#F912F3FF>" + Utils.NumberGroup(detailInfo.Score) + "</color>";
            TxtPrize.text = "<color=#F912F3FF>" + Utils.NumberGroup(detailInfo.PrizeValue) + "</color>";
        }
    }
}
