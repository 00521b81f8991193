/*
 * Fills a row of the normal ranking list with user, time, room, amount and a detail label derived
 * from rewardType and isTop. GetRoomName and GetDetail both return localized text. Rows are shaded
 * alternately by index.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;
namespace CytaLor
{
    public class ItemRankNormal : MonoBehaviour
    {

        public Text userName;
        public Text time;
        public Text room;
        public Text win;
        public Text detail;
        public Color oneColor;
        public Color twoColor;
        // Use this for initialization

        public void Init(int index, int roomId, string nickName, long amount, string timeCreate, int rewardType, bool isTop)
        {
            string objColorF = string.Empty;
            string objColorE = string.Empty;
            // Highlighting needs both conditions, so a row with isTop and rewardType 2 stays
            // plain.
            if (isTop && rewardType == 1)
            {
                objColorF = "<color=#EEF426FF>";
                objColorE = "</color>";
            }
            userName.text = objColorF + nickName + objColorE;
            time.text = objColorF + timeCreate + objColorE;
            room.text = objColorF + GetRoomName(roomId) + objColorE;
            win.text = objColorF + AppUtils.formatMoney4(amount) + objColorE;
            // The detail uses the same two inputs, so a highlighted row always shows the
            // TOP_JACKPOT text.
            detail.text = objColorF + GetDetail(rewardType, isTop) + objColorE;
            if (index % 2 == 0)
            {
                this.GetComponent<Image>().color = oneColor;
            }
            else
            {
                this.GetComponent<Image>().color = twoColor;
            }

        }

        /// <summary>
        /// Ids 1 to 3 map to fixed keys, and every other id, including 0 and negatives, maps to
        /// ARENA.
        /// </summary>
        public string GetRoomName(int id)
        {
            string roomName = string.Empty;
            if (id == 1)
            {
                roomName = "FISH_SOLDIER";
            }
            else if (id == 2)
            {
                roomName = "FISH_TYCOON";
            }
            else if (id == 3)
            {
                roomName = "FISH_GOD";
            }
            else
            {
                roomName = "ARENA";
            }
            roomName = LeanLocalization.GetTranslationText(roomName);
            return roomName;
        }

        /// <summary>
        /// isTop with type 1 gives TOP_JACKPOT, type 1 without isTop gives TAKE_JACKPOT, and any
        /// other type gives MINI_GAME whatever isTop is.
        /// </summary>
        public string GetDetail(int type, bool isTop)
        {
            string detail = string.Empty;
            if(isTop && type == 1)
            {
                detail = "TOP_JACKPOT";
            }
            else if (type == 1)
            {
                detail = "TAKE_JACKPOT";
            }
            else
            {
                detail = "MINI_GAME";
            }
            detail = LeanLocalization.GetTranslationText(detail);
            return detail;
        }
    }
}
