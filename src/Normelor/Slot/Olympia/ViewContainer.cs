/*
 * Holds the Olympia screen's scene objects, all assigned in the inspector, and switches its play
 * buttons on or off as a group. Spin, line, bet and lobby buttons change together, while quick
 * spin has its own pair of switches. ShowTickets picks room 1's free-ticket balance from the
 * server's list, shows or hides the badge, and returns the count for the caller to keep.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Normelor.Slot.VuongQuocNormelorNew;

namespace Normelor.Slot.Olympia
{
    /// <summary>
    /// The scene's objects of the Olympia screen (Dancing's has the same) and the switching of its play buttons.
    /// </summary>
    public class ViewContainer : MonoBehaviour
    {
        public GameObject Loading;
        public GameObject PanelMask;
        public GameObject PanelVinhdanh;
        public GameObject PanelSetting;
        public GameObject PanelGuide;
        public GameObject PanelStatistic;
        public GameObject PanelAutoSetting;
        public GameObject ImgPlayTry;

        public Text TxtWin;
        public Text TxtMaphien;
        public Text TxtLineNumber;
        public Text TxtVefree;
        public Text TxtVersion;
        public Image ImgVefree;
        public TextNumberHelper TxtPrizeValue;
        public TextValueUpDown TxtBetValue;
        public TextValueUpDown TxtTotalBetValue;
        public TextValueUpDown TxtNumAutoSpin;
        public MessageConfirm PopupNotifyQuit;

        public Button BtnSpin;
        public Button BtnStopAutoSpin;
        public Button BtnLine;
        public ButtonMultiEvent BtnXLineNum;
        public Button BtnBet;
        public Button BtnSanh;
        public Button BtnPlayTry;
        public Button BtnPlayReal;
        public Button BtnSetting;
        public Button BtnGuide;
        public Button BtnHistory;
        public Button BtnStatistic;
        public Button BtnQuickSpin;

        public void EnablePlayButtons()
        {
            SetPlayButtons(true);
        }

        public void DisablePlayButtons()
        {
            SetPlayButtons(false);
        }

        private void SetPlayButtons(bool on)
        {
            // Only these four buttons are switched; BtnQuickSpin is left to QuickSpinOn and
            // QuickSpinOff, and the other buttons stay as they are.
            BtnSpin.interactable = on;
            BtnLine.interactable = on;
            BtnBet.interactable = on;
            BtnSanh.interactable = on;
        }

        /// <summary>Shows room 1's free tickets (a positive balance) on the badge, or hides it; returns how many.</summary>
        public int ShowTickets(IEnumerable<AccountTicket> tickets)
        {
            // Tickets for other rooms are ignored, and the first room-1 entry with a positive
            // balance wins. For example, [{RoomID 2, Balance 5}, {RoomID 1, Balance 3}] shows "+3
            // free" and returns 3, while a room-1 balance of 0 hides the badge and returns 0.
            // FirstOrDefault throws on a null list, so tickets must not be null.
            var ticket = tickets.FirstOrDefault(t => t.RoomID == 1 && t.Balance > 0);
            ImgVefree.gameObject.SetActive(ticket != null);
            TxtVefree.text = ticket == null ? string.Empty : "+" + ticket.Balance + " free";
            return ticket == null ? 0 : ticket.Balance;
        }

        public void QuickSpinOn()
        {
            BtnQuickSpin.interactable = true;
        }

        public void QuickSpinOff()
        {
            BtnQuickSpin.interactable = false;
        }
    }
}
