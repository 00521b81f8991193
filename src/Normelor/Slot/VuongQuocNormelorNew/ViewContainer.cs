/*
 * Holds the VQR New screen's scene objects and switches its play buttons between usable and
 * locked. The spin, auto-spin and stop-auto-spin buttons are toggled one by one, while the lines,
 * back-to-room, trial and real buttons are locked or unlocked as a group, so a spin can lock
 * everything without changing which auto button is showing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    /// <summary>
    /// The scene's objects of the VQR New screen and the switching of its play buttons.
    /// </summary>
    public class ViewContainer : MonoBehaviour
    {
        /// <summary>
        /// Panels and overlays are turned on and off by other managers, for example
        /// PanelSelectLines by the lines button.
        /// </summary>
        public GameObject Loading;
        public GameObject PanelMash;
        public GameObject PanelMashPlayTry;
        public GameObject PanelVinhdanh;
        public GameObject PanelSetting;
        public GameObject PanelSelectLines;
        public GameObject PrizeBg;
        public GameObject ImgPlayTry;

        public Text TxtWin;
        public Text TxtVeFree;
        public Text TxtMaPhien;
        public Text TxtBetValue;
        public Text TxtLineNumber;
        public Text TxtTotalBet;
        public Text TxtNumAutoSpin;
        public Text TxtMessage;
        public TextNumberHelper TxtPrizeValue;

        public Button BtnSpin;
        public Button BtnAutoSpin;
        public Button BtnStopAutoSpin;
        public Button BtnLines;
        public Button BtnSanh;
        public Button BtnBackRoom;
        public Button BtnPlayTry;
        public Button BtnPlayReal;

        public void On_BtnSpin()
        {
            BtnSpin.interactable = true;
        }

        public void Off_BtnSpin()
        {
            BtnSpin.interactable = false;
        }

        /// <summary>
        /// Auto and stop-auto share a place on screen: this shows auto and hides stop, and
        /// On_BtnStopAutoSpin does the reverse.
        /// </summary>
        public void On_BtnAutoSpin()
        {
            BtnStopAutoSpin.gameObject.SetActive(false);
            BtnAutoSpin.gameObject.SetActive(true);
            BtnAutoSpin.interactable = true;
        }

        /// <summary>
        /// Only greys the button out; it stays visible, so the pair's visibility is left as it was.
        /// </summary>
        public void Off_BtnAutoSpin()
        {
            BtnAutoSpin.interactable = false;
        }

        public void On_BtnStopAutoSpin()
        {
            BtnAutoSpin.gameObject.SetActive(false);
            BtnStopAutoSpin.gameObject.SetActive(true);
            BtnStopAutoSpin.interactable = true;
        }

        /// <summary>
        /// Spin and the auto buttons are not included and have their own switches, so callers such
        /// as EnableSpin call all three.
        /// </summary>
        public void EnablePlayButtons()
        {
            BtnLines.interactable = true;
            BtnBackRoom.interactable = true;
            BtnPlayTry.interactable = true;
            BtnPlayReal.interactable = true;
        }

        public void DisablePlayButtons()
        {
            BtnLines.interactable = false;
            BtnBackRoom.interactable = false;
            BtnPlayTry.interactable = false;
            BtnPlayReal.interactable = false;
        }
    }
}
