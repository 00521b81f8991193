/*
 * Shows one tournament session in the lobby grid and opens the matching panel when it is clicked.
 * MappingData stores the session, fills the time, fee, id, prize fund, status, players/entry and
 * type labels, and registers OnClickRoom on BtnRoom each time it runs. OnClickRoom reads the
 * stored session. If the session has not finished (status -1 or 0), it requests tournament info
 * for normal rooms or VIP room detail for VIP rooms. Otherwise it requests tournament info and
 * shows the results.
 */
namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    using Assets.Scripts.Model.Tournament.PokerTournament;
    using UnityEngine;
    using UnityEngine.UI;

    public class PokerGridRoomElement : MonoBehaviour
    {
        public Button BtnRoom;
        public Text TxtTime;
        public Text TxtFee;
        public Text TxtTour;
        public Text TxtJackpot;
        public Text TxtStatus;
        public Text TxtPlayer;
        public Text TxtType;
        private TournamentSession _session;
        public PokerTourRoomDetail RoomDetail;
        public PokerRoomVipDetail RoomVipDetail;
        public PokerTourResultManager RoomResult;
        public void MappingData(TournamentSession data)
        {
            this._session = data;
            this.gameObject.SetActive(true);
            // Formats as day/month/year and 24-hour time, zero-padded, with a space in place of
            // the history row's dash.
            this.TxtTime.text = this._session.StartTime.ToString("dd/MM/yyyy HH:mm");
            this.TxtFee.text = Utils.NumberGroup(this._session.BetValue);
            this.TxtTour.text = "#" + this._session.TournamentID;
            this.TxtJackpot.text = Utils.NumberGroup(this._session.PrizeFund);
            this.TxtStatus.text = this.ConvertStatus(data.Status);
            // Current players over the entry count, e.g. 12 and 50 give "12/50".
            this.TxtPlayer.text = data.Players + "/" + data.Entry;
            this.TxtType.text = !data.IsVIP ? "Thường" : "Vip";
            Utils.ClickListener(this.BtnRoom, this.OnClickRoom);
        }

        public void OnClickRoom()
        {
            // The status codes match ConvertStatus below: -1 and 0 are still open or running, and
            // 1 and 2 are finished or cancelled.
            if(this._session.Status <= 0)
            {
                if (!this._session.IsVIP)
                {
                    BDontDestroySingleton<GameManager>.Instance.Connector.GetTournamentInfo(
                        this._session.TournamentID,
                        response => { this.RoomDetail.MappingRoomInfo(response); });
                }
                else
                {
                    // VIP rooms use a different request and panel, and
                    // RoomVipDetail.MappingRoomInfo receives the response directly.
                    BDontDestroySingleton<GameManager>.Instance.Connector.GetPokerRoomVipDetail(
                        this._session.TournamentID,
                        this.RoomVipDetail.MappingRoomInfo);
                }
            }
            else
            {
                BDontDestroySingleton<GameManager>.Instance.Connector.GetTournamentInfo(
                        this._session.TournamentID, this.RoomResult.MappingRoomInfo);
            }
            
        }

        /// <summary>
        /// Uses the same code set as PokerGridRoomManager's status filter; unknown codes give an
        /// empty label.
        /// </summary>
        private string ConvertStatus(int status)
        {
            switch(status)
            {
                case -1: return "<color=green>Đang mở đăng ký</color>";
                case 0: return "<color=yellow>Đang chạy</color>";
                case 1: return "<color=red>Đã kết thúc</color>";
                case 2: return "Đã hủy";
                default: return string.Empty;
            }
        }
    }
}
