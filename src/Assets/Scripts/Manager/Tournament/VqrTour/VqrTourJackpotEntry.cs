/*
 * Fills one row of the jackpot winners list with the time, nickname, room stake label and grouped
 * prize. Init clears the row, and MapData reads everything, including the room, from the
 * JackpotHistoryTour record.
 */
namespace Assets.Scripts.Manager.Tournament.VqrTour
{
    using Assets.Scripts.Model.Tournament;
    using UnityEngine;
    using UnityEngine.UI;

    public class VqrTourJackpotEntry : MonoBehaviour
    {
        #region Variables
        public Text TxtTime;
        public Text TxtNickname;
        public Text TxtRoom;
        public Text TxtPrize;
        #endregion

        #region Init
        public void Init()
        {
            TxtTime.text = string.Empty; 
            TxtNickname.text = string.Empty ; 
            TxtRoom.text = string.Empty; 
            TxtPrize.text = string.Empty;
        }
        #endregion

        public void MapData(JackpotHistoryTour jackpot)
        {
            // This uses a 12-hour clock with no AM/PM marker, unlike the spin history rows.
            TxtTime.text = jackpot.CreatedTime.ToString("dd/MM/yyy hh:mm");
            TxtRoom.text = ConvertRoom(jackpot.RoomId);
            TxtNickname.text = jackpot.Nickname;
            TxtPrize.text = Utils.NumberGroup(jackpot.PrizeValue);
        }

        /// <summary>
        /// Any room outside the three known stakes shows an empty label.
        /// </summary>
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
