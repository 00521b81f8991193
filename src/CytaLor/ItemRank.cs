/*
 * Fills one ranking row. When rewardType is 1, all four texts are wrapped in a rich-text color
 * tag. The room id becomes a localized name through GetRoomName.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;
namespace CytaLor
{
    public class ItemRank : MonoBehaviour
    {

        public Text userName;
        public Text time;
        public Text room;
        public Text win;
        public Color oneColor;
        public Color twoColor;
        // Use this for initialization

        public void Init(int index, string nameStr, string timeStr, long roomStr, long amount, int rewardType)
        {
            string objColorF = string.Empty;
            string objColorE = string.Empty;
            // Any other rewardType leaves both tag strings empty, so the row shows plain text.
            if (rewardType == 1)
            {
                objColorF = "<color=#EEF426FF>";
                objColorE = "</color>";
            }           
            userName.text = objColorF + nameStr + objColorE;
            time.text = objColorF + timeStr + objColorE;
            room.text = objColorF + GetRoomName(roomStr) + objColorE;
            win.text = objColorF + AppUtils.formatMoney4(amount) + objColorE;
            // Even indices get oneColor and odd indices twoColor.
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
        /// Works like ItemHistory's mapping but on long ids; 2 gives FISH_TYCOON, and 0 or 7 give
        /// ARENA.
        /// </summary>
        public string GetRoomName(long id)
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
    }
}
