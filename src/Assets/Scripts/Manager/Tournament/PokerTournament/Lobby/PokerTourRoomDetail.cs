/*
 * Shows one poker tournament in a popup. MappingRoomInfo stores the session, sets up the
 * tournament hub for its room, fills the texts and buttons, and restarts a one-second countdown.
 * The register and join buttons act on that stored session, so MappingRoomInfo must first run with
 * a non-null session. Closing hides the popup and resets the hub.
 */
using System.Collections;
using Assets.Scripts.Model.Tournament.PokerTournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    /// <summary>
    /// Popup for a normal tournament: shows the room info and a countdown, registers through the
    /// tournament hub and, within ten minutes of the start, joins the table.
    /// </summary>
    public class PokerTourRoomDetail : MonoBehaviour
    {
        #region Variables

        public Button BtnClose;

        public Button BtnRegister;

        public Button BtnJoinGame;

        public Text TxtTourId;

        public Text TxtStartTime;

        public Text TxtRemainTime;

        public Text TxtFee;

        public Text TxtChipStart;

        public Text TxtJackpot;

        public Text TxtNumPlayer;

        /// <summary>
        /// Keeps the running countdown so that a new MappingRoomInfo can stop it first; otherwise
        /// two coroutines would write TxtRemainTime.
        /// </summary>
        private Coroutine _countDownCo;
        private TournamentSession _roomInfo;

        #endregion

        #region Public Methods

        private void Start()
        {
            BtnClose.onClick.AddListener(ClosePopup);
            BtnRegister.onClick.AddListener(RegisterTour);
            BtnJoinGame.onClick.AddListener(JoinGame);
        }

        private void RegisterTour()
        {
            GameManager.Instance.PokerTourHub.PlayerRegister(_roomInfo.TournamentID);
        }

        private void JoinGame()
        {
            GameManager.Instance.PokerTourHub.FakeSession(_roomInfo.RemainTime, _roomInfo.TournamentID);
            GameManager.Instance.MenuManager.ChooseGame(GameManager.EGame.PokerTournament);
        }

        public void ClosePopup()
        {
            gameObject.SetActive(false);
            GameManager.Instance.PokerTourHub.Reset();
        }

        /// <summary>
        /// Fills the popup and connects the hub of the tournament's room, which registering needs; a
        /// null session hides the popup.
        /// </summary>
        public void MappingRoomInfo(TournamentSession roomInfo)
        {
            _roomInfo = roomInfo;
            if (_roomInfo == null)
            {
                gameObject.SetActive(false);
                return;
            }
            // RoomID is cast straight to ETourType, so room 4 becomes Room4. The hub is set up
            // here, before any register click reaches it.
            GameManager.Instance.PokerTourHub.Init((ETourType)_roomInfo.RoomID, _roomInfo.TournamentID);
            gameObject.SetActive(true);
            TxtTourId.text = "GIẢI ĐẤU (#" + _roomInfo.TournamentID + ")";
            // The hour has no leading zero, unlike the other parts. For example, 9:05 on 3 March
            // reads "9h:05 03/03".
            TxtStartTime.text = _roomInfo.StartTime.Hour + "h:" + _roomInfo.StartTime.ToString("mm") + " " +
                                _roomInfo.StartTime.ToString("dd/MM");
            TxtFee.text = Utils.NumberGroup(_roomInfo.PrizeValue);
            // The jackpot shown is PrizeValue times Entry: a prize of 1000 with 20 entries gives
            // 20000.
            TxtJackpot.text = Utils.NumberGroup(_roomInfo.PrizeValue * _roomInfo.Entry);
            TxtChipStart.text = Utils.NumberGroup(_roomInfo.Chips);
            TxtNumPlayer.text = "Số lượt đăng ký: " + _roomInfo.Entry + "    Số người chơi: " + _roomInfo.Players;
            BtnRegister.gameObject.SetActive(_roomInfo.Available);
            // The join button shows only while the start is under ten minutes away: 599 seconds
            // shows it, but 600 or 0 hides it.
            BtnJoinGame.gameObject.SetActive(_roomInfo.RemainTime > 0 && _roomInfo.RemainTime < 600);
            if (_countDownCo != null)
            {
                StopCoroutine(_countDownCo);
            }
            _countDownCo = StartCoroutine(CountDown(_roomInfo.RemainTime));
        }

        /// <summary>
        /// Shows time, then time-1, and so on down to 1, one step a second, then "00:00:00". A
        /// start of zero or less goes straight to the zeros.
        /// </summary>
        private IEnumerator CountDown(int time)
        {
            while (time > 0)
            {
                TxtRemainTime.text = Utils.SecondToDateTime(time);
                time--;
                yield return new WaitForSeconds(1f);
            }
            TxtRemainTime.text = "00:00:00";
        }

        #endregion
    }
}
