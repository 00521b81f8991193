/*
 * Settings panel with an On/Off button pair for sound, notification and vibrate. The pair's
 * visible button is the current value. Both buttons of a pair call the same handler, which uses
 * the visible button to decide which way to toggle. Sound and vibrate are saved in PlayerPrefs as
 * "true" or "false".
 */
using UnityEngine;
using UnityEngine.UI;
namespace Normelor.Slot.Olympia
{
    public class Setting : BSingleton<Setting>
    {
        Button _btnClose;
        Button _btnSoundOn, _btnSoundOff;
        Button _btnNotifyOn, _btnNotifyOff;
        Button _btnVibrateOn, _btnVibrateOff;


        void Start()
        {
            Init();
        }

        void Init()
        {
            // The panel must have children with exactly these names.
            _btnClose = this.transform.FindChild("BtnClose").GetComponent<Button>();
            _btnSoundOn = this.transform.FindChild("ButtonSoundON").GetComponent<Button>();
            _btnSoundOff = this.transform.FindChild("ButtonSoundOFF").GetComponent<Button>();
            _btnNotifyOn = this.transform.FindChild("ButtonNotifyON").GetComponent<Button>();
            _btnNotifyOff = this.transform.FindChild("ButtonNotifyOFF").GetComponent<Button>();
            _btnVibrateOn = this.transform.FindChild("ButtonRungON").GetComponent<Button>();
            _btnVibrateOff = this.transform.FindChild("ButtonRungOFF").GetComponent<Button>();

            // Only a stored "false" shows Off; any other stored value, or none, shows On. Notify
            // is not read from storage, so its buttons keep their scene state.
            if (PlayerPrefs.GetString("PlayerSoundOLP") == "false")
            {
                _btnSoundOn.gameObject.SetActive(false);
                _btnSoundOff.gameObject.SetActive(true);
            }
            else
            {
                _btnSoundOn.gameObject.SetActive(true);
                _btnSoundOff.gameObject.SetActive(false);
            }

            if (PlayerPrefs.GetString("PlayerVibrateOLP") == "false")
            {
                _btnVibrateOn.gameObject.SetActive(false);
                _btnVibrateOff.gameObject.SetActive(true);
            }
            else
            {
                _btnVibrateOn.gameObject.SetActive(true);
                _btnVibrateOff.gameObject.SetActive(false);
            }

            // Each pair shares one listener. Start runs only once per object, so closing and
            // reopening the panel does not add listeners again.
            _btnSoundOn.onClick.AddListener(OnClickSound);
            _btnSoundOff.onClick.AddListener(OnClickSound);

            _btnNotifyOn.onClick.AddListener(OnClickNotify);
            _btnNotifyOff.onClick.AddListener(OnClickNotify);

            _btnVibrateOn.onClick.AddListener(OnClickVibrate);
            _btnVibrateOff.onClick.AddListener(OnClickVibrate);

            _btnClose.onClick.AddListener(OnClickClose);
        }


        /// <summary>
        /// Which way this toggles depends only on which button is visible, not on SoundManager's
        /// current state.
        /// </summary>
        void OnClickSound()
        {
            // Sound is the only setting that is both applied to the game and saved. Notify is not
            // saved, and vibrate is saved and shown again by Init but not applied.
            if (_btnSoundOn.gameObject.activeSelf)
            {
                _btnSoundOn.gameObject.SetActive(false);
                _btnSoundOff.gameObject.SetActive(true);
                // OffSound(true) mutes the sound. The choice is written to disk at once with
                // PlayerPrefs.Save.
                SoundManager.Instance.OffSound(true);
                PlayerPrefs.SetString("PlayerSoundOLP", "false");
                PlayerPrefs.Save();
            }
            else
            {
                _btnSoundOn.gameObject.SetActive(true);
                _btnSoundOff.gameObject.SetActive(false);
                SoundManager.Instance.OffSound(false);
                PlayerPrefs.SetString("PlayerSoundOLP", "true");
                PlayerPrefs.Save();
            }
        }

        void OnClickNotify()
        {
            // Notify shows or hides the container's PanelVinhdanh panel.
            if (_btnNotifyOn.gameObject.activeSelf)
            {
                _btnNotifyOn.gameObject.SetActive(false);
                _btnNotifyOff.gameObject.SetActive(true);
                SlotManager<OlympiaManager>.Instance.Container.PanelVinhdanh.SetActive(false);
            }
            else
            {
                _btnNotifyOn.gameObject.SetActive(true);
                _btnNotifyOff.gameObject.SetActive(false);
                SlotManager<OlympiaManager>.Instance.Container.PanelVinhdanh.SetActive(true);
            }
        }

        void OnClickVibrate()
        {
            if (_btnVibrateOn.gameObject.activeSelf)
            {
                _btnVibrateOn.gameObject.SetActive(false);
                _btnVibrateOff.gameObject.SetActive(true);
                // Saved at once. The next Init reads it back to choose which button to show.
                PlayerPrefs.SetString("PlayerVibrateOLP", "false");
                PlayerPrefs.Save();
            }
            else
            {
                _btnVibrateOn.gameObject.SetActive(true);
                _btnVibrateOff.gameObject.SetActive(false);
                PlayerPrefs.SetString("PlayerVibrateOLP", "true");
                PlayerPrefs.Save();
            }
        }

        public void OnClickClose()
        {
            // Only hides the panel; its buttons and listeners stay as they were.
            this.gameObject.SetActive(false);
        }
    }
}
