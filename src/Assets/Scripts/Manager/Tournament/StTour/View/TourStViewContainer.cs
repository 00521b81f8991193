/*
 * Holds inspector-assigned references to the tournament slot's panels, popups, buttons and text
 * fields, so views such as TourStSpinView reach UI elements through one object. Its methods only
 * set button interactability and switch the two quick-spin buttons.
 */
using Normelor.Slot.Olympia;
using TextValueUpDown = Normelor.Slot.VuongQuocNormelorNew.TextValueUpDown;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.StTour.View
{
    public class TourStViewContainer : MonoBehaviour
    {
        public GameObject PanelNormalPlay;

        public GameObject PanelBonusGame;

        public GameObject PanelX2Game;

        public GameObject PanelGuide;

        public GameObject Loading;

        public GameObject PanelFreeSpin;

        public GameObject PanelStatistic;

        public GameObject PanelSetting;

        public GameObject PanelMask;

        public GameObject PanelAutoSetting;

        public GameObject PanelVinhdanh;

        public MessageConfirm PopupConfirm;

        public MessageConfirm PopupNotifyQuit;

        public Button BtnStartSpin;
        public Button BtnStopSpin;
        public Button BtnQuickSpinOn;
        public Button BtnQuickSpinOff;
        public Button BtnHistory;
        public Button BtnStatistic;
        public Button BtnSoundOn;
        public Button BtnSoundOff;
        public Button BtnVibrateOn;
        public Button BtnVibrateOff;
        public Button BtnNotifyOn;
        public Button BtnNotifyOff;
        public Button BtnX2;
        public Button BtnLine;
        public Button BtnBet;
        public Button BtnGuide;
        public Button BtnSetting;
        public Button BtnSanh;
        public Button BtnEndGame;
        public Text TxtVersion;
        public Text TxtMaphien;
        public TextNumberHelper TxtJackpot;
        /// <summary>
        /// HidePrizeValues in the spin view moves this text back to its fixed position and clears
        /// it.
        /// </summary>
        public TextNumberHelper TxtPrizeValue;
        /// <summary>
        /// On a big win or jackpot, the spin view fills this with the player's total score as a
        /// grouped number.
        /// </summary>
        public Text TxtWin;
        public Text TxtLineNumber;
        public TextValueUpDown TxtBetValue;
        public TextValueUpDown TxtTotalBetValue;
        public TextValueUpDown TxtNumAutoSpin;
        public Text TxtFreeSpin;
        public Text TxtVefree;
        public TextNumberHelper TxtNormelorNumber;

        public ButtonMultiEvent BtnXLineNum;
        public ButtonMultiEvent BtnXSpin;

        public Image ImgPlayTry;
        public Image ImgVefree;

        /// <summary>
        /// Called at the start of a spin so start, line, bet and X2 cannot be pressed while the
        /// reels turn.
        /// </summary>
        public void DisablePlayButtons()
        {
            BtnStartSpin.interactable = false;
            BtnLine.interactable = false;
            BtnBet.interactable = false;
            BtnX2.interactable = false;
        }

        /// <summary>
        /// Only start and X2 become interactable again; line and bet are set non-interactable here
        /// as well.
        /// </summary>
        public void EnablePlayButtons()
        {
            BtnStartSpin.interactable = true;
            BtnLine.interactable = false;
            BtnBet.interactable = false;
            BtnX2.interactable = true;
        }

        /// <summary>
        /// The quick-spin pair is switched so only one button is visible at a time; here the On
        /// button is shown and clickable.
        /// </summary>
        public void QuickSpinOn()
        {
            BtnQuickSpinOn.gameObject.SetActive(true);
            BtnQuickSpinOn.interactable = true;
            BtnQuickSpinOff.gameObject.SetActive(false);
        }

        public void QuickSpinOff()
        {
            BtnQuickSpinOn.gameObject.SetActive(false);
            BtnQuickSpinOff.gameObject.SetActive(true);
            BtnQuickSpinOff.interactable = true;
        }

        /// <summary>
        /// Shows the Off button but leaves it non-interactable, so the quick-spin state is visible
        /// but cannot be toggled.
        /// </summary>
        public void QuickSpinDisable()
        {
            BtnQuickSpinOn.gameObject.SetActive(false);
            BtnQuickSpinOff.gameObject.SetActive(true);
            BtnQuickSpinOff.interactable = false;
        }
    }
}
