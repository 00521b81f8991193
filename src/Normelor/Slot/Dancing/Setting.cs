/*
 * Runs a settings panel with three on/off toggles for sound, notification and vibration. Each
 * toggle is a pair of buttons with one visible, so the visible button is the state. Start runs
 * Init once, which finds the buttons by child name, restores sound and vibration from PlayerPrefs,
 * and wires both buttons of a pair to one handler. Sound and vibration choices are saved; the
 * notification choice lives only in the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.Dancing {
    public class Setting : BSingleton<Setting> {
        Button _btnClose = null;
        Button _btnSoundOn = null;
        Button _btnSoundOff = null;
        Button _btnNotifyOn = null;
        Button _btnNotifyOff = null;
        Button _btnVibrateOn = null;
        Button _btnVibrateOff = null;
        // Use this for initialization
        void Start() {
            Init();
        }
        /// <summary>
        /// Calling GetComponent on the null that FindChild returns for a missing child throws, so
        /// every named child must exist under this object.
        /// </summary>
        void Init() {
            _btnClose = transform.FindChild("BtnClose").GetComponent<Button>();

            _btnSoundOn = transform.FindChild("ButtonSoundON").GetComponent<Button>();
            _btnSoundOff = transform.FindChild("ButtonSoundOFF").GetComponent<Button>();

            _btnNotifyOn = transform.FindChild("ButtonNotifyON").GetComponent<Button>();
            _btnNotifyOff = transform.FindChild("ButtonNotifyOFF").GetComponent<Button>();

            _btnVibrateOn = transform.FindChild("ButtonRungON").GetComponent<Button>();
            _btnVibrateOff = transform.FindChild("ButtonRungOFF").GetComponent<Button>();
            // Only the exact stored string "false" shows the off button, so a key never saved
            // starts sound as on.
            if(PlayerPrefs.GetString("PlayerSoundDC") == "false") {
                _btnSoundOn.gameObject.SetActive(false);
                _btnSoundOff.gameObject.SetActive(true);
            } else {
                _btnSoundOn.gameObject.SetActive(true);
                _btnSoundOff.gameObject.SetActive(false);
            }

            if(PlayerPrefs.GetString("PlayerVibrateDC") == "false") {
                _btnVibrateOn.gameObject.SetActive(false);
                _btnVibrateOff.gameObject.SetActive(true);
            } else {
                _btnVibrateOn.gameObject.SetActive(true);
                _btnVibrateOff.gameObject.SetActive(false);
            }

            // Both buttons of a pair share one handler that reads the state from the On button;
            // running Init again would add each listener twice, and a click would then toggle
            // twice.
            _btnSoundOn.onClick.AddListener(OnClickSound);
            _btnSoundOff.onClick.AddListener(OnClickSound);

            _btnNotifyOn.onClick.AddListener(OnClickNotify);
            _btnNotifyOff.onClick.AddListener(OnClickNotify);

            _btnVibrateOn.onClick.AddListener(OnClickVibrate);
            _btnVibrateOff.onClick.AddListener(OnClickVibrate);

            _btnClose.onClick.AddListener(OnClickClose);
        }
        void OnClickSound() {
            // Switching off calls OffSound(true) and stores "false", the value Init checks;
            // switching on does the reverse, and Save writes at once rather than at application
            // quit.
            if(_btnSoundOn.gameObject.activeSelf) {
                _btnSoundOn.gameObject.SetActive(false);
                _btnSoundOff.gameObject.SetActive(true);
                SoundManager.Instance.OffSound(true);
                PlayerPrefs.SetString("PlayerSoundDC", "false");
                PlayerPrefs.Save();
            } else {
                _btnSoundOn.gameObject.SetActive(true);
                _btnSoundOff.gameObject.SetActive(false);
                SoundManager.Instance.OffSound(false);
                PlayerPrefs.SetString("PlayerSoundDC", "true");
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// Shows or hides the container's PanelVinhdanh without saving, so after a reload this pair
        /// shows as laid out in the scene.
        /// </summary>
        void OnClickNotify() {
            if(_btnNotifyOn.gameObject.activeSelf) {
                _btnNotifyOn.gameObject.SetActive(false);
                _btnNotifyOff.gameObject.SetActive(true);
                SlotManager<DancingManager>.Instance.Container.PanelVinhdanh.SetActive(false);
            } else {
                _btnNotifyOn.gameObject.SetActive(true);
                _btnNotifyOff.gameObject.SetActive(false);
                SlotManager<DancingManager>.Instance.Container.PanelVinhdanh.SetActive(true);
            }
        }

        void OnClickVibrate() {
            if(_btnVibrateOn.gameObject.activeSelf) {
                _btnVibrateOn.gameObject.SetActive(false);
                _btnVibrateOff.gameObject.SetActive(true);
                // The vibration choice is saved here, and Init reads it back to show the buttons.
                PlayerPrefs.SetString("PlayerVibrateDC", "false");
                PlayerPrefs.Save();
            } else {
                _btnVibrateOn.gameObject.SetActive(true);
                _btnVibrateOff.gameObject.SetActive(false);
                PlayerPrefs.SetString("PlayerVibrateDC", "true");
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// Unity runs Start once per component, so showing the panel again keeps the listeners it
        /// already has.
        /// </summary>
        public void OnClickClose() {
            gameObject.SetActive(false);
        }
    }
}
