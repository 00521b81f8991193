/*
 * Fills one row of the tournament jackpot history. Init blanks and hides the row, and MapData
 * shows it, turning the enum fields into display text. Room ids map to fixed bet values shown in
 * short number form, while mode and game map to labels; an unknown value shows as 0 or an empty
 * string.
 */
using Assets.Scripts.Model.Tournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament
{

    public class TourJackpotNotifyEntry : MonoBehaviour
    {
        public Text TxtType;
        public Text TxtNickname;
        public Text TxtTime;
        public Text TxtMode;
        public Text TxtRoom;
        public Text TxtPrize;


        public void Init()
        {
            TxtTime.text = string.Empty;
            TxtNickname.text = string.Empty;
            TxtMode.text = string.Empty;
            TxtRoom.text = string.Empty;
            TxtType.text = string.Empty;
            TxtPrize.text = string.Empty;
            gameObject.SetActive(false);
        }

        public void MapData(JackpotHistoryTour jackpot)
        {
            gameObject.SetActive(true);
            TxtNickname.text = jackpot.Nickname;
            TxtPrize.text = Utils.NumberGroup(jackpot.PrizeValue);
            // Day, month and year order, with two-digit day and month.
            TxtTime.text = jackpot.CreatedTime.ToString("dd/MM/yyyy hh:mm");
            TxtMode.text = ConvertMode(jackpot.Mode);
            TxtType.text = ConvertGameId(jackpot.GameId);
            TxtRoom.text = "<color=#F912F3FF>" + Utils.NumberShort(ConvertBetValue(jackpot.RoomId)) + "</color>";
        }

        /// <summary>
        /// Room1 to Room3 give 10000, 50000 and 100000, the same figures as the fees on the
        /// join-room cards; any other room gives 0.
        /// </summary>
        private int ConvertBetValue(ETourType roomId)
        {
            switch (roomId)
            {
                case ETourType.Room1:
                    return 10000;
                case ETourType.Room2:
                    return 50000;
                case ETourType.Room3:
                    return 100000;
                default:
                    return 0;
            }
        }

        private string ConvertMode(ETourMode mode)
        {
            switch (mode)
            {
                case ETourMode.Player10:
                    return "10 người";
                case ETourMode.MultiPlayer:
                    return "Nhiều người";
                default:
                    return string.Empty;
            }
        }

        private string ConvertGameId(ETourGame gameId)
        {
            switch (gameId)
            {
                case ETourGame.Vqr:
                    return "Vương quốc Normelor";
                case ETourGame.St:
                    return "Sấm Truyền";
                default:
                    return string.Empty;
            }
        }
    }
}
