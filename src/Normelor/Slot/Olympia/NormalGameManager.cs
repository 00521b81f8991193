/*
 * Runs one base-game spin of the Olympia slot and then presents its result. StartSpin clears old
 * effects and win state, records the line count and bet, and gets a result from one of three
 * sources: the trial generator, the hub by ticket when the ticket balance is positive, or the hub
 * by bet. The result comes back through GetDataSpin into the shared _spinData. ShowPrizeValues
 * then sets the jackpot and big-win flags and updates balances, and the IEShowWinPrize coroutine
 * reads those flags to choose its waits. StopShowLineWin cancels that coroutine and hides every
 * line and cell highlight.
 */
using UnityEngine;
using System.Collections;

namespace Normelor.Slot.Olympia
{
    public class NormalGameManager : BSingleton<NormalGameManager>
    {

        public GameObject NormalGameContainer;
        /// <summary>
        /// Cell highlight objects; a winning item's Value is treated as a 1-based cell number, so
        /// Value 1 maps to element 0.
        /// </summary>
        public GameObject[] ObjWinSlots;
        /// <summary>
        /// When true and View.IsAutoServer is also true, the win coroutine ends with a 2 second
        /// wait instead of calling View.OnShowWinDone.
        /// </summary>
        public bool IsAutoSpin = false;

        SpinData _spinData;
        int _numLine;
        int _betValue;

        /// <summary>
        /// Kept so that StopShowLineWin can stop the running win coroutine.
        /// </summary>
        IEnumerator _curIeShowWinPrize;

        /// <summary>
        /// _isJackpot and _isBigwin are set by ShowPrizeValues and cleared at every StartSpin.
        /// </summary>
        bool _isJackpot;
        bool _isBigwin;
        /// <summary>
        /// Free-spin count seen at the previous ShowEffectAfterSpinDone; a higher count now
        /// triggers the free-spin effect.
        /// </summary>
        int _freeSpins;

        void Start()
        {
            // Creates the enumerator without running it, so StopShowLineWin has a handle to pass
            // before any win has been shown.
            _curIeShowWinPrize = IEShowWinPrize();
        }


        public void StartGame()
        {
            NormalGameContainer.SetActive(true);
        }

        public void StopGame()
        {
            NormalGameContainer.SetActive(false);
        }

        public void StartSpin()
        {
            if (SlotManager<OlympiaManager>.Instance.GamePlayer == null) return;
            EffectManager.Instance.Hide_Bigwin();
            EffectManager.Instance.Hide_Jackpot();
            EffectManager.Instance.Hide_Accumulate();

            SlotManager<OlympiaManager>.Instance.Container.TxtMaphien.text = "#";
            _isBigwin = false;
            _isJackpot = false;
            // set lai trang thai
            SlotManager<OlympiaManager>.Instance.View.IsStop = false;
            SlotManager<OlympiaManager>.Instance.View.IsOnSpinDone = true;

            // Line count and bet are copied now, so the hub request below sends the values that
            // were set when the spin was pressed.
            _numLine = MenuManager.Instance.LineNumber;
            _betValue = MenuManager.Instance.GetBetValue();

            SoundManager.Instance.Sound_Play_StartSpin.Play();

            SlotManager<OlympiaManager>.Instance.View.ResetAtNewSpin();

            // Clears the old result, so IEShowWinPrize shows no lines until GetDataSpin supplies a
            // new one.
            ResetSpinData();
            StopShowLineWin();
            SlotManager<OlympiaManager>.Instance.Container.DisablePlayButtons();
            SpinManager.Instance.OnclickStartSpin();
            // Trial play makes a local result. Real play spends a ticket whenever TicketBalance is
            // above 0, and bets only when no ticket is left.
            if (!MenuManager.IsPlayReal)
            {
                OlympiaTrialManager.Instance.RandomResult();
            }else if (SlotManager<OlympiaManager>.Instance.GamePlayer.SlotInfo.TicketBalance>0)
            {
                SlotManager<OlympiaManager>.Instance.Hub.SpinForTicket(1, SlotManager<OlympiaManager>.Instance.MerchantId);
            }
            else
            {
                SlotManager<OlympiaManager>.Instance.Hub.Spin(_numLine, 1, _betValue, SlotManager<OlympiaManager>.Instance.MerchantId);
            }
        }

        void ResetSpinData()
        {
            // _spinData stays null until the first GetDataSpin call.
            if (_spinData != null) {
                _spinData.PrizeLines = null;
                _spinData.PayLinePrizeValue = 0;
                _spinData.SpinID = 0;
            }
        }
        public void StopShowLineWin()
        {
            if (_curIeShowWinPrize != null)
                StopCoroutine(_curIeShowWinPrize);

            for (int i = 0; i < ObjWinSlots.Length; i++)
            {
                ObjWinSlots[i].SetActive(false);
            }
            OLPDrawLine.Instance.HideAllLine();
        }

        /// <summary>
        /// The running display is stopped before _spinData is replaced, so the old coroutine does
        /// not go on drawing from the new result.
        /// </summary>
        public void GetDataSpin(SpinData spin)
        {
            StopShowLineWin();
            _spinData = spin;
        }

        /// <summary>
        /// Example timings: in normal mode with three winning lines and no big win, 0.5s + 2s for
        /// all lines + 1s per line gives 5.5s before OnShowWinDone. Quick spin gives 0.5 + 2 + 2 =
        /// 4.5s, or 7.5s with a big win or jackpot. The wait at the end of a normal win is left out
        /// when there are no prize lines.
        /// </summary>
        public IEnumerator IEShowWinPrize()
        {
            if (_spinData != null && _spinData.PrizeLines != null)
            {
                yield return new WaitForSeconds(0.5f);
                foreach (var line in _spinData.PrizeLines)
                {
                    OLPDrawLine.Instance.ShowLine(line.LineID);
                }
                yield return new WaitForSeconds(2f);
                foreach (var line in _spinData.PrizeLines)
                {
                    OLPDrawLine.Instance.HideLine(line.LineID);
                }

                // Big-win, jackpot and free-spin effects start only after all winning lines have
                // flashed together once.
                ShowEffectAfterSpinDone();
                if (SlotManager<OlympiaManager>.Instance.View.IsQuickSpin == false)
                {
                    if (_isBigwin || _isJackpot)
                    {
                        // Gives the big-win or jackpot effect 6 seconds before each line is shown
                        // on its own.
                        yield return new WaitForSeconds(6f);
                    }

                    foreach (var line in _spinData.PrizeLines)
                    {
                        OLPDrawLine.Instance.ShowLine(line.LineID);
                        foreach (var value in line.Items)
                        {
                            // The index passed is Value - 1, bounded by 0 and the last element.
                            ObjWinSlots[Utils.GetSafeIndex(value.Value - 1, 0, ObjWinSlots.Length - 1)].SetActive(true);
                        }
                        yield return new WaitForSeconds(1f);
                        foreach (var value in line.Items)
                        {
                            ObjWinSlots[Utils.GetSafeIndex(value.Value - 1, 0, ObjWinSlots.Length - 1)].SetActive(false);
                        }

                        OLPDrawLine.Instance.HideLine(line.LineID);
                    }
                }
                else
                {
                    if (_isBigwin || _isJackpot)
                    {
                        yield return new WaitForSeconds(5f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(2f);
                    }
                }

            }
           
            // In server auto mode with IsAutoSpin set, OnShowWinDone is not called here.
            if (SlotManager<OlympiaManager>.Instance.View.IsAutoServer && IsAutoSpin)
            {
                yield return new WaitForSeconds(2f);
            }
            else SlotManager<OlympiaManager>.Instance.View.OnShowWinDone();
        }
        public void ShowPrizeValues()
        {
            if (_spinData == null) return;
            // A prize of 0 or less counts as a loss and goes to the else branch.
            if (_spinData.PayLinePrizeValue > 0)
            {
                foreach (var line in _spinData.PrizeLines)
                {
                    // A prize line with PrizeID 4 marks the spin as a jackpot.
                    if (line.PrizeID == 4)
                    {
                        _isJackpot = true;
                        break;
                    }
                }

                // Big-win threshold is 100 times the per-line bet. For example, TotalBetValue
                // 25000 over 25 lines gives 1000 × 100 = 100000. The division is integer, so a
                // remainder is dropped. No big win is flagged while the free-spin view is playing.
                if (_spinData.TotalBetValue > 0 && _spinData.PayLinePrizeValue >= _spinData.TotalBetValue / _spinData.TotalLine * 100L && !SlotManager<OlympiaManager>.Instance.View.ViewFree.IsPlaying())
                {
                    _isBigwin = true;
                }

                // Ordinary wins fly coins and clear the prize text after 3 seconds. Big wins and
                // jackpots only write the grouped total here; their effects start later in
                // ShowEffectAfterSpinDone.
                if (!_isBigwin && !_isJackpot)
                {
                    StartCoroutine(EffectManager.Instance.Show_Flycoin(_spinData.PayLinePrizeValue));
                    StartCoroutine(HidePrizeValues());
                }
                else
                {
                    SlotManager<OlympiaManager>.Instance.Container.TxtWin.text = Utils.NumberGroup(_spinData.PayLinePrizeValue.ToString());
                }
            }
            else
            {
                SlotManager<OlympiaManager>.Instance.View.SetWinValue(_spinData.PayLinePrizeValue);
                SoundManager.Instance.Sound_Play_Lose.Play();
            }

            if (MenuManager.IsPlayReal)
            {
                TopHeaderManager.Instance.ShowUpdateAccountInfo(SlotManager<OlympiaManager>.Instance.AccountInfo);
            }
            else
            {
                // Trial balance changes by the win minus 2500. A win of 10000 adds 7500, and a
                // loss subtracts 2500.
                MenuManager.Instance.NormelorNumberTrial += (_spinData.PayLinePrizeValue - 2500);
                TopHeaderManager.Instance.SetNormelorNumber(MenuManager.Instance.NormelorNumberTrial);
            }
        }

        IEnumerator HidePrizeValues()
        {
            yield return new WaitForSeconds(3f);
            // Puts the prize text back at a fixed position before clearing it.
            SlotManager<OlympiaManager>.Instance.Container.TxtPrizeValue.transform.localPosition = new Vector3(4, 84, 0);
            SlotManager<OlympiaManager>.Instance.Container.TxtPrizeValue.SetToNull();
        }

        public void ShowEffectAfterSpinDone()
        {
            // When both flags are set, only the jackpot effect plays.
            if (_isBigwin && !_isJackpot)
            {
                StartCoroutine(EffectManager.Instance.Show_Bigwin(_spinData.PayLinePrizeValue));
            }
            if (_isJackpot)
            {
                StartCoroutine(EffectManager.Instance.Show_Jackpot(_spinData.PayLinePrizeValue));
            }
            // The free-spin effect plays only when the count went up since the last call and the
            // server is not auto-spinning. The count is recorded either way.
            if (SlotManager<OlympiaManager>.Instance.GamePlayer.SlotInfo.FreeSpins > _freeSpins && !SlotManager<OlympiaManager>.Instance.GamePlayer.IsAutoSpinServer)
            {
                StartCoroutine(EffectManager.Instance.Show_Freespin());
            }
            _freeSpins = SlotManager<OlympiaManager>.Instance.GamePlayer.SlotInfo.FreeSpins;
        }

        
        public void EnableSpin()
        {
            StopShowLineWin();
        }

        public void ShowWinPrize()
        {
            // A finished enumerator cannot be run again, so a new one is made for each call and
            // stored so it can be stopped.
            _curIeShowWinPrize = IEShowWinPrize();
            StartCoroutine(_curIeShowWinPrize);
        }

        public void ShowLineSelected(int count)
        {
            if (count == 1)
            {
                for (int i = 0; i < 25; i++) OLPDrawLine.Instance.HideLine(i + 1);
            }
            for (int i = 0; i < count; i++) OLPDrawLine.Instance.ShowLine(i + 1);

        }
    }
}
