/*
 * Fills one row of the jackpot history table with time, player nickname, room label and prize from
 * a jackpot record.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Model.Tournament;

namespace Assets.Scripts.Manager.Tournament.StTour
{
    public class TourStJackpotEntry : MonoBehaviour
    {
        public Text TxtTime;
        public Text TxtNickname;
        public Text TxtRoom;
        public Text TxtPrize;


        /// <summary>
        /// Blanks the row so unused rows on a page stay empty.
        /// </summary>
        public void Init()
        {
            TxtTime.text = string.Empty;
            TxtNickname.text = string.Empty;
            TxtRoom.text = string.Empty;
            TxtPrize.text = string.Empty;
        }

        public void MapData(JackpotHistoryTour jackpot)
        {
            // Uses a 12-hour clock without an AM/PM marker.
            TxtTime.text = jackpot.CreatedTime.ToString("dd/MM/yyy hh:mm");
            // Unlike the in-game history, the room comes from the record's own RoomId.
            TxtRoom.text = ConvertRoom(jackpot.RoomId);
            TxtNickname.text = jackpot.Nickname;
            TxtPrize.text = jackpot.PrizeValue.ToString().NumberGroup();
        }

        private string ConvertRoom(ETourType roomId)
        {
            switch (roomId)
            {
                case ETourType.Room1:
                    return "10.000";
                case ETourType.Room2:
                    return "50.000";
                case ETourType.Room3:
                    return "100.000";
                default:
                    return string.Empty;
            }
        }
    }
}
