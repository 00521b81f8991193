/*
 * Drives the settings panel. Init finds its buttons by child name, shows the sound and vibrate
 * toggles according to the saved PlayerPrefs flags, and wires every button. Each setting is a pair
 * of buttons with one visible at a time; a click on either button checks whether the On button is
 * showing and flips both. Sound and vibrate are saved as "true" or "false" strings. The notify
 * toggle only shows or hides PanelVinhdanh and is not saved.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    public class Setting : BSingleton<Setting>
    {
        private Button _btnBackLobby;
        private Button _btnClose;

        private Button _btnSoundOn;
        private Button _btnSoundOff;
        private Button _btnNotifyOn;
        private Button _btnNotifyOff;
        private Button _btnVibrateOn;
        private Button _btnVibrateOff;

        private Button _btnExit;
        // Use this for initialization
        void Start()
        {
            Init();
        }

        private void Init()
        {
            // Init needs child objects with exactly these names under this transform.
            _btnBackLobby = transform.FindChild("BtnBackToLobby").GetComponent<Button>();
            _btnClose = transform.FindChild("BtnClose").GetComponent<Button>();

            _btnSoundOn = transform.FindChild("ButtonSoundON").GetComponent<Button>();
            _btnSoundOff = transform.FindChild("ButtonSoundOFF").GetComponent<Button>();

            _btnNotifyOn = transform.FindChild("ButtonNotifyON").GetComponent<Button>();
            _btnNotifyOff = transform.FindChild("ButtonNotifyOFF").GetComponent<Button>();

            _btnVibrateOn = transform.FindChild("ButtonRungON").GetComponent<Button>();
            _btnVibrateOff = transform.FindChild("ButtonRungOFF").GetComponent<Button>();

            _btnExit = transform.FindChild("BtnThoat").GetComponent<Button>();


            // Any stored value other than "false", including none at all, shows sound as on, and
            // likewise vibrate. The notify pair keeps the visibility set in the scene.
            if (PlayerPrefs.GetString("PlayerSoundVQR") == "false")
            {
                _btnSoundOn.gameObject.SetActive(false);
                _btnSoundOff.gameObject.SetActive(true);
            }
            else
            {
                _btnSoundOn.gameObject.SetActive(true);
                _btnSoundOff.gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetString("PlayerVibrateVQR") == "false")
            {
                _btnVibrateOn.gameObject.SetActive(false);
                _btnVibrateOff.gameObject.SetActive(true);
            }
            else
            {
                _btnVibrateOn.gameObject.SetActive(true);
                _btnVibrateOff.gameObject.SetActive(false);
            }
            // Both buttons of a pair call the same handler, which reads the On button's visibility
            // rather than which button was clicked.
            _btnSoundOn.onClick.AddListener(OnClickSound);
            _btnSoundOff.onClick.AddListener(OnClickSound);
            _btnNotifyOn.onClick.AddListener(OnClickNotify);
            _btnNotifyOff.onClick.AddListener(OnClickNotify);
            _btnVibrateOn.onClick.AddListener(OnClickVibrate);
            _btnVibrateOff.onClick.AddListener(OnClickVibrate);

            _btnBackLobby.onClick.AddListener(OnClickBackLobby);
            _btnExit.onClick.AddListener((OnClickExit));

            _btnClose.onClick.AddListener(OnClickClose);
        }
        /// <summary>
        /// A visible On button means sound is on, so a click turns it off in SoundManager and saves
        /// "false"; otherwise the click turns sound on and saves "true". Save writes the value out
        /// at once instead of waiting for the application to quit.
        /// </summary>
        private void OnClickSound()
        {
            if (_btnSoundOn.gameObject.activeSelf)
            {
                _btnSoundOn.gameObject.SetActive(false);
                _btnSoundOff.gameObject.SetActive(true);
                SoundManager.Instance.TurnOffSound();
                PlayerPrefs.SetString("PlayerSoundVQR", "false");
                PlayerPrefs.Save();
            }
            else
            {
                _btnSoundOn.gameObject.SetActive(true);
                _btnSoundOff.gameObject.SetActive(false);
                SoundManager.Instance.TurnOnSound();
                PlayerPrefs.SetString("PlayerSoundVQR", "true");
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// Changes only the visibility of PanelVinhdanh on the VQRNewManager container. Nothing is
        /// stored, so the next Init keeps the visibility set in the scene.
        /// </summary>
        private void OnClickNotify()
        {
            if (_btnNotifyOn.gameObject.activeSelf)
            {
                _btnNotifyOn.gameObject.SetActive(false);
                _btnNotifyOff.gameObject.SetActive(true);
                SlotManager<VQRNewManager>.Instance.Container.PanelVinhdanh.SetActive(false);
            }
            else
            {
                _btnNotifyOn.gameObject.SetActive(true);
                _btnNotifyOff.gameObject.SetActive(false);
                SlotManager<VQRNewManager>.Instance.Container.PanelVinhdanh.SetActive(true);
            }

        }

        /// <summary>
        /// Changes only the saved flag and the buttons; no vibration call is made here.
        /// </summary>
        private void OnClickVibrate()
        {
            if (_btnVibrateOn.gameObject.activeSelf)
            {
                _btnVibrateOn.gameObject.SetActive(false);
                _btnVibrateOff.gameObject.SetActive(true);
                PlayerPrefs.SetString("PlayerVibrateVQR", "false");
                PlayerPrefs.Save();
            }
            else
            {
                _btnVibrateOn.gameObject.SetActive(true);
                _btnVibrateOff.gameObject.SetActive(false);
                PlayerPrefs.SetString("PlayerVibrateVQR", "true");
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// Asks MenuManager for the return-to-lobby confirmation instead of leaving directly.
        /// </summary>
        private void OnClickBackLobby()
        {
            MenuManager.Instance.ReturnLobbyConfirm();
        }

        private void OnClickExit()
        {
            GameManager.Instance.QuitApp();
        }
        /// <summary>
        /// Hides only this panel; the toggles keep their state for the next time it opens.
        /// </summary>
        public void OnClickClose()
        {
            gameObject.SetActive(false);
        }
    }
}
