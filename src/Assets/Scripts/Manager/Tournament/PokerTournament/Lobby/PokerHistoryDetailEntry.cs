/*
 * Displays one line of a tournament's final ranking: rank, nickname and prize. Init blanks all
 * three labels, and MapDataDetail fills them from a Ranking entry. The logged-in player's own line
 * is found by nickname and shown in yellow.
 */
namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    using Assets.Scripts.Model.Tournament.PokerTournament;
    using UnityEngine;
    using UnityEngine.UI;

    public class PokerHistoryDetailEntry : MonoBehaviour
    {
        public Text TxtStt;
        public Text TxtNickname;
        public Text TxtChip;
        public void Init()
        {
            this.TxtStt.text = string.Empty;
            this.TxtNickname.text = string.Empty;
            this.TxtChip.text = string.Empty;
        }

        public void MapDataDetail(Ranking detail)
        {
            this.TxtStt.text = detail.Rank.ToString();
            // Compares by nickname rather than account id, so any entry with the same nickname as
            // the current account is highlighted.
            this.TxtNickname.text = detail.Nickname != BDontDestroySingleton<GameManager>.Instance.AccountInfo.NickName ? detail.Nickname : "<color=yellow>" + detail.Nickname + "</color>";
            // The prize is digit-grouped and wrapped in a fixed rich-text colour.
            this.TxtChip.text = "<color=#FF0960FF>" + Utils.NumberGroup(detail.PrizeValue) + "</color>";
        }
    }
}
