/*
 * Shows one tournament notification as a row of six text fields. Init blanks the fields and hides
 * the row. MappData shows the row and fills it with the nickname, the grouped prize, the creation
 * time, the position, a game name looked up from the game id, and a coloured, shortened bet value
 * looked up from the room id.
 */
using Assets.Scripts.Model.Tournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament
{
    public class TourNotifyEntry : MonoBehaviour
    {

        public Text TxtType;
        public Text TxtNickname;
        public Text TxtTime;
        public Text TxtRank;
        public Text TxtRoom;
        public Text TxtPrize;
        public void Init()
        {
            TxtTime.text = string.Empty;
            TxtNickname.text = string.Empty;
            TxtRank.text = string.Empty;
            TxtRoom.text = string.Empty;
            TxtType.text = string.Empty;
            TxtPrize.text = string.Empty;
            gameObject.SetActive(false);
        }

        public void MappData(TourAccountNotify notify)
        {
            gameObject.SetActive(true);
            TxtNickname.text = notify.NickName;
            TxtPrize.text = Utils.NumberGroup(notify.PrizeValue);
            // The "hh" specifier gives the hour on a 12-hour clock, so 14:05 is shown as 02:05.
            TxtTime.text = notify.CreatedTime.ToString("dd/MM/yyyy hh:mm");
            TxtRank.text = notify.Position.ToString();
            TxtType.text = ConvertGameId(notify.GameId);
            TxtRoom.text = "<color=#F912F3FF>" + Utils.NumberShort(ConvertBetValue(notify.RoomId)) + "</color>";
        }

        /// <summary>
        /// Room ids 1, 2 and 3 map to 10000, 50000 and 100000. Any other id, including 0 or a
        /// negative id, gives 0. For example, roomId 2 gives roomId - 1 = 1, which is case 1, so
        /// 50000.
        /// </summary>
        private int ConvertBetValue(long roomId)
        {
            if (roomId >= 1 && roomId <= 3)
            {
                switch (roomId - 1)
                {
                    case 0:
                        return 10000;
                    case 1:
                        return 50000;
                    case 2:
                        return 100000;
                    default:
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// An unknown game id returns an empty string, so the type field stays blank.
        /// </summary>
        private string ConvertGameId(int gameId)
        {
            switch (gameId)
            {
                case 1:
                    return "Vương quốc Normelor";
                case 2:
                    return "Sấm Truyền";
                default:
                    return string.Empty;
            }
        }
    }
}
