/*
 * Drives the slot game's menu controls and switches between real play and a trial mode, keeping
 * the line count and bet in step with the shown total bet, the jackpot and the multi-slot button.
 * Start and Show attach the button listeners, and Show restores the sound setting and then enters
 * whichever mode IsPlayReal names. PlayTry saves balance, win, session, lines and bet into the
 * _tmp fields before it shows trial values, and PlayReal writes them back, so PlayTry must run
 * first for the restore to carry real values. Line and bet changes all lead to
 * ChangeTotalBetValue, and bet changes also request a fresh jackpot and set _isChangeBet so that
 * UpdateJackpot jumps to the new value instead of counting up. Auto spin counts, history and
 * statistics requests are passed on to the view and the connector.
 */
using UnityEngine;
using System;
using System.Reflection;
using UnityEngine.UI;
using UnityEngine.Events;
using Normelor;

namespace Normelor.Slot.Dancing
{
    // Quản lý giao diện và các nút chức năng: dòng, mức cược, âm thanh, chơi thử, quay tự động...
    public class MenuManager : BSingleton<MenuManager>
    {
        /// <summary>
        /// Static, so the mode outlives any one instance; ReturnLobby sets it back to true, and
        /// NormalGameManager reads it to choose between a local trial result and a server spin.
        /// </summary>
        public static bool IsPlayReal = true;
        /// <summary>
        /// Current number of paylines, kept within 1..25 by the up, down and set methods; stepping
        /// up from 25 wraps to 1 and stepping down from 1 wraps to 25.
        /// </summary>
        [HideInInspector]
        public int LineNumber = 25;
        /// <summary>
        /// Bet per line, indexed by TxtBetValue.curIndex, so GetBetValue and ShowPlayReal's mapping
        /// of 100 to 0, 1000 to 1 and anything else to 2 both rely on this order.
        /// </summary>
        public static int[] BetValues = { 100, 1000, 10000 };
        /// <summary>
        /// Preset auto spin counts; button i in ListBtnAuto selects entry i, and the seven buttons
        /// wired in Start match these seven entries.
        /// </summary>
        public static int[] NumAutoSpinTimes = { 10, 20, 50, 100, 500, 1000, 2000 };
        /// <summary>
        /// Must hold at least seven buttons, because Start indexes 0 through 6.
        /// </summary>
        public Button[] ListBtnAuto;

        // Trial
        [HideInInspector]
        public long NormelorNumberTrial;
        /// <summary>
        /// These _tmp fields hold the real-play values saved by PlayTry, and PlayReal and
        /// ShowPlayReal read them back when leaving trial mode.
        /// </summary>
        private long _tmpNormelorBalance;
        private long _tmpWin;
        private int _tmpLines;
        private int _tmpBetvalue;
        private string _tmpSession;

        /// <summary>
        /// Chosen auto spin count, set either from a preset index or from a positive custom value.
        /// </summary>
        [HideInInspector]
        public int AutoSpinTime;
        /// <summary>
        /// Set by ChangeBetValue just before it requests a jackpot, so the next positive
        /// UpdateJackpot jumps to the new bet's jackpot instead of counting up from the old one; it
        /// is cleared after that single use.
        /// </summary>
        private bool _isChangeBet = false;

        private void Start()
        {
            // Add events
            Utils.ClickListener(SlotManager<DancingManager>.Instance.Container.BtnSanh, ReturnLobbyConfirm);
            Utils.ClickListener(SlotManager<DancingManager>.Instance.Container.BtnGuide, ShowHideGuide);
            for (int i = 0; i < 7; i++)
            {
                int index = i; // do not directly use "i" in action, thats reference not value
                ListBtnAuto[i].onClick.AddListener(() => SetAutoSpin(index));
            }
        }

        private void OnEnable()
        {
            // Rejoins with the cached multi-slot data each time this object is enabled, so the
            // view picks up that game's state.
            if (MultiSlotManager.Instance && MultiSlotManager.Instance.DancingData != null)
            {
                SlotManager<DancingManager>.Instance.View.JoinGame(MultiSlotManager.Instance.DancingData);
            }
        }

        private void OnDisable()
        {
            // Leaves the game idle when this object is disabled: the reels stop at once, the play
            // buttons come back, the win and session texts are cleared, and effects and win lines
            // are hidden.
            SpinManager.Instance.StopSpinImediate();
            SlotManager<DancingManager>.Instance.Container.EnablePlayButtons();
            SlotManager<DancingManager>.Instance.PlayNormalSpin();
            SlotManager<DancingManager>.Instance.Container.TxtWin.text = "0";
            SlotManager<DancingManager>.Instance.Container.TxtMaphien.text = string.Empty;
            HideAllEffect();
            NormalGameManager.Instance.StopShowLineWin();
            if (MultiSlotManager.Instance)
            {
                // Passes on whether auto spin is still on, so the multi-slot selector can show
                // this game's state.
                MultiSlotManager.Instance.SetBtnChoseSlotState(SlotGame.DANCING, NormalGameManager.Instance.IsAutoSpin);
            }
        }

        public void Show()
        {
            SoundManager.Instance.BackgroundMusic.Play();
            try
            {
                // Only a saved value of exactly "false" mutes the sound; any other value,
                // including a missing key, which PlayerPrefs returns as an empty string, leaves
                // sound on.
                if (PlayerPrefs.GetString("PlayerSoundDC") == "false")
                {
                    SoundManager.Instance.OffSound(true);
                }
                else
                {
                    SoundManager.Instance.OffSound(false);
                }
            }
            catch (Exception exc)
            {
                Debug.Log(exc.Message);
            }

            if (IsPlayReal)
            {
                // Seeds the saved line count and bet on first show in real play, since
                // ShowPlayReal copies _tmpLines back into LineNumber and selects the saved bet.
                _tmpLines = LineNumber;
                _tmpBetvalue = GetBetValue();
                ShowPlayReal();
                // Read again so the saved bet matches the index ShowPlayReal just selected; any
                // bet other than 100 or 1000 is mapped to index 2 there.
                _tmpBetvalue = GetBetValue();
            }
            else
            {
                // Entering Show in trial mode still saves lines, bet and the account balance, so a
                // later PlayReal has values to restore.
                _tmpLines = LineNumber;
                _tmpBetvalue = GetBetValue();
                _tmpNormelorBalance = GameManager.Instance.AccountInfo.NormelorBalance;
                ShowPlayTry();
            }
            SlotManager<DancingManager>.Instance.Container.TxtLineNumber.text = 25 + string.Empty;
            SlotManager<DancingManager>.Instance.Container.TxtVersion.text = "v" + Application.version;
            Utils.ClickListener(SlotManager<DancingManager>.Instance.Container.BtnPlayReal, PlayReal);
            Utils.ClickListener(SlotManager<DancingManager>.Instance.Container.BtnPlayTry, PlayTry);
            Utils.ClickListener(SlotManager<DancingManager>.Instance.Container.BtnBet, UpBetValue);
            // The listeners are cleared first so that calling Show again does not stack duplicate
            // handlers on the press and release events.
            SlotManager<DancingManager>.Instance.Container.BtnXLineNum.evtBtnDown.RemoveAllListeners();
            // Holding the line button steps the count once at once and then every 0.2 s until
            // release; in trial mode, or while the line button is disabled, it cancels any pending
            // repeat and does nothing else.
            SlotManager<DancingManager>.Instance.Container.BtnXLineNum.evtBtnDown.AddListener(() =>
            {
                if (!IsPlayReal)
                {
                    CancelInvoke("UpNumberLine");
                    SlotManager<DancingManager>.Instance.ShowMessage("Mời bạn sang chế độ chơi thật để thực hiện chức năng này", 3f);
                    return;
                }

                if (!SlotManager<DancingManager>.Instance.Container.BtnLine.interactable)
                {
                    CancelInvoke("UpNumberLine");
                    return;
                }

                UpNumberLine();
                InvokeRepeating("UpNumberLine", 0.2f, 0.2f);
            });
            SlotManager<DancingManager>.Instance.Container.BtnXLineNum.evtBtnUp.RemoveAllListeners();
            SlotManager<DancingManager>.Instance.Container.BtnXLineNum.evtBtnUp.AddListener(() =>
            {
                // Release cancels the repeat only in real play with the button enabled; in the
                // other cases the press handler has already cancelled it.
                if (!SlotManager<DancingManager>.Instance.Container.BtnLine.interactable || !IsPlayReal)
                {
                    return;
                }
                CancelInvoke("UpNumberLine");
            });
        }

        public void PlayReal()
        {
            // Puts back the values PlayTry saved; IsPlayReal is set only after ShowPlayReal, which
            // does not read it.
            SlotManager<DancingManager>.Instance.Container.PanelAutoMask.SetActive(false);
            TopHeaderManager.Instance.TxtNormelorNumber.SetTo(_tmpNormelorBalance);
            SlotManager<DancingManager>.Instance.Container.TxtWin.text = _tmpWin.ToString();
            SlotManager<DancingManager>.Instance.Container.TxtMaphien.text = _tmpSession;
            SlotManager<DancingManager>.Instance.Container.TxtPrizeValue.SetToNull();

            ShowPlayReal();
            IsPlayReal = true;
            SlotManager<DancingManager>.Instance.View.UpdateFreeTicket();
        }

        public void PlayTry()
        {
            // Trial mode is refused while the multi-slot screen is active.
            if (MultiSlotManager.Instance && MultiSlotManager.Instance.gameObject.activeInHierarchy)
            {
                SlotManager<DancingManager>.Instance.ShowMessage("Chức năng không thực hiện được khi chơi MultiSlot!", 3f);
                return;
            }

            SlotManager<DancingManager>.Instance.Container.PanelAutoMask.SetActive(false);
            // play try
            _tmpLines = LineNumber;
            _tmpBetvalue = GetBetValue();
            _tmpNormelorBalance = TopHeaderManager.Instance.TxtNormelorNumber.GetValue();
            _tmpWin = SlotManager<DancingManager>.Instance.GamePlayer.SpinData.PayLinePrizeValue;
            _tmpSession = SlotManager<DancingManager>.Instance.Container.TxtMaphien.text;
            // Trial balance is 5000 × 10000 = 50,000,000; NormalGameManager subtracts a fixed 2500
            // for each trial spin and adds the win.
            NormelorNumberTrial = 5000L*10000;
            TopHeaderManager.Instance.TxtNormelorNumber.SetTo(NormelorNumberTrial);
            TopHeaderManager.Instance.TxtJackpot.SetTo(500000L);
            SlotManager<DancingManager>.Instance.Container.TxtWin.text = "0";
            SlotManager<DancingManager>.Instance.Container.TxtMaphien.text = string.Empty;
            DancingTrialManager.Instance.StartTrial();

            ShowPlayTry();
            IsPlayReal = false;
        }

        public void ShowPlayTry()
        {
            SlotManager<DancingManager>.Instance.Container.ImgPlayTry.SetActive(true);
            SlotManager<DancingManager>.Instance.Container.BtnPlayReal.gameObject.SetActive(true);
            SlotManager<DancingManager>.Instance.Container.BtnPlayTry.gameObject.SetActive(false);
            // Trial always plays the lowest bet on all 25 lines, so the total shown is fixed at 25
            // × 100 = 2500 by SetTotalValueMin, and the line and bet buttons are disabled.
            SlotManager<DancingManager>.Instance.Container.TxtBetValue.setValueMin();
            LineNumber = 25;
            SlotManager<DancingManager>.Instance.Container.TxtLineNumber.text = LineNumber.ToString();
            SetTotalValueMin();
            SlotManager<DancingManager>.Instance.View.ResetAtNewSpin();
            HideAllEffect();
            SlotManager<DancingManager>.Instance.Container.BtnLine.interactable = false;
            SlotManager<DancingManager>.Instance.Container.BtnBet.interactable = false;
        }

        public void ShowPlayReal()
        {
            SlotManager<DancingManager>.Instance.Container.ImgPlayTry.SetActive(false);
            SlotManager<DancingManager>.Instance.Container.BtnPlayReal.gameObject.SetActive(false);
            SlotManager<DancingManager>.Instance.Container.BtnPlayTry.gameObject.SetActive(true);
            SlotManager<DancingManager>.Instance.Container.BtnLine.interactable = true;
            SlotManager<DancingManager>.Instance.Container.BtnBet.interactable = true;
            // Restores the saved line count, then picks the bet index from the saved bet.
            LineNumber = _tmpLines;
            SlotManager<DancingManager>.Instance.Container.TxtLineNumber.text = LineNumber.ToString();
            if (_tmpBetvalue == 100)
            {
                SlotManager<DancingManager>.Instance.Container.TxtBetValue.setValue(0);
            }
            else if (_tmpBetvalue == 1000)
            {
                SlotManager<DancingManager>.Instance.Container.TxtBetValue.setValue(1);
            }
            else
            {
                SlotManager<DancingManager>.Instance.Container.TxtBetValue.setValue(2);
            }

            SlotManager<DancingManager>.Instance.View.ResetAtNewSpin();
            HideAllEffect();
            // Recomputes the total bet and requests the jackpot for the restored bet.
            ChangeBetValue();
        }

        public void UpdateJackpot(long jackpot)
        {
            // Jackpot values of zero or below are ignored; after a bet change the display jumps to
            // the value, otherwise it counts up through StartIncreaseTo.
            if (jackpot > 0)
            {
                if (_isChangeBet)
                {
                    TopHeaderManager.Instance.TxtJackpot.SetTo(jackpot);
                    _isChangeBet = false;
                }
                else
                {
                    TopHeaderManager.Instance.TxtJackpot.StartIncreaseTo(jackpot, 8);
                }
            }
        }

        /// <summary>
        /// Called by name through InvokeRepeating and CancelInvoke in Show and in this method, so
        /// its name must stay exactly "UpNumberLine".
        /// </summary>
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public void UpNumberLine()
        {
            // Checked again because a repeat started by holding the button can still fire after
            // the line button is disabled; the repeat then cancels itself.
            if (!SlotManager<DancingManager>.Instance.Container.BtnLine.interactable)
            {
                CancelInvoke("UpNumberLine");
                return;
            }
            SoundManager.Instance.Sound_Button_Line.Play();

            // Wraps at the top: 24 becomes 25, and 25 becomes 1.
            if (LineNumber < 25)
            {
                LineNumber++;
                SlotManager<DancingManager>.Instance.Container.TxtLineNumber.text = LineNumber.ToString();
            }
            else
            {
                LineNumber = 1;
                SlotManager<DancingManager>.Instance.Container.TxtLineNumber.text = LineNumber.ToString();
            }
            // Only the up path redraws the selected lines; ShowLineSelected clears all 25 lines
            // when the count wraps to 1.
            NormalGameManager.Instance.ShowLineSelected(LineNumber);

            ChangeTotalBetValue();
        }

        public void DownNumberLine()
        {
            SoundManager.Instance.Sound_Button_Line.Play();
            // Wraps the other way: 2 becomes 1, and 1 becomes 25.
            if (LineNumber > 1)
            {
                LineNumber--;
                SlotManager<DancingManager>.Instance.Container.TxtLineNumber.text = LineNumber.ToString();
            }
            else
            {
                LineNumber = 25;
                SlotManager<DancingManager>.Instance.Container.TxtLineNumber.text = LineNumber.ToString();
            }
            ChangeTotalBetValue();
        }

        public void SetNumberLine(int line)
        {
            // Values outside 1..25 are ignored and nothing changes.
            if (line >= 1 && line <= 25)
            {
                LineNumber = line;
                SlotManager<DancingManager>.Instance.Container.TxtLineNumber.text = LineNumber.ToString();
                ChangeTotalBetValue();
            }
        }

        public void UpBetValue()
        {
            // Bet changes are refused in trial mode and while the free ticket image is showing, so
            // a free ticket must be spun before switching room.
            if (!IsPlayReal)
            {
                SlotManager<DancingManager>.Instance.ShowMessage("Mời bạn sang chế độ chơi thật để thực hiện chức năng này", 3f);
                return;
            }
            if (!SlotManager<DancingManager>.Instance.Container.ImgVefree.gameObject.activeSelf)
            {
                SoundManager.Instance.Sound_Button_Bet.Play();
                SlotManager<DancingManager>.Instance.Container.TxtBetValue.setValueUp();
                ChangeBetValue();
                // At the 100 bet the free ticket display is refreshed.
                if (GetBetValue() == 100)
                {
                    SlotManager<DancingManager>.Instance.View.UpdateFreeTicket();
                }
            }
            else
            {
                SlotManager<DancingManager>.Instance.ShowMessage("Bạn phải quay xong vé free mới có thể chuyển phòng chơi", 3f);
            }
        }

        public void DownBetValue()
        {
            SoundManager.Instance.Sound_Button_Bet.Play();
            SlotManager<DancingManager>.Instance.Container.TxtBetValue.setValueDown();
            ChangeBetValue();
        }

        #region Auto spin

        /// <summary>
        /// Set số vòng quay tự động, khi bật auto spin
        /// </summary>
        /// <param name="index"></param>
        public void SetAutoSpin(int index)
        {
            // Copies the view's quick spin flag onto the container's quick spin display before
            // starting, so the toggle matches the view.
            if (!SlotManager<DancingManager>.Instance.View.IsQuickSpin)
            {
                SlotManager<DancingManager>.Instance.Container.QuickSpinOff();
            }
            else
            {
                SlotManager<DancingManager>.Instance.Container.QuickSpinOn();
            }
            SoundManager.Instance.Sound_Button_Line.Play();
            // index must be 0..6; for example, index 2 gives 50 spins.
            AutoSpinTime = NumAutoSpinTimes[index];
            SlotManager<DancingManager>.Instance.Container.TxtNumAutoSpin.gameObject.SetActive(true);
            SlotManager<DancingManager>.Instance.Container.TxtNumAutoSpin.setCustomValue(AutoSpinTime.ToString());
            // Auto spin is started only if it is not already running, so picking a new count
            // during a run only updates AutoSpinTime and the label.
            if (!SlotManager<DancingManager>.Instance.View.ViewAuto.IsPlaying())
            {
                SlotManager<DancingManager>.Instance.View.StartAutoSpin();
            }

            SlotManager<DancingManager>.Instance.View.HidePanelAuto();
        }

        /// <summary>
        /// Set so vong quay tu dong theo cac gia tri co dinh
        /// </summary>
        public void SetFixedAutoSpinTime()
        {
            // Takes the count at the selector's current index, which must fall within
            // NumAutoSpinTimes.
            AutoSpinTime = NumAutoSpinTimes[SlotManager<DancingManager>.Instance.Container.TxtNumAutoSpin.curIndex];
        }

        /// <summary>
        /// Set so vong quay tu dong su dung du lieu nguoi dung nhap
        /// </summary>
        /// <param name="times"></param>
        public void SetCustomAutoSpinTime(int times)
        {
            // Zero or negative input is ignored; a custom count equal to a preset also moves the
            // selector to that preset, so 100 selects index 3, while other counts only change the
            // text.
            if (times > 0)
            {
                AutoSpinTime = times;
                SlotManager<DancingManager>.Instance.Container.TxtNumAutoSpin.gameObject.SetActive(true);
                SlotManager<DancingManager>.Instance.Container.TxtNumAutoSpin.setCustomValue(times.ToString());

                for (int i = 0; i < NumAutoSpinTimes.Length; i++)
                {
                    if(NumAutoSpinTimes[i] == times)
                    {
                        SlotManager<DancingManager>.Instance.Container.TxtNumAutoSpin.setValue(i);
                        break;
                    }
                }
            }
        }

        #endregion

        private void ChangeBetValue()
        {
            // Order matters: totals first, then the flag so the coming jackpot reply is shown
            // without counting up, then the jackpot request for the current bet.
            ChangeTotalBetValue();
            _isChangeBet = true;
            SlotManager<DancingManager>.Instance.Hub.GetJackpot(1, GetBetValue());
            if (MultiSlotManager.Instance)
            {
                // Mirrors the bet onto this game's button in the multi-slot selector when that
                // manager exists.
                MultiSlotManager.Instance.BtnDancing.SetBetValue(GetBetValue());
            }
        }

        private void ChangeTotalBetValue()
        {
            // Writes LineNumber × bet, formatted by Utils.NumberGroup, into the first three
            // entries of the selector's value list, then selects the current index again to
            // refresh the text; for example, 20 lines at bet 1000 gives 20000.
            var values = SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.values;
            int betValue = GetBetValue();
            for (int i = 0; i < BetValues.Length; i++)
            {
                values[i] = Utils.NumberGroup(LineNumber * betValue);
            }
            SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.values = values;
            SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.setValue(SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.curIndex);
        }

        /// <summary>
        /// Fills each entry with 250000, the 25-line total at the top bet of 10000.
        /// </summary>
        private void SetTotalValueMax()
        {
            var values = SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.values;
            for (int i = 0; i < BetValues.Length; i++)
            {
                values[i] = Utils.NumberGroup(250000);
            }
            SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.values = values;
            SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.setValue(SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.curIndex);
        }

        /// <summary>
        /// Fills each entry with 2500, the 25-line total at the lowest bet of 100, which
        /// ShowPlayTry uses for trial.
        /// </summary>
        private void SetTotalValueMin()
        {
            var values = SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.values;
            for (int i = 0; i < BetValues.Length; i++)
            {
                values[i] = Utils.NumberGroup(2500);
            }
            SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.values = values;
            SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.setValue(SlotManager<DancingManager>.Instance.Container.TxtTotalBetValue.curIndex);
        }

        /// <summary>
        /// Only values found in BetValues are applied; any other value leaves the bet unchanged.
        /// </summary>
        public void SetBetValue(int value)
        {
            for (int i = 0; i < BetValues.Length; i++)
            {
                if (value == BetValues[i])
                {
                    SlotManager<DancingManager>.Instance.Container.TxtBetValue.setValue(i);
                    ChangeBetValue();
                    break;
                }
            }
        }

        /// <summary>
        /// The bet selector's index is also the index into BetValues, so curIndex must be 0..2.
        /// </summary>
        public int GetBetValue()
        {
            return BetValues[SlotManager<DancingManager>.Instance.Container.TxtBetValue.curIndex];
        }

        /// <summary>
        /// Hỏi trước khi thoát
        /// </summary>
        public void ReturnLobbyConfirm()
        {
            // The warning that the server keeps spinning is shown only when both the player's
            // server auto spin flag and the view's flag are set.
            if (SlotManager<DancingManager>.Instance.GamePlayer.IsAutoSpinServer && SlotManager<DancingManager>.Instance.View.IsAutoServer)
            {
                SlotManager<DancingManager>.Instance.Container.PopupNotifyQuit.Show("Hệ thống sẽ tự động quay khi bạn thoát, bạn có chắc muốn quay về sảnh?", () => ReturnLobby(), null);
            }
            else
            {
                SlotManager<DancingManager>.Instance.Container.PopupNotifyQuit.Show("Bạn có chắc muốn quay về sảnh?", () => ReturnLobby(), null);
            }
        }

        public void ReturnLobby()
        {
            HideAllEffect();

            // The mode is reset to real so the next entry starts in real play.
            IsPlayReal = true;
            SlotManager<DancingManager>.Instance.Hub.Reset();
            GameManager.Instance.RestartGame();
        }

        public void ShowHideGuide()
        {
            if (SlotManager<DancingManager>.Instance.View.Container.PanelGuide.activeSelf)
            {
                SlotManager<DancingManager>.Instance.View.Container.PanelGuide.SetActive(false);
            }
            else
            {
                SlotManager<DancingManager>.Instance.View.Container.PanelGuide.SetActive(true);
            }
        }

        #region Effects

        public void HideAllEffect()
        {
            EffectManager.Instance.HideEffect_Bigwin();
            EffectManager.Instance.HideEffect_Jackpot();
            EffectManager.Instance.HideEffect_Bonus();
            EffectManager.Instance.HideEffect_Freespin();
            NormalGameManager.Instance.StopShowLineWin();
        }
        #endregion

        /// <summary>
        /// Opens the statistics panel if it is closed, then requests the history page; the response
        /// fills the panel through StatisticManager.
        /// </summary>
        public void Call_One_History(int page)
        {
            if (!SlotManager<DancingManager>.Instance.Container.PanelStatistic.activeSelf)
            {
                SlotManager<DancingManager>.Instance.Container.PanelStatistic.SetActive(true);
            }
            GameManager.Instance.Connector.GetHistoryDancing(page, (HistoryModel response) =>
            {
                StatisticManager.Instance.CallHistory_One(response);
            });
        }
        /// <summary>
        /// Same request, but panel visibility is left alone and the response goes to
        /// ShowHistoryPage.
        /// </summary>
        public void ShowHistory(int page)
        {
            GameManager.Instance.Connector.GetHistoryDancing(page, (HistoryModel response) =>
            {
                StatisticManager.Instance.ShowHistoryPage(response);
            });
        }
        /// <summary>
        /// Opens the statistics panel if it is closed, then requests the given page and type; the
        /// response is passed to CallStatistic_One.
        /// </summary>
        public void Call_One_Statistic(int page, int type)
        {
            if (!SlotManager<DancingManager>.Instance.Container.PanelStatistic.activeSelf)
            {
                SlotManager<DancingManager>.Instance.Container.PanelStatistic.SetActive(true);
            }
            GameManager.Instance.Connector.GetStatisticDancing(page, type, (StatisticModel response) =>
            {
                StatisticManager.Instance.CallStatistic_One(response);
            });
        }
        /// <summary>
        /// Same request, but panel visibility is left alone and the response goes to
        /// ShowStatisticPage.
        /// </summary>
        public void ShowStatistic(int page, int type)
        {
            GameManager.Instance.Connector.GetStatisticDancing(page, type, (StatisticModel response) =>
            {
                StatisticManager.Instance.ShowStatisticPage(response);
            });
        }
    }
}
