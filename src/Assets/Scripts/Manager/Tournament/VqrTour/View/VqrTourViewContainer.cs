/*
 * Holds the scene references for the tournament slot screen (panels, popups, buttons and text
 * fields) that the view classes reach through a shared container, plus small helpers that switch
 * the spin and auto-spin controls. The spin button and its glow image are always switched
 * together. The auto-spin and stop-auto buttons take turns being visible, so one helper shows one
 * and hides the other. The IE_ helpers are coroutines that wait one second before enabling, and
 * the manager starts them after a spin ends.
 */
using System.Collections;
using Normelor.Slot.VuongQuocNormelor;
using TextValueUpDown = Normelor.Slot.VuongQuocNormelorNew.TextValueUpDown;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.VqrTour.View
{
    public class VqrTourViewContainer : MonoBehaviour
    {

        //===============Container============
		public GameObject PanelNormalPlay;
        public GameObject PanelBonusGame;
        public GameObject PanelMenu;
        public GameObject Loading;
        public GameObject PanelFreeSpin;
        public GameObject PanelStatistic;
        public GameObject PanelNotifyQuit;
        public GameObject PanelSetting;
        public GameObject PanelSelectRoom;
        public GameObject PanelSelectLine;
        public GameObject PanelBangThuong;
        public GameObject ImgPlayTry;
        public GameObject PanelMash;
        public GameObject PanelMashAuto;
        public GameObject PanelMashPlayTry;
		public GameObject PanelVinhdanh;
        public MessageConfirm PopupConfirm;
        public MessageConfirm PopupNotifyQuit;
        //=============Nut bam================
        public Button BtnStartSpin;
        public Image ImgEffectButtonSpin;
        public Button BtnAutoSpin;
        public Button BtnAutoSpinStop;
        public Button BtnJackPot;
        public Button BtnHistory;
        public Button BtnVolumeON;
        public Button BtnVolumeOFF;
        public Button BtnRungON;
        public Button BtnRungOFF;
        public Button BtnNotifyON;
        public Button BtnNotifyOFF;
        public Button BtnThoatRa;
        public Button BtnSanhSetting;
        public Button BtnCloseSetting;
        public Button BtnGuideSetting;
        public Button BtnEndGame;
        public Button BtnLine;
        public Button BtnBet;
        public Button BtnSetting;
        public Button BtnSanh;
        public Button BtnGuide;
        public Button BtnBackRoom;
        public Button BtnComo;
        public Button BtnKeoNgot;
        public Button BtnBiNgo;

        //============Text==========
        public Text TxtVersion;
        public Text TxtMaPhien;
        public TextNumberHelper TxtJackpot;
        public TextNumberHelper TxtPrizeValue;
        public Text TxtWin;
        public Text TxtLineNumber;
        public Text TxtTotalBet;
        public Text TxtBetValue;
        public TextValueUpDown TxtNumAutoSpin;
        public Text TxtFreeSpin;
        public Text TxtAutoSpinCount;
        public TextNumberHelper TxtComoJacPot;
        public TextNumberHelper TxtBiNgoJacPot;
        public TextNumberHelper TxtKeoNgotJacPot;
        public Text TxtComoBetValue;
        public Text TxtKeoNgotBetValue;
        public Text TxtBiNgoBetValue;
		public Text txtVeFree;
        ////////////////////////////////////TOP//////////////////////////////
        public GameObject PanelTopHeader;
        public Text TxtUserName;
        public TextNumberHelper TxtNormelorNumber;
        /// <summary>
        /// Locks only the line and bet buttons. The manager calls this just before it opens the
        /// bonus game.
        /// </summary>
        public void DisablePlayButtons()
        {
            BtnLine.interactable = false;
            BtnBet.interactable = false;
        }

        public void EnablePlayButtons()
        {

        }

        /// <summary>
        /// Makes the spin button clickable and shows its effect image. Off_BtnSpin reverses both.
        /// </summary>
        public void On_BtnSpin()
        {
            BtnStartSpin.interactable = true;
            ImgEffectButtonSpin.gameObject.SetActive(true);
        }

        /// <summary>
        /// Waits one second of scaled game time, then does the same as On_BtnSpin. It must be
        /// started with StartCoroutine to run at all.
        /// </summary>
        public IEnumerator IE_On_BtnSpin()
        {
            yield return new WaitForSeconds(1);
            BtnStartSpin.interactable = true;
            ImgEffectButtonSpin.gameObject.SetActive(true);
        }

        public void Off_BtnSpin()
        {
            BtnStartSpin.interactable = false;
            ImgEffectButtonSpin.gameObject.SetActive(false);
        }

        /// <summary>
        /// Swaps the stop-auto button back out for the auto-spin button. On_BtnStopAutoSpin does
        /// the reverse swap.
        /// </summary>
        public void On_BtnAutoSpin()
        {
            BtnAutoSpin.gameObject.SetActive(true);
            BtnAutoSpin.interactable = true;
            BtnAutoSpinStop.gameObject.SetActive(false);
        }

        public IEnumerator IE_On_BtnAutoSpin()
        {
            yield return new WaitForSeconds(1);
            On_BtnAutoSpin();
        }

        public void On_BtnStopAutoSpin()
        {
            BtnAutoSpin.gameObject.SetActive(false);
            BtnAutoSpinStop.gameObject.SetActive(true);
            BtnAutoSpinStop.interactable = true;
        }

        /// <summary>
        /// This changes only whether the button can be clicked, not whether it is visible. After
        /// StopAutoSpin, the stop button therefore stays shown but dead until IE_On_BtnAutoSpin
        /// swaps the buttons.
        /// </summary>
        public void Off_BtnAutoSpin()
        {
            BtnAutoSpin.interactable = false;
        }

        public void Off_BtnStopAutoSpin()
        {
            BtnAutoSpinStop.interactable = false;
        }
    }
}
