/*
 * Fills one row of a history list with time, room, amount and detail text, and shades alternate
 * rows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Lean;
namespace CytaLor
{
    public class ItemHistory : MonoBehaviour
    {
        public Text time;
        public Text room;
        public Text win;
        public Text detail;
        public Color oneColor;
        public Color twoColor;
        // Use this for initialization

        public void Init(int index, string timeStr, string roomStr, string winStr, string detailStr)
        {
            time.text = timeStr;
            room.text = roomStr;
            detail.text = detailStr;
            // winStr has to be an integer string, because long.Parse throws FormatException on
            // text such as "12.5" or an empty string.
            long amount = long.Parse(winStr);
            win.text = AppUtils.formatMoney4(amount);
            // Indices 0, 2, 4 get oneColor and odd indices get twoColor; this needs an Image on
            // the same GameObject.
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
        /// Maps "1", "2" and "3" to fixed localization keys and anything else to ARENA, then
        /// translates. The Equals match is exact, and a null id throws.
        /// </summary>
        public string GetRoomName(string id)
        {
            string roomName = string.Empty;
            if (id.Equals("1"))
            {
                roomName = "FISH_SOLDIER";
            }
            else if (id.Equals("2"))
            {
                roomName = "FISH_TYCOON";
            }
            else if (id.Equals("3"))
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
