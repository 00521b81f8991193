/*
 * Runs a settings panel whose sound, notify and vibrate options are each a pair of On/Off buttons,
 * and a click on either button of a pair swaps which one is visible. Start calls Init, which finds
 * the seven buttons by child name, restores the sound and vibrate pairs from PlayerPrefs strings,
 * and then attaches the click handlers. The sound and vibrate toggles save "true" or "false" at
 * once, and sound also calls SoundManager. Notify is not saved; it shows or hides a panel on the
 * OceanManager container.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.Ocean
{
    public class Setting : BSingleton<Setting>
    {
        private Button _btnClose;
        private Button _btnSoundOn;
        private Button _btnSoundOff;
        private Button _btnNotifyOn;
        private Button _btnNotifyOff;
        private Button _btnVibrateOn;
        private Button _btnVibrateOff;

        /// <summary>
        /// Start runs once per component, so hiding and reopening the panel does not run Init again
        /// or add duplicate listeners.
        /// </summary>
        private void Start()
        {
            Init();
        }

        private void Init()
        {
            // FindChild searches only direct children by name; a missing child returns null and
            // GetComponent then throws, so these names must match the hierarchy.
            _btnClose = transform.FindChild("BtnClose").GetComponent<Button>();
            _btnSoundOn = transform.FindChild("ButtonSoundON").GetComponent<Button>();
            _btnSoundOff = transform.FindChild("ButtonSoundOFF").GetComponent<Button>();
            _btnNotifyOn = transform.FindChild("ButtonNotifyON").GetComponent<Button>();
            _btnNotifyOff = transform.FindChild("ButtonNotifyOFF").GetComponent<Button>();
            _btnVibrateOn = transform.FindChild("ButtonRungON").GetComponent<Button>();
            _btnVibrateOff = transform.FindChild("ButtonRungOFF").GetComponent<Button>();

            // Only the exact string "false" means off; a missing key gives an empty string and
            // shows On. Only the buttons change here, and SoundManager is not called.
            if (PlayerPrefs.GetString("PlayerSoundOcean") == "false")
            {
                _btnSoundOn.gameObject.SetActive(false);
                _btnSoundOff.gameObject.SetActive(true);
            }
            else
            {
                _btnSoundOn.gameObject.SetActive(true);
                _btnSoundOff.gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetString("PlayerVibrateOcean") == "false")
            {
                _btnVibrateOn.gameObject.SetActive(false);
                _btnVibrateOff.gameObject.SetActive(true);
            }
            else
            {
                _btnVibrateOn.gameObject.SetActive(true);
                _btnVibrateOff.gameObject.SetActive(false);
            }

            // Each pair shares one handler, which reads the current direction from whichever
            // button is active.
            _btnSoundOn.onClick.AddListener(OnClickSound);
            _btnSoundOff.onClick.AddListener(OnClickSound);

            _btnNotifyOn.onClick.AddListener(OnClickNotify);
            _btnNotifyOff.onClick.AddListener(OnClickNotify);

            _btnVibrateOn.onClick.AddListener(OnClickVibrate);
            _btnVibrateOff.onClick.AddListener(OnClickVibrate);

            _btnClose.onClick.AddListener(OnClickClose);
        }

        private void OnClickSound()
        {
            // Example: with On visible, a click shows Off, turns sound off and stores "false"; the
            // next click reverses all three steps.
            if (_btnSoundOn.gameObject.activeSelf)
            {
                _btnSoundOn.gameObject.SetActive(false);
                _btnSoundOff.gameObject.SetActive(true);
                SoundManager.Instance.TurnOffSound();
                PlayerPrefs.SetString("PlayerSoundOcean", "false");
                PlayerPrefs.Save();
            }
            else
            {
                _btnSoundOn.gameObject.SetActive(true);
                _btnSoundOff.gameObject.SetActive(false);
                SoundManager.Instance.TurnOnSound();
                PlayerPrefs.SetString("PlayerSoundOcean", "true");
                PlayerPrefs.Save();
            }
        }

        private void OnClickNotify()
        {
            // The initial notify pair state comes from the scene, since Init never sets it.
            if (_btnNotifyOn.gameObject.activeSelf)
            {
                _btnNotifyOn.gameObject.SetActive(false);
                _btnNotifyOff.gameObject.SetActive(true);
                SlotManager<OceanManager>.Instance.Container.PanelVinhdanh.SetActive(false);
            }
            else
            {
                _btnNotifyOn.gameObject.SetActive(true);
                _btnNotifyOff.gameObject.SetActive(false);
                SlotManager<OceanManager>.Instance.Container.PanelVinhdanh.SetActive(true);
            }
        }

        private void OnClickVibrate()
        {
            if (_btnVibrateOn.gameObject.activeSelf)
            {
                _btnVibrateOn.gameObject.SetActive(false);
                _btnVibrateOff.gameObject.SetActive(true);
                PlayerPrefs.SetString("PlayerVibrateOcean", "false");
                PlayerPrefs.Save();
            }
            else
            {
                _btnVibrateOn.gameObject.SetActive(true);
                _btnVibrateOff.gameObject.SetActive(false);
                PlayerPrefs.SetString("PlayerVibrateOcean", "true");
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// This only deactivates the GameObject, and the listeners stay attached for the next time
        /// it is shown.
        /// </summary>
        public void OnClickClose()
        {
            gameObject.SetActive(false);
        }
    }
}
