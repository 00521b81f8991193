/*
 * Renders one row of the lobby leaderboard without a prize column and requests that player's
 * detail when the row is clicked. MappingData stores AccountID and ToursData. The click sends them
 * with page 1 and size 100 and passes the reply to DetailManager.Show. The current player's row is
 * found by account id and tinted yellow.
 */
namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    using Assets.Scripts.Model.Tournament.PokerTournament;
    using UnityEngine;
    using UnityEngine.UI;

    public class PokerLobbyRankingElement : MonoBehaviour
    {
        [HideInInspector]
        public long AccountId;
        [HideInInspector]
        public string TourData;
        public Text TxtRank;
        public Text TxtNickname;
        public Text TxtScore;
        public Image ImgRank;
        public PokerRankingDetailManager DetailManager;
        private void Start()
        {
            this.gameObject.GetComponent<Button>().onClick.AddListener(this.ShowRankingDetail);
        }

        private void ShowRankingDetail()
        {
            BDontDestroySingleton<GameManager>.Instance.Connector.GetChartsDetailPoker(this.AccountId, this.TourData, 1, 100, this.DetailManager.Show);
        }

        public void MappingData(TournamentCharts info)
        {
            this.gameObject.SetActive(true);
            this.AccountId = info.AccountID;
            this.TourData = info.ToursData;
            // Positions 1 to 3 show the rank image, so the yellow tint on the position number is
            // visible only from position 4 down.
            this.ImgRank.gameObject.SetActive(info.Position <= 3);
            this.TxtRank.gameObject.SetActive(info.Position > 3);
            this.TxtRank.text = this.AccountId != BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID ? info.Position.ToString() : "<color=yellow>" + info.Position + "</color>";
            // The nickname gets the same tint whatever the position, since this label is never
            // hidden.
            this.TxtNickname.text = this.AccountId != BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID ? info.Nickname : "<color=yellow>" + info.Nickname + "</color>";
            this.TxtScore.text = info.Score.ToString();
        }
    }
}
