/*
 * Shows one row of the player's tournament history and, when the row is clicked, fetches that
 * tournament's info and passes it to one of two panels. MappingData fills the labels and stores
 * the record. Start wires the Button on the same GameObject to OnShowInfo, which reads that stored
 * record, so MappingData must run before the first click. The record's Status picks the panel: -1
 * or 0 go to RoomDetail, and 1 or higher go to RoomResult.
 */
namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    using Assets.Scripts.Model.Tournament.PokerTournament;
    using UnityEngine;
    using UnityEngine.UI;

    public class PokerAchievementElement : MonoBehaviour
    {
        public Text TxtTourId;
        public Text TxtFee;
        public Text TxtTime;
        public Text TxtRank;
        public Text TxtPrize;
        public Text TxtStatus;
        public PokerTourRoomDetail RoomDetail;
        public PokerTourResultManager RoomResult;
        private PokerHistoryDetail _tournamentDetail;
        private void Start()
        {
            this.gameObject.GetComponent<Button>().onClick.AddListener(this.OnShowInfo);
        }

        public void MappingData(PokerHistoryDetail data)
        {
            this.gameObject.SetActive(true);
            this._tournamentDetail = data;
            this.TxtTourId.text = "#" + data.TournamentId;
            this.TxtFee.text = Utils.NumberGroup(data.BetValue);
            // The format gives day/month/year, a dash, then the 24-hour time, with every part
            // zero-padded.
            this.TxtTime.text = data.StartTime.ToString("dd/MM/yyyy-HH:mm");
            // Shows the finishing rank over the entry count, e.g. Rank 3 and Entry 50 give "3/50".
            this.TxtRank.text = data.Rank + "/" + data.Entry;
            this.TxtPrize.text = Utils.NumberGroup(data.PrizeValue);
            this.TxtStatus.text = this.ConvertStatus(data.Status);
        }

        public void OnShowInfo()
        {
            // Status -1 and 0 are the codes that ConvertStatus labels as registered and
            // enter-table, so these open the room detail; finished or cancelled codes open the
            // result view.
            if (this._tournamentDetail.Status <= 0)
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetTournamentInfo(this._tournamentDetail.TournamentId, response =>
                {
                    this.RoomDetail.MappingRoomInfo(response);
                });
            }
            else
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetTournamentInfo(this._tournamentDetail.TournamentId, this.RoomResult.MappingRoomInfo);
            }
        }

        /// <summary>
        /// Unity rich-text color tags colour the label; any code outside -1..2 leaves the status
        /// cell blank.
        /// </summary>
        private string ConvertStatus(int status)
        {
            switch (status)
            {
                case -1: return "<color=green>Đã đăng ký</color>";
                case 0: return "Vào bàn";
                case 1: return "<color=yellow>Chi tiết</color>";
                case 2: return "<color=red>Huỷ phiên</color>";
                default: return string.Empty;
            }
        }
    }
}
