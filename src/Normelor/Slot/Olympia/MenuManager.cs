/*
 * Handles the Olympia slot's menu controls: line count, bet size, auto-spin count, switching
 * between real and trial play, returning to the lobby, and the settings, guide, history and
 * statistics panels. Start applies the saved sound setting, records the current lines and bet, and
 * wires the container's buttons to these methods. Every line or bet change ends in
 * ChangeTotalBetValue, which rewrites the total-bet text as lines × bet, and bet changes also
 * request the jackpot for the new bet. PlayTry saves the real-play balance, win, session, lines
 * and bet into the _tmp fields, and PlayReal with ShowPlayReal puts them back. The static
 * IsPlayReal flag tells this and other code which mode is active.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Normelor.Slot.Olympia
{
    public class MenuManager : BSingleton<MenuManager>
    {
        /// <summary>
        /// Static, so one value is shared by every reader, such as FreeSpinManager deciding on
        /// sharing. ReturnLobby resets it to true.
        /// </summary>
        [HideInInspector]
        public static bool IsPlayReal = true;
        /// <summary>
        /// Bet sizes in ascending order. TxtBetValue.curIndex indexes this array, so the selector's
        /// positions must match these three entries.
        /// </summary>
        public static int[] BetValues = new int[] { 100, 1000, 10000 };
        /// <summary>
        /// Preset auto-spin counts. SetAutoSpin and SetFixedAutoSpinTime index this array directly,
        /// so an index outside 0–6 throws.
        /// </summary>
        public static int[] NumAutoSpinTimes = new int[] { 5, 10, 25, 100, 500, 1000, 5000 };
        /// <summary>
        /// Paylines in play, kept between 1 and 25 by the up, down and set methods. Trial play
        /// forces it to 25.
        /// </summary>
        [HideInInspector]
        public int LineNumber = 25;
        /// <summary>
        /// Balance shown during trial play, set to 50,000,000 by PlayTry.
        /// </summary>
        [HideInInspector]
        public long NormelorNumberTrial;
        /// <summary>
        /// Auto-spin count chosen by the player, either a preset or a custom positive number.
        /// </summary>
        [HideInInspector]
        public int AutoSpinTime;
        /// <summary>
        /// Real-play values saved by PlayTry and restored by PlayReal and ShowPlayReal, so that
        /// switching to trial and back leaves the real balance, win, session, lines and bet as they
        /// were.
        /// </summary>
        long _tmpNormelorBalance;
        long _tmpWin;
        int _tmpLines;
        int _tmpBetvalue;
        string _tmpSession;

        // Use this for initialization
        private void Start()
        {
            try
            {
                // Sound is switched off only when the saved preference equals "false"; any other
                // value turns it on.
                if (PlayerPrefs.GetString("PlayerSoundOLP") == "false")
                {
                    SoundManager.Instance.OffSound(true);
                }
                else
                {
                    SoundManager.Instance.OffSound(false);
                }
            }
            catch (Exception e)
            {
                // A failure here is logged and ignored, so the rest of Start still sets up the
                // texts and buttons.
                Debug.Log(e.Message);
            }

            // Starting in trial mode additionally saves the account balance and applies the trial
            // layout.
            if (IsPlayReal)
            {
                _tmpLines = LineNumber;
                _tmpBetvalue = GetBetValue();
            }
            else
            {
                _tmpLines = LineNumber;
                _tmpBetvalue = GetBetValue();
                _tmpNormelorBalance = GameManager.Instance.AccountInfo.NormelorBalance;
                ShowPlayTry();
            }
            SlotManager<OlympiaManager>.Instance.View.Container.TxtLineNumber.text = 25 + string.Empty;
            SlotManager<OlympiaManager>.Instance.View.Container.TxtVersion.text = "v" + Application.version;
            Utils.ClickListener(SlotManager<OlympiaManager>.Instance.View.Container.BtnSanh, ReturnLobbyConfirm);
            Utils.ClickListener(SlotManager<OlympiaManager>.Instance.View.Container.BtnPlayReal, PlayReal);
            Utils.ClickListener(SlotManager<OlympiaManager>.Instance.View.Container.BtnPlayTry, PlayTry);
            Utils.ClickListener(SlotManager<OlympiaManager>.Instance.View.Container.BtnBet, UpBetValue);
            Utils.ClickListener(SlotManager<OlympiaManager>.Instance.View.Container.BtnSetting, ShowHideSetting);
            Utils.ClickListener(SlotManager<OlympiaManager>.Instance.View.Container.BtnGuide, ShowHideGuide);
            SlotManager<OlympiaManager>.Instance.View.Container.BtnHistory.onClick.AddListener(() => { Call_One_History(1); });
            SlotManager<OlympiaManager>.Instance.View.Container.BtnStatistic.onClick.AddListener(() => { Call_One_Statistic(1, -1); });

            // Existing listeners are cleared first, so each press or release runs only the handler
            // added here.
            SlotManager<OlympiaManager>.Instance.View.Container.BtnXLineNum.evtBtnDown.RemoveAllListeners();
            // Holding the button raises the line count once immediately, then every 0.2 seconds
            // until release. In trial play, or with the line button disabled, a press only cancels
            // any running repeat.
            SlotManager<OlympiaManager>.Instance.View.Container.BtnXLineNum.evtBtnDown.AddListener(() =>
            {
                if (SlotManager<OlympiaManager>.Instance.View.Container.BtnLine.interactable && IsPlayReal)
                {
                    UpNumberLine();
                    InvokeRepeating("UpNumberLine", 0.2f, 0.2f);
                }
                else
                {
                    CancelInvoke("UpNumberLine");
                }
            });
            SlotManager<OlympiaManager>.Instance.View.Container.BtnXLineNum.evtBtnUp.RemoveAllListeners();
            // Releasing the button ends the repeat started on press.
            SlotManager<OlympiaManager>.Instance.View.Container.BtnXLineNum.evtBtnUp.AddListener(() =>
            {
                if (SlotManager<OlympiaManager>.Instance.View.Container.BtnLine.interactable && IsPlayReal)
                {
                    CancelInvoke("UpNumberLine");
                }
            });
        }

        private void OnEnable()
        {
            // When a multi-slot screen holds Olympia data, re-enabling this component rejoins the
            // game with that data.
            if (MultiSlotManager.Instance && MultiSlotManager.Instance.OlympiaData != null)
            {
                SlotManager<OlympiaManager>.Instance.View.JoinGame(MultiSlotManager.Instance.OlympiaData);
            }
        }

        private void OnDisable()
        {
            // Leaving the screen stops the reels at once and resets the play buttons, win and
            // session texts, effects and line display. It then passes the current auto-spin state
            // to the multi-slot chooser button for this game.
            SpinManager.Instance.StopSpinImediate();
            SlotManager<OlympiaManager>.Instance.View.Container.EnablePlayButtons();
            SlotManager<OlympiaManager>.Instance.PlayNormalSpin();
            SlotManager<OlympiaManager>.Instance.View.Container.TxtWin.text = "0";
            SlotManager<OlympiaManager>.Instance.View.Container.TxtMaphien.text = string.Empty;
            HideAllEffect();
            NormalGameManager.Instance.StopShowLineWin();
            if (MultiSlotManager.Instance)
            {
                MultiSlotManager.Instance.SetBtnChoseSlotState(SlotGame.OLYMPIA,
                    NormalGameManager.Instance.IsAutoSpin);
            }
        }

        public void PlayReal()
        {
            // Restores the balance, win and session saved by PlayTry. IsPlayReal is set last,
            // after ShowPlayReal has restored the lines and bet.
            SlotManager<OlympiaManager>.Instance.View.Container.PanelAutoSetting.SetActive(false);
            TopHeaderManager.Instance.TxtNormelorNumber.SetTo(_tmpNormelorBalance);
            SlotManager<OlympiaManager>.Instance.View.Container.TxtWin.text = Utils.NumberGroup(_tmpWin);
            SlotManager<OlympiaManager>.Instance.View.Container.TxtMaphien.text = _tmpSession;
            SlotManager<OlympiaManager>.Instance.View.Container.TxtPrizeValue.SetToNull();
            ShowPlayReal();
            IsPlayReal = true;
        }

        public void PlayTry()
        {
            // Trial play is refused while the multi-slot screen is active, and a message is shown
            // for three seconds instead.
            if (MultiSlotManager.Instance && MultiSlotManager.Instance.gameObject.activeInHierarchy)
            {
                SlotManager<OlympiaManager>.Instance.ShowMessage("Chức năng không thực hiện được khi chơi MultiSlot!", 3f);
                return;
            }
            SlotManager<OlympiaManager>.Instance.View.Container.PanelAutoSetting.SetActive(false);
            _tmpLines = LineNumber;
            _tmpBetvalue = GetBetValue();

            // The real-play values are saved before the trial overwrites the header balance, win
            // and session texts.
            _tmpNormelorBalance = TopHeaderManager.Instance.TxtNormelorNumber.GetValue();
            _tmpWin = SlotManager<OlympiaManager>.Instance.GamePlayer.SpinData.PayLinePrizeValue;
            _tmpSession = SlotManager<OlympiaManager>.Instance.View.Container.TxtMaphien.text;
            // The trial starts from a fixed balance of 50,000,000, a win of 0 and a placeholder
            // session text.
            NormelorNumberTrial = 50000000;
            TopHeaderManager.Instance.TxtNormelorNumber.SetTo(NormelorNumberTrial);
            SlotManager<OlympiaManager>.Instance.View.Container.TxtWin.text = "0";
            SlotManager<OlympiaManager>.Instance.View.Container.TxtMaphien.text = "#";
            OlympiaTrialManager.Instance.StartTrial();
            ShowPlayTry();
            IsPlayReal = false;
        }

        public void ShowPlayTry()
        {
            SlotManager<OlympiaManager>.Instance.View.Container.ImgPlayTry.gameObject.SetActive(true);
            SlotManager<OlympiaManager>.Instance.View.Container.BtnPlayReal.gameObject.SetActive(true);
            SlotManager<OlympiaManager>.Instance.View.Container.BtnPlayTry.gameObject.SetActive(false);
            // Trial play uses the minimum bet on all 25 lines, so the total reads 25 × 100 =
            // 2,500. The line and bet buttons are also locked.
            SlotManager<OlympiaManager>.Instance.View.Container.TxtBetValue.setValueMin();
            LineNumber = 25;
            SlotManager<OlympiaManager>.Instance.View.Container.TxtLineNumber.text = LineNumber.ToString();
            SetTotalValueMin();
            SlotManager<OlympiaManager>.Instance.View.ResetAtNewSpin();
            HideAllEffect();
            SlotManager<OlympiaManager>.Instance.View.Container.BtnLine.interactable = false;
            SlotManager<OlympiaManager>.Instance.View.Container.BtnBet.interactable = false;
            
        }

        public void ShowPlayReal()
        {
            SlotManager<OlympiaManager>.Instance.View.Container.ImgPlayTry.gameObject.SetActive(false);
            SlotManager<OlympiaManager>.Instance.View.Container.BtnPlayReal.gameObject.SetActive(false);
            SlotManager<OlympiaManager>.Instance.View.Container.BtnPlayTry.gameObject.SetActive(true);
            SlotManager<OlympiaManager>.Instance.View.Container.BtnLine.interactable = true;
            SlotManager<OlympiaManager>.Instance.View.Container.BtnBet.interactable = true;
            LineNumber = _tmpLines;
            SlotManager<OlympiaManager>.Instance.View.Container.TxtLineNumber.text = LineNumber.ToString();
            // Maps the saved bet back to a selector index: 100 → 0, 1000 → 1, and anything else →
            // 2, the 10,000 bet.
            if (_tmpBetvalue == 100)
            {
                SlotManager<OlympiaManager>.Instance.View.Container.TxtBetValue.setValue(0);
            }
            else if (_tmpBetvalue == 1000)
            {
                SlotManager<OlympiaManager>.Instance.View.Container.TxtBetValue.setValue(1);
            }
            else
            {
                SlotManager<OlympiaManager>.Instance.View.Container.TxtBetValue.setValue(2);
            }
            SlotManager<OlympiaManager>.Instance.View.ResetAtNewSpin();
            HideAllEffect();

            // Refreshes the total and requests the jackpot for the restored bet.
            ChangeBetValue();

        }

        /// <summary>
        /// InvokeRepeating and CancelInvoke find this method by its string name, so the name must
        /// stay as it is; the attribute keeps it from being renamed.
        /// </summary>
        [System.Reflection.ObfuscationAttribute(Feature = "renaming", Exclude = true)]
        public void UpNumberLine()
        {
            // Ends the hold-to-repeat if the line button becomes disabled while it is held.
            if (!SlotManager<OlympiaManager>.Instance.View.Container.BtnLine.interactable)
            {
                CancelInvoke("UpNumberLine");
                return;
            }
            SoundManager.Instance.Sound_Button_Line.Play();
            // Counts up with wrap-around, for example 24 → 25 and 25 → 1, then highlights the
            // selected lines.
            if (LineNumber < 25)
            {
                LineNumber++;
                SlotManager<OlympiaManager>.Instance.View.Container.TxtLineNumber.text = LineNumber.ToString();
            }
            else
            {
                LineNumber = 1;
                SlotManager<OlympiaManager>.Instance.View.Container.TxtLineNumber.text = LineNumber.ToString();
            }
            NormalGameManager.Instance.ShowLineSelected(LineNumber);
            ChangeTotalBetValue();
        }

        public void DownNumberLine()
        {
            SoundManager.Instance.Sound_Button_Line.Play();
            // Wraps the other way: 1 → 25.
            if (LineNumber > 1)
            {
                LineNumber--;
                SlotManager<OlympiaManager>.Instance.View.Container.TxtLineNumber.text = LineNumber.ToString();
            }
            else
            {
                LineNumber = 25;
                SlotManager<OlympiaManager>.Instance.View.Container.TxtLineNumber.text = LineNumber.ToString();
            }
            ChangeTotalBetValue();
        }

        public void SetNumberLine(int line)
        {
            // Values outside 1–25 are ignored and leave the line count unchanged.
            if (1 <= line && line <= 25)
            {
                LineNumber = line;
                SlotManager<OlympiaManager>.Instance.View.Container.TxtLineNumber.text = LineNumber.ToString();
                ChangeTotalBetValue();
            }
        }

        public void UpBetValue()
        {
            // Bet changes are ignored in trial play, and are blocked with a message while
            // ImgVefree is shown.
            if (!IsPlayReal)
            {
                return;
            }
            if (!SlotManager<OlympiaManager>.Instance.View.Container.ImgVefree.gameObject.activeSelf)
            {
                SoundManager.Instance.Sound_Button_Bet.Play();
                SlotManager<OlympiaManager>.Instance.View.Container.TxtBetValue.setValueUp();
                ChangeBetValue();
                // When the new bet is 100, a ticket is requested from the hub.
                if (GetBetValue() == 100)
                {
                    SlotManager<OlympiaManager>.Instance.Hub.CallGetTicket();
                }
            }
            else
            {
                SlotManager<OlympiaManager>.Instance.ShowMessage("Bạn phải quay xong vé free mới có thể chuyển phòng chơi", 3f);
            }
        }

        public void DownBetValue()
        {
            SoundManager.Instance.Sound_Button_Bet.Play();
            SlotManager<OlympiaManager>.Instance.View.Container.TxtBetValue.setValueDown();
            ChangeBetValue();
        }

        public void SetAutoSpin(int autoNumber)
        {
            // Applies the view's quick-spin state to the container and sets the count from the
            // preset at autoNumber. Auto-spin starts only if it is not already playing.
            if (!SlotManager<OlympiaManager>.Instance.View.IsQuickSpin)
            {
                SlotManager<OlympiaManager>.Instance.View.Container.QuickSpinOff();
            }
            else
            {
                SlotManager<OlympiaManager>.Instance.View.Container.QuickSpinOn();
            }
            SoundManager.Instance.Sound_Button_Line.Play();
            AutoSpinTime = NumAutoSpinTimes[autoNumber];
            SlotManager<OlympiaManager>.Instance.View.Container.TxtNumAutoSpin.gameObject.SetActive(true);
            SlotManager<OlympiaManager>.Instance.View.Container.TxtNumAutoSpin.setCustomValue(AutoSpinTime.ToString());
            if (!SlotManager<OlympiaManager>.Instance.View.ViewAuto.IsPlaying())
            {
                SlotManager<OlympiaManager>.Instance.View.StartAutoSpin();
            }
        }

        public void SetFixedAutoSpinTime()
        {
            // Reads the preset at the selector's current index, so that index must stay within
            // NumAutoSpinTimes.
            AutoSpinTime = NumAutoSpinTimes[SlotManager<OlympiaManager>.Instance.View.Container.TxtNumAutoSpin.curIndex];
        }

        public void SetCustomAutoSpinTime(int times)
        {
            // Non-positive counts are ignored. A count that matches a preset also moves the
            // selector to it, for example 25 → index 2; other counts appear only as custom text.
            if (times > 0)
            {
                AutoSpinTime = times;
                SlotManager<OlympiaManager>.Instance.View.Container.TxtNumAutoSpin.gameObject.SetActive(true);
                SlotManager<OlympiaManager>.Instance.View.Container.TxtNumAutoSpin.setCustomValue(times.ToString());
                for (int i = 0; i < NumAutoSpinTimes.Length; i++)
                {
                    if (NumAutoSpinTimes[i] == times)
                    {
                        SlotManager<OlympiaManager>.Instance.View.Container.TxtNumAutoSpin.setValue(i);
                        break;
                    }
                }
            }
        }

        void ChangeBetValue()
        {
            ChangeTotalBetValue();
            // After the total refreshes, the jackpot is requested for the new bet. The multi-slot
            // button for this game also receives the new bet if that manager exists.
            SlotManager<OlympiaManager>.Instance.Hub.GetJackpot(1, GetBetValue());
            if (MultiSlotManager.Instance)
            {
                MultiSlotManager.Instance.BtnOlympia.SetBetValue(GetBetValue());
            }
        }

        void ChangeTotalBetValue()
        {
            // Writes the same text, lines × bet, into each of the first three entries, then
            // re-applies the current index to refresh the display. For example, 20 lines at 1,000
            // gives 20,000. The values array needs at least three entries.
            string[] values = SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.values;
            int pos = GetBetValue();
            for (int i = 0; i < BetValues.Length; i++)
            {
                values[i] = Utils.NumberGroup(LineNumber*pos);
            }
            SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.values = values;
            SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.setValue(SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.curIndex);
        }

        void SetTotalValueMax()
        {
            // Fills the entries with 250,000, which is 25 lines × the 10,000 bet.
            string[] values = SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.values;
            for (int i = 0; i < BetValues.Length; i++)
            {
                values[i] = Utils.NumberGroup(250 * 1000);
            }
            SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.values = values;
            SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.setValue(SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.curIndex);
        }

        void SetTotalValueMin()
        {
            // Fills the entries with 2,500, which is 25 lines × the 100 bet, as used by trial
            // play.
            string[] values = SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.values;
            for (int i = 0; i < BetValues.Length; i++)
            {
                values[i] = Utils.NumberGroup(25 * 100);
            }
            SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.values = values;
            SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.setValue(SlotManager<OlympiaManager>.Instance.View.Container.TxtTotalBetValue.curIndex);
        }

        public void SetBetValue(int value)
        {
            // Only values found in BetValues are applied; any other value is ignored.
            for (int i = 0; i < BetValues.Length; i++)
            {
                if (value == BetValues[i])
                {
                    SlotManager<OlympiaManager>.Instance.View.Container.TxtBetValue.setValue(i);
                    ChangeBetValue();
                    break;
                }
            }
        }

        public int GetBetValue()
        {
            // The bet is derived from the selector index; for example, index 1 gives 1,000.
            return BetValues[SlotManager<OlympiaManager>.Instance.View.Container.TxtBetValue.curIndex];
        }

        public void ReturnLobbyConfirm()
        {
            // A different confirmation text is shown when both the game player and the view have
            // server auto-spin on. Either way, confirming calls ReturnLobby, and null is passed
            // for cancel.
            if (SlotManager<OlympiaManager>.Instance.GamePlayer.IsAutoSpinServer && SlotManager<OlympiaManager>.Instance.View.IsAutoServer)
            {
                SlotManager<OlympiaManager>.Instance.View.Container.PopupNotifyQuit.Show("Hệ thống sẽ tự động quay khi bạn thoát, bạn có chắc muốn quay về sảnh?",
                    ReturnLobby, null);
            }
            else
            {
                SlotManager<OlympiaManager>.Instance.View.Container.PopupNotifyQuit.Show("Bạn có chắc muốn quay về sảnh?", ReturnLobby, null);
            }
        }

        public void ReturnLobby()
        {
            HideAllEffect();
            // Leaves the next session in real-play mode, resets the hub, then restarts through
            // GameManager.
            IsPlayReal = true;
            SlotManager<OlympiaManager>.Instance.Hub.Reset();
            GameManager.Instance.RestartGame();
        }
        public void ShowHideSetting()
        {
            if (SlotManager<OlympiaManager>.Instance.View.Container.PanelSetting.activeSelf)
            {
                SlotManager<OlympiaManager>.Instance.View.Container.PanelSetting.SetActive(false);
            }
            else
            {
                SlotManager<OlympiaManager>.Instance.View.Container.PanelSetting.SetActive(true);
            }
        }

        public void HideAllEffect()
        {
            // Hides all four effect overlays and stops the winning-line display.
            EffectManager.Instance.Hide_Bigwin();
            EffectManager.Instance.Hide_Jackpot();
            EffectManager.Instance.Hide_Bonus();
            EffectManager.Instance.Hide_Freespin();
            NormalGameManager.Instance.StopShowLineWin();
        }

        public void Call_One_History(int page)
        {
            // Opens the shared statistics panel if it is hidden, then loads the page from the
            // server. The callback hands it to StatisticManager as a first history load, whereas
            // ShowHistory only shows a page.
            if (!SlotManager<OlympiaManager>.Instance.View.Container.PanelStatistic.activeSelf)
            {
                SlotManager<OlympiaManager>.Instance.View.Container.PanelStatistic.SetActive(true);
            }
            GameManager.Instance.Connector.GetHistoryOLP(page, (HistoryModel response) =>
            {
                StatisticManager.Instance.CallHistory_One(response);
            });
        }

        public void ShowHistory(int page)
        {
            GameManager.Instance.Connector.GetHistoryOLP(page, (HistoryModel response) =>
            {
                StatisticManager.Instance.ShowHistoryPage(response);
            });
        }

        public void Call_One_Statistic(int page, int type)
        {
            // Opens the same shared panel as the history view, then loads statistics for the given
            // page and type and hands them over as a first statistics load.
            if (!SlotManager<OlympiaManager>.Instance.View.Container.PanelStatistic.activeSelf)
            {
                SlotManager<OlympiaManager>.Instance.View.Container.PanelStatistic.SetActive(true);
            }
            GameManager.Instance.Connector.GetStatisticOLP(page, type, (StatisticModel response) =>
            {
                StatisticManager.Instance.CallStatistic_One(response);
            });
        }

        public void ShowStatistic(int page, int type)
        {
            // Loads another statistics page without touching the panel's visibility.
            GameManager.Instance.Connector.GetStatisticOLP(page, type, (StatisticModel response) =>
            {
                StatisticManager.Instance.ShowStatisticPage(response);
            });
        }
        public void ShowHideGuide()
        {
            // Toggles the guide panel based on its own active state.
            if (SlotManager<OlympiaManager>.Instance.View.Container.PanelGuide.activeSelf)
            {
                SlotManager<OlympiaManager>.Instance.View.Container.PanelGuide.SetActive(false);
            }
            else
            {
                SlotManager<OlympiaManager>.Instance.View.Container.PanelGuide.SetActive(true);
            }
        }
    }
}
