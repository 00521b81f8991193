/*
 * Sets up the tournament slot's menu and settings. Start loads the sound and vibration preferences
 * from PlayerPrefs and shows the matching on/off buttons. It then wires each menu button to a
 * handler, stops the reels at once and clears leftover effects and win lines. The toggle handlers
 * swap which button of each pair is active, and for sound and vibration they save "true" or
 * "false" under the same keys. The visible button is therefore the live setting. The quit paths go
 * through PopupNotifyQuit, and both end by hiding the tournament canvas and restarting
 * GameManager.
 */
using System;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager;
using Normelor.Slot.Olympia;
using SoundManager = Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager.SoundManager;
using UnityEngine;

namespace Assets.Scripts.Manager.Tournament.StTour.Manager
{
    public class TourStMenuManager : MonoBehaviour
    {
        /// <summary>
        /// Start writes the literal 25 to TxtLineNumber rather than reading this field.
        /// </summary>
        [HideInInspector]
        public int LineNumber = 25;
        [HideInInspector]
        public long NormelorNumberTrial = 0;
        /// <summary>
        /// Set to 50 by SetFixedAutoSpinTime or to a positive custom count by
        /// SetCustomAutoSpinTime; nothing in this class counts it down.
        /// </summary>
        [HideInInspector]
        public int AutoSpinTime = 0;
        /// <summary>
        /// KeySound and KeyVibrate hold the raw strings loaded in Start; the toggle handlers save
        /// new values to PlayerPrefs without updating these fields.
        /// </summary>
        [HideInInspector]
        public string KeySound;
        [HideInInspector]
        public string KeyVibrate;

        /// <summary>
        /// Static, so the value is shared across instances and outlives this object; ReturnLobby
        /// and EndGame both set it back to true.
        /// </summary>
        [HideInInspector]
        public static bool IsPlayReal = true;
        /// <summary>
        /// Activated and filled by the history and statistic button listeners added in Start.
        /// </summary>
        public TourStStatisticManager StatisticManager;

        private static TourStMenuManager _instance;

        public static TourStMenuManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<TourStMenuManager>();
                }

                return _instance;
            }
        }

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else if (this != _instance)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Only the exact string "false" turns a setting off; a missing key or any other value
        /// leaves sound and vibration on.
        /// </summary>
        private void Start()
        {
            // Failures while loading preferences are only logged, so the button wiring below still
            // runs.
            try
            {
                KeySound = PlayerPrefs.GetString("PlayerSoundST");
                KeyVibrate = PlayerPrefs.GetString("PlayerVibrateST");

                if (KeySound == "false")
                {
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOn.gameObject.SetActive(false);
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOff.gameObject.SetActive(true);
                    SoundManager.Instance.OffSound(true);
                }
                else
                {
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOn.gameObject.SetActive(true);
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOff.gameObject.SetActive(false);
                    SoundManager.Instance.OffSound(false);
                }

                if (KeyVibrate == "false")
                {
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOn.gameObject.SetActive(false);
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOff.gameObject.SetActive(true);
                }
                else
                {
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOn.gameObject.SetActive(true);
                    SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOff.gameObject.SetActive(false);
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }

            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtLineNumber.text = 25 + string.Empty;
            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtVersion.text = "v" + Application.version;

            // Both buttons of each on/off pair share one handler, which picks the direction from
            // whichever button is active.
            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSanh, ReturnLobbyConfirm);
            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSetting, Show_Hide_Setting);
            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnGuide, ShowHideGuide);

            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOn, On_Off_Sound);
            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOff, On_Off_Sound);
            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOn, On_Off_Vibration);
            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOff, On_Off_Vibration);
            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnNotifyOn, On_Off_Notify);
            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnNotifyOff, On_Off_Notify);

            Utils.ClickListener(SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnEndGame, OnClickBtnBack);
            
            // Resets the reels to their resting objects before the play buttons are enabled and
            // effects are cleared.
            TourStSpinManager.Instance.StopSpinImediate();

            SlotManager<TourSamTruyenManager>.Instance.Views.container.EnablePlayButtons();
            HideAllEffect();
            SlotManager<TourSamTruyenManager>.Instance.Views.spinView.StopShowLineWin();

            
            // Each click activates the statistics object first, then selects which list it shows:
            // game history here, jackpot history below.
            SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnHistory.onClick.AddListener(() =>
            {
                StatisticManager.gameObject.SetActive(true);
                StatisticManager.ShowHistoryIngame();
            });

            SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnStatistic.onClick.AddListener(() =>
            {
                StatisticManager.gameObject.SetActive(true);
                StatisticManager.ShowJackpotHistory();
            });
        }

        public void SetFixedAutoSpinTime()
        {
            AutoSpinTime = 50;
        }

        /// <summary>
        /// A count of zero or less is ignored, leaving AutoSpinTime and the counter label
        /// unchanged; a positive count also shows TxtNumAutoSpin with that number.
        /// </summary>
        public void SetCustomAutoSpinTime(int times)
        {
            if (times > 0)
            {
                AutoSpinTime = times;
                SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtNumAutoSpin.gameObject.SetActive(true);
                SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtNumAutoSpin.setCustomValue(times.ToString());
            }
        }

        /// <summary>
        /// RegLeaveRoom(true) is sent before the popup opens. Confirming runs EndGame, while
        /// cancelling runs ResumeGame, which sends RegLeaveRoom(false). The message includes the
        /// current TxtWin text as the score.
        /// </summary>
        public void OnClickBtnBack()
        {
            SlotManager<TourSamTruyenManager>.Instance.Hub.RegLeaveRoom(true);

            SlotManager<TourSamTruyenManager>.Instance.Views.container.PopupNotifyQuit.Show("Bạn muốn kết thúc phiên chơi?\n Điểm hiện tại của bạn: " + SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtWin.text + "\n Nếu kết thúc bạn sẽ không thể tiếp tục giải đấu.", EndGame, ResumeGame);
        }

        private void ResumeGame()
        {
            SlotManager<TourSamTruyenManager>.Instance.Hub.RegLeaveRoom(false);
        }

        /// <summary>
        /// Re-applies curIndex through setValue so the total bet display redraws at its current
        /// index.
        /// </summary>
        private void ChangeTotalBetValue()
        {
            var tmp = SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtTotalBetValue.values;
            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtTotalBetValue.values = tmp;
            SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtTotalBetValue.setValue(SlotManager<TourSamTruyenManager>.Instance.Views.container.TxtTotalBetValue.curIndex);
        }

        public int GetBetValue()

        {
            return 0;
        }

        /// <summary>
        /// Unlike OnClickBtnBack, no cancel callback is passed and no hub request is sent before
        /// confirmation.
        /// </summary>
        public void ReturnLobbyConfirm()
        {
            SlotManager<TourSamTruyenManager>.Instance.Views.container.PopupNotifyQuit.Show("Bạn có chắc muốn quay về sảnh?", ReturnLobby, null);
        }

        /// <summary>
        /// Resets the hub without calling LeaveRoom, whereas EndGame leaves the room first; both
        /// hide effects before switching off the canvas.
        /// </summary>
        public void ReturnLobby()
        {
            HideAllEffect();
            IsPlayReal = true;
            SlotManager<TourSamTruyenManager>.Instance.Hub.Reset();
            SlotTournamentManager.Instance.TourStCanvas.gameObject.SetActive(false);
            GameManager.Instance.RestartGame();
        }

        /// <summary>
        /// LeaveRoom runs before Reset, so the room is left while the hub state is still intact.
        /// </summary>
        public void EndGame()
        {
            HideAllEffect();
            IsPlayReal = true;
            SlotManager<TourSamTruyenManager>.Instance.Hub.LeaveRoom();
            SlotManager<TourSamTruyenManager>.Instance.Hub.Reset();
            SlotTournamentManager.Instance.TourStCanvas.gameObject.SetActive(false);
            GameManager.Instance.RestartGame();
        }

        public void Show_Hide_Setting()
        {
            if (SlotManager<TourSamTruyenManager>.Instance.Views.container.PanelSetting.activeSelf)
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.PanelSetting.SetActive(false);
            }
            else
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.PanelSetting.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the big win, jackpot, bonus and free spin panels and stops the win-line display.
        /// </summary>
        public void HideAllEffect()
        {
            TourStEffectManager.Instance.Hide_Bigwin();
            TourStEffectManager.Instance.Hide_Jackpot();
            TourStEffectManager.Instance.Hide_Bonus();
            TourStEffectManager.Instance.Hide_Freespin();
            SlotManager<TourSamTruyenManager>.Instance.Views.spinView.StopShowLineWin();
        }

        /// <summary>
        /// If BtnSoundOn is showing, sound is turned off, the off button is shown and "false" is
        /// saved; otherwise the reverse happens and "true" is saved.
        /// </summary>
        public void On_Off_Sound()
        {
            if (SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOn.gameObject.activeSelf)
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOn.gameObject.SetActive(false);
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOff.gameObject.SetActive(true);

                SoundManager.Instance.OffSound(true);
                PlayerPrefs.SetString("PlayerSoundST", "false");
            }
            else
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOn.gameObject.SetActive(true);
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnSoundOff.gameObject.SetActive(false);

                SoundManager.Instance.OffSound(false);
                PlayerPrefs.SetString("PlayerSoundST", "true");
            }
        }

        /// <summary>
        /// Only swaps the buttons and saves the preference; vibration itself is decided when an
        /// effect plays, in TourStEffectManager.ActionVibrate.
        /// </summary>
        public void On_Off_Vibration()
        {
            if (SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOn.gameObject.activeSelf)
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOn.gameObject.SetActive(false);
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOff.gameObject.SetActive(true);

                PlayerPrefs.SetString("PlayerVibrateST", "false");
            }
            else
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOn.gameObject.SetActive(true);
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnVibrateOff.gameObject.SetActive(false);

                PlayerPrefs.SetString("PlayerVibrateST", "true");
            }
        }

        /// <summary>
        /// Only swaps the two buttons; nothing is saved, and Start does not set their initial
        /// state.
        /// </summary>
        public void On_Off_Notify()
        {
            if (SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnNotifyOn.gameObject.activeSelf)
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnNotifyOn.gameObject.SetActive(false);
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnNotifyOff.gameObject.SetActive(true);
            }
            else
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnNotifyOn.gameObject.SetActive(true);
                SlotManager<TourSamTruyenManager>.Instance.Views.container.BtnNotifyOff.gameObject.SetActive(false);
            }
        }

        public void ShowHideGuide()
        {
            if (SlotManager<TourSamTruyenManager>.Instance.Views.container.PanelGuide.activeSelf)
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.PanelGuide.SetActive(false);
            }
            else
            {
                SlotManager<TourSamTruyenManager>.Instance.Views.container.PanelGuide.SetActive(true);
            }
        }
    }
}
