/*
 * Fills a tournament result popup: MappingRoomInfo writes the session summary, then asks for up to
 * 500 ranked players and hands them to MappingTopPlayer through a callback. MappingTopPlayer sorts
 * the list and builds eight parallel text columns, one line per player, with the current account
 * highlighted.
 */
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable InconsistentNaming

namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    public class PokerTourResultManager : MonoBehaviour
    {
        #region Variables

        public Text TxtTourId;

        public Text TxtPlayerNum;

        public Text TxtEntry;

        public Text TxtFee;

        public Text TxtStatus;

        public Text TxtFund;

        public Text TxtClo1;

        public Text TxtClo2;

        public Text TxtClo3;

        public Text TxtClo4;

        public Text TxtClo5;

        public Text TxtClo6;

        public Text TxtClo7;

        public Text TxtClo8;

        public Button BtnClose;

        public RectTransform RectResult;

        public ScrollRect ScrollResult;

        private TournamentSession _roomInfo;
        /// <summary>
        /// Holds the last result list received, or null if the request gave none.
        /// </summary>
        private PokerTopPlayer _topPlayer;

        #endregion

        #region Public Methods

        // Use this for initialization
        private void Start()
        {
            BtnClose.onClick.AddListener(() => gameObject.SetActive(false));
        }

        private void OnEnable()
        {
            // Resets the result scroll to the top whenever the popup opens.
            ScrollResult.verticalNormalizedPosition = 1;
        }

        public void MappingRoomInfo(TournamentSession roomInfo)
        {
            _roomInfo = roomInfo;
            // A null session hides the popup and sends no ranking request.
            if (_roomInfo == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            TxtTourId.text = "Giải đấu: #" + _roomInfo.TournamentID;
            TxtPlayerNum.text = "Số người chơi: "+ _roomInfo.Players;
            TxtEntry.text = "Số lượt chơi: " + _roomInfo.Entry;
            // The fund is the fee times the number of entries, the same product the VIP detail
            // popup shows as its jackpot.
            TxtFund.text = Utils.NumberGroup(_roomInfo.PrizeValue * _roomInfo.Entry);
            TxtFee.text = "Phí tham gia: <color=#FF006FFF>" + Utils.NumberGroup(_roomInfo.PrizeValue) + "</color>";
            TxtStatus.text = "Trạng thái: <color=#00FFFFFF>" + ConvertStatus(_roomInfo.Status) + "</color>";
            GameManager.Instance.Connector.GetTopPlayerPoker(_roomInfo.TournamentID, MappingTopPlayer, false, 1, 500);
        }

        /// <summary>
        /// Maps status codes -1 through 2 to display labels; any other code gives an empty label.
        /// </summary>
        string ConvertStatus(int status)
        {
            switch (status)
            {
                case -1:
                    return "Đang mở đăng ký";
                case 0:
                    return "Đang chạy";
                case 1:
                    return "Đã kết thúc";
                case 2:
                    return "Đã hủy";
                default:
                    return string.Empty;
            }
        }

        private void MappingTopPlayer(PokerTopPlayer topPlayer)
        {
            _topPlayer = topPlayer;
            // All columns are cleared before the null check, so a null result leaves the table
            // empty rather than showing the previous tournament.
            TxtClo1.text = string.Empty;
            TxtClo2.text = string.Empty;
            TxtClo3.text = string.Empty;
            TxtClo4.text = string.Empty;
            TxtClo5.text = string.Empty;
            TxtClo6.text = string.Empty;
            TxtClo7.text = string.Empty;
            TxtClo8.text = string.Empty;
            if (_topPlayer == null)
            {
                return;
            }
            // Sort uses the element type's own comparison, so the row order and the numbering
            // below depend on it.
            _topPlayer.Data.Sort();
            if (_topPlayer.Data.Count>12)
            {
                // The content height is 23 per row only for more than twelve rows, e.g. 40 rows
                // give 920.
                RectResult.sizeDelta = new Vector2(964, _topPlayer.Data.Count * 23);
            }
            for (int i = 0; i < _topPlayer.Data.Count; i++)
            {
                // Every column appends one line per player, so row i lines up across all eight
                // texts; only rank and nickname are coloured for the current account.
                TxtClo1.text += _topPlayer.Data[i].AccountID != GameManager.Instance.AccountInfo.AccountID ? (i + 1) + "\n\r" : "<color=yellow>" + (i + 1) + "\n\r</color>";
                TxtClo2.text += _topPlayer.Data[i].AccountID != GameManager.Instance.AccountInfo.AccountID ? _topPlayer.Data[i].Nickname + "\n\r" : "<color=yellow>" +_topPlayer.Data[i].Nickname + "\n\r</color>";
                TxtClo3.text += Utils.NumberGroup(_topPlayer.Data[i].PrizeValue) + "\n\r";
                TxtClo4.text += Utils.NumberGroup(_topPlayer.Data[i].RefundValue) + "\n\r";
                TxtClo5.text += _topPlayer.Data[i].Score + "\n\r";
                TxtClo6.text += Utils.NumberGroup(_topPlayer.Data[i].Chips) + "\n\r";
                TxtClo7.text += _topPlayer.Data[i].LastTime.ToString("dd/MM HH:mm") + "\n\r";
                TxtClo8.text += Utils.NumberGroup(_topPlayer.Data[i].LastChips) + "\n\r";
            }
        }
        #endregion
    }
}
