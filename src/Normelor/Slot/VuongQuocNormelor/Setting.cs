/*
 * Settings panel that toggles sound, the PanelVinhdanh panel and a saved vibrate flag, and offers
 * back-to-lobby, quit and close actions. Each toggle is a pair of On and Off buttons with one of
 * the two visible. Both buttons of a pair call the same handler, which reads whether the On button
 * is active to decide which way to flip. Init runs from Start: it finds the buttons by child name,
 * restores the sound and vibrate pairs from PlayerPrefs, then wires the listeners, so every
 * handler depends on Init having run first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelor
{
    public class Setting : BSingleton<Setting>
    {
        /// <summary>
        /// All of these are filled by Init from named children of this object and stay null until
        /// Start has run.
        /// </summary>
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

        void Init()
        {
            _btnBackLobby = transform.FindChild("BtnBackToLobby").GetComponent<Button>();
            _btnClose = transform.FindChild("BtnClose").GetComponent<Button>();
            _btnSoundOn = transform.FindChild("ButtonSoundON").GetComponent<Button>();
            _btnSoundOff = transform.FindChild("ButtonSoundOFF").GetComponent<Button>();
            _btnNotifyOn = transform.FindChild("ButtonNotifyON").GetComponent<Button>();
            _btnNotifyOff = transform.FindChild("ButtonNotifyOFF").GetComponent<Button>();
            _btnVibrateOn = transform.FindChild("ButtonRungON").GetComponent<Button>();
            _btnVibrateOff = transform.FindChild("ButtonRungOFF").GetComponent<Button>();
            _btnExit = transform.FindChild("BtnThoat").GetComponent<Button>();


            // Any stored value other than exactly "false" shows the On button. Only the buttons
            // are set here; SoundManager is not called.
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

            // Same rule as sound: only a saved "false" opens the panel with the Off button
            // showing.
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

            // Both buttons of a pair share one handler, which works because the handler checks the
            // On button's visibility, not which button was clicked.
            _btnSoundOn.onClick.AddListener(OnClickSound);
            _btnSoundOff.onClick.AddListener(OnClickSound);
            // Notify buttons are not restored from saved prefs here, so they open as laid out in
            // the scene.
            _btnNotifyOn.onClick.AddListener(OnClickNotify);
            _btnNotifyOff.onClick.AddListener(OnClickNotify);

            _btnVibrateOn.onClick.AddListener(OnClickVibrate);
            _btnVibrateOff.onClick.AddListener(OnClickVibrate);

            _btnBackLobby.onClick.AddListener(OnClickBackLobby);
            _btnExit.onClick.AddListener(OnClickExit);
            _btnClose.onClick.AddListener(OnClickClose);
        }

        /// <summary>
        /// Turning off shows the Off button, calls TurnOffSound and saves "false"; turning on does
        /// the reverse and saves "true". Save runs at once so the key Init reads is current on the
        /// next launch.
        /// </summary>
        void OnClickSound()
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
        /// Shows or hides PanelVinhdanh on the slot manager's container together with the button
        /// pair. Nothing is written to PlayerPrefs, so this choice is not kept across sessions.
        /// </summary>
        void OnClickNotify()
        {
            if (_btnNotifyOn.gameObject.activeSelf)
            {
                _btnNotifyOn.gameObject.SetActive(false);
                _btnNotifyOff.gameObject.SetActive(true);
                SlotManager<VuongQuocNormelorManager>.Instance.Container.PanelVinhdanh.SetActive(false);

            }
            else
            {
                _btnNotifyOn.gameObject.SetActive(true);
                _btnNotifyOff.gameObject.SetActive(false);
                SlotManager<VuongQuocNormelorManager>.Instance.Container.PanelVinhdanh.SetActive(true);
            }
        }

        /// <summary>
        /// Flips the vibrate button pair and stores the new state under the key Init reads back.
        /// </summary>
        void OnClickVibrate()
        {
            if (_btnVibrateOn.gameObject.activeSelf)
            {
                _btnVibrateOn.gameObject.SetActive(false);
                _btnVibrateOff.gameObject.SetActive(true);

                // Saves the choice only; nothing in this panel vibrates, and Init reads it back.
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
        /// Delegates to MenuManager's ReturnLobbyConfirm and leaves this panel as it is.
        /// </summary>
        void OnClickBackLobby()
        {
            BSingleton<MenuManager>.Instance.ReturnLobbyConfirm();
        }

        void OnClickExit()
        {
            GameManager.Instance.QuitApp();
        }

        /// <summary>
        /// Only deactivates this object. Start runs once per component, so reopening the panel does
        /// not add the listeners a second time.
        /// </summary>
        public void OnClickClose()
        {
            gameObject.SetActive(false);
        }
    }
}
