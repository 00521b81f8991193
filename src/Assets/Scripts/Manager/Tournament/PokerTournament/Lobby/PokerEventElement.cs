/*
 * Renders one leaderboard entry of the poker event and, when clicked, asks the server for that
 * player's detail. MappingData stores the entry's AccountID and ToursData so the click can send
 * them along with page 1 and size 100, and the reply goes to DetailManager.Show. The prize text
 * comes from the position and the tab type passed in by the caller.
 */
namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    using Assets.Scripts.Model.Tournament.PokerTournament;
    using UnityEngine;
    using UnityEngine.UI;

    public class PokerEventElement : MonoBehaviour
    {
        /// <summary>
        /// Kept from the last MappingData call and sent with the detail request; the Inspector does
        /// not show it.
        /// </summary>
        [HideInInspector]
        public long AccountId;
        [HideInInspector]
        public string TourData;
        public Text TxtRank;
        public Text TxtNickname;
        public Text TxtScore;
        public Text TxtPrize;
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

        public void MappingData(TournamentCharts info, int type)
        {
            this.gameObject.SetActive(true);
            this.AccountId = info.AccountID;
            this.TourData = info.ToursData;
            // Positions 1 to 3 show the rank image instead of the number.
            this.ImgRank.gameObject.SetActive(info.Position <= 3);
            this.TxtRank.gameObject.SetActive(info.Position > 3);
            // The number is written even when its label is hidden, so the text stays current if
            // the label is shown.
            this.TxtRank.text = info.Position.ToString();
            this.TxtNickname.text = info.Nickname;
            this.TxtScore.text = info.Score.ToString();
            this.TxtPrize.text = this.ConvertPrizeFromRank(info.Position, type);
        }

        /// <summary>
        /// Type 3 is the value PokerEventManager sets for the month tab and type 1 the value for
        /// the day tab; any other type, or a rank outside the listed bands, returns an empty
        /// string. The checks are separate ifs, but the bands don't overlap, so at most one
        /// assignment happens, e.g. rank 7 on type 1 matches only the 7 to 10 band.
        /// </summary>
        private string ConvertPrizeFromRank(int rank, int type)
        {
            var result = string.Empty;
            if (type == 3)
            {
                if (rank == 1)
                    result = "Honda SH 150 ABS";
                if (rank == 2)
                    result = "Iphone 7 plus 128GB";
                if (rank == 3)
                    result = "5.000.000 Normelor";
                if (rank == 4 || rank == 5)
                    result = "2.000.000 Normelor";
                if (rank >= 6 && rank <= 10)
                    result = "1.000.000 Normelor";
            }
            //event ngay
            if (type == 1)
            {
                // Type 1 rewards cover ranks 1 to 20, while type 3 stops at rank 10.
                if (rank == 1)
                    result = "1 vé free 200K + 3 vé free 100K";
                if (rank == 2 || rank == 3)
                    result = "1 vé free 200K + 1 vé free 100K";
                if (rank >= 4 && rank <= 6)
                    result = "1 vé free 100K";
                if (rank >= 7 && rank <= 10)
                    result = "1 vé free 50K";
                if (rank >= 11 && rank <= 20)
                    result = "2 vé free 10K";
            }

            return result;
        }
    }
}
