/*
 * Runs one spin round of the normal game and then presents its result. StartSpin clears leftover
 * effects and data, reads the line count and bet from MenuManager, starts the reels and asks
 * either the trial manager or the hub for a result. The result comes in through GetDataSpin.
 * ShowPrizeValues then sets the jackpot and big win flags and updates the win text and balance,
 * and ShowWinPrize starts a coroutine that shows the winning lines and effects and finally reports
 * back to the view. _spinData and the two flags are shared by these steps, so ShowPrizeValues must
 * run before ShowEffectAfterSpinDone for the flags to be set.
 */
using UnityEngine;
using System.Collections;

namespace Normelor.Slot.Dancing
{
    public class NormalGameManager : BSingleton<NormalGameManager>
    {
        public GameObject NormalGameContainer;
        /// <summary>
        /// Read by MenuManager and by the win display; while it is true, a win of at least 80 × 100
        /// × bet or any jackpot stops auto spin.
        /// </summary>
        public bool IsAutoSpin = false;

        private SpinData _spinData;
        private int _numLine;
        private int _betValue;

        /// <summary>
        /// Handle to the running win display, kept so that StopShowLineWin can stop it.
        /// </summary>
        private IEnumerator _curIeShowWinPrize;
        private bool _isJackpot = false;
        private bool _isBigwin = false;

        private void Start()
        {
            // Gives the handle an enumerator before any spin; ShowWinPrize replaces it each round.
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
            // No spin is started without a player object.
            if (SlotManager<DancingManager>.Instance.GamePlayer == null)
            {
                return;
            }

            // Ẩn các hiệu ứng cũ để tránh chạy chồng nhau
            EffectManager.Instance.HideEffect_Bigwin();
            EffectManager.Instance.HideEffect_Jackpot();
            EffectManager.Instance.HideEffect_Crazy();
            EffectManager.Instance.HideEffect_Freespin();

            SlotManager<DancingManager>.Instance.Container.TxtMaphien.text = string.Empty;

            // The flags are reset each round, and ShowPrizeValues sets them again from the new
            // result.
            _isBigwin = false;
            _isJackpot = false;

            SlotManager<DancingManager>.Instance.View.IsStop = false;
            SlotManager<DancingManager>.Instance.View.IsOnSpinDone = true;

            // Line count and bet are captured now, so the request uses the values in force when
            // the spin started.
            _numLine = MenuManager.Instance.LineNumber;
            _betValue = MenuManager.Instance.GetBetValue();

            SoundManager.Instance.Sound_Play_StartSpin.Play();
            SlotManager<DancingManager>.Instance.View.ResetAtNewSpin();

            ResetSpinData();
            StopShowLineWin();
            // Disable tat cac nut trong luc quay
            SlotManager<DancingManager>.Instance.Container.DisablePlayButtons();

            SpinManager.Instance.OnclickStartSpin();

            // Trial spins draw a local random result; real spins send a ticket spin while free
            // tickets remain, otherwise a paid spin with the captured lines and bet.
            if (!MenuManager.IsPlayReal)
            {
                DancingTrialManager.Instance.RandomResult();
            }
            else
            {
                if (SlotManager<DancingManager>.Instance.View.FreeTickets > 0)
                {
                    SlotManager<DancingManager>.Instance.Hub.SpinTicket(SlotManager<DancingManager>.Instance.MerchantId);
                }
                else
                {
                    SlotManager<DancingManager>.Instance.Hub.Spin(_numLine, 1, _betValue, SlotManager<DancingManager>.Instance.MerchantId);
                }
            }
        }

        /// <summary>
        /// Clears the previous result in place so old lines or prizes are not reused before new
        /// data arrives; before the first result there is nothing to clear.
        /// </summary>
        private void ResetSpinData()
        {
            if (_spinData != null)
            {
                _spinData.PrizeLines = null;
                _spinData.PayLinePrizeValue = 0;
                _spinData.SpinID = 0;
            }
        }

        public void StopShowLineWin()
        {
            if (_curIeShowWinPrize != null)
            {
                StopCoroutine(_curIeShowWinPrize);
            }

            DCDrawLine.Instance.HideAllLine();
        }

        /// <summary>
        /// Stops any running win display before storing the new result, because that coroutine
        /// reads _spinData.
        /// </summary>
        public void GetDataSpin(SpinData spin)
        {
            StopShowLineWin();
            _spinData = spin;
        }

        public IEnumerator IEShowWinPrize()
        {
            // When there are winning lines: show them all, wait 3 s if wilds expanded or 2 s
            // otherwise, hide them, start any big win or jackpot effect and wait 8 s more for it,
            // then, outside quick spin, show each line for 1.5 s while its items animate.
            if (_spinData.PrizeLines != null)
            {
                foreach (var line in _spinData.PrizeLines)
                {
                    DCDrawLine.Instance.ShowLine(line.LineID);
                }

                if (SpinManager.Instance.IsExpandWild)
                {
                    yield return new WaitForSeconds(3f);
                }
                else
                {
                    yield return new WaitForSeconds(2f);
                }

                foreach (var line in _spinData.PrizeLines)
                {
                    DCDrawLine.Instance.HideLine(line.LineID);
                }

                ShowEffectAfterSpinDone();

                if (_isBigwin || _isJackpot)
                   yield return new WaitForSeconds(8f);

                if (!SlotManager<DancingManager>.Instance.View.IsQuickSpin)
                {
                    foreach (var line in _spinData.PrizeLines)
                    {
                        DCDrawLine.Instance.ShowLine(line.LineID);
                        foreach (var item in line.Items)
                        {
                            // item.Value is one-based; it is reduced by one and passed to
                            // Utils.GetSafeIndex with bounds 0 and 14, so a Value of 7 gives index
                            // 6.
                            int slotIndex = Utils.GetSafeIndex(item.Value - 1, 0, 14);
                            SpinManager.Instance.ListItem[slotIndex].MakeAnim();

                            // The gold wild overlay on that cell also animates when gold items are
                            // in play and the overlay is visible.
                            if (SpinManager.Instance.IsItemGold && SpinManager.Instance.ListWildGold[slotIndex].gameObject.activeInHierarchy)
                            {
                                SpinManager.Instance.ListWildGold[slotIndex].SetId(1);
                                SpinManager.Instance.ListWildGold[slotIndex].MakeAnim();
                            }
                        }
                        yield return new WaitForSeconds(1.5f);
                        DCDrawLine.Instance.HideLine(line.LineID);
                    }
                }
            }
            else if (SpinManager.Instance.IsExpandWild)
            {
                yield return new WaitForSeconds(3f);
            }
            else
            {
                yield return new WaitForSeconds(2f);
            }

            // While server auto spin and local auto spin are both on, this only waits 2 s and
            // skips OnShowWinDone; otherwise the view is told the display has finished.
            if (SlotManager<DancingManager>.Instance.View.IsAutoServer && IsAutoSpin)
            {
                yield return new WaitForSeconds(2f);
            }
            else
            {
               SlotManager<DancingManager>.Instance.View.OnShowWinDone();
            }
        }

        public void ShowPrizeValues()
        {
            // For a positive win, any prize line with PrizeID 1 marks a jackpot, and a win of at
            // least 100 × bet with a positive total bet marks a big win, so at bet 1000 that means
            // 100000 or more.
            if (_spinData!=null && _spinData.PayLinePrizeValue > 0)
            {
                foreach (SpinData.PrizeLine prizeLine in _spinData.PrizeLines)
                {
                    //hien thi Jackpot
                    if (prizeLine.PrizeID == 1)
                    {
                        _isJackpot = true;
                        break;
                    }
                }

                if (_spinData.PayLinePrizeValue >= MenuManager.Instance.GetBetValue() * 100 && _spinData.TotalBetValue > 0)
                {
                    _isBigwin = true;
                }
                // Smaller wins get flying coins and the prize text hidden after 3 s; big wins and
                // jackpots set the win text directly.
                if (!_isBigwin && !_isJackpot)
                {
                    StartCoroutine(EffectManager.Instance.Show_Flycoin(_spinData.PayLinePrizeValue));
                    StartCoroutine(HidePrizeValues());
                }
                else
                {
                    SlotManager<DancingManager>.Instance.Container.TxtWin.text = Utils.NumberGroup(_spinData.PayLinePrizeValue.ToString());
                }
            }
            else
            {
                // With no win, the view receives the value and the lose sound plays.
                SlotManager<DancingManager>.Instance.View.SetWinValue(_spinData.PayLinePrizeValue);
                SoundManager.Instance.Sound_Play_Lose.Play();
            }

            if (MenuManager.IsPlayReal)
            {
                TopHeaderManager.Instance.ShowUpdateAccountInfo(SlotManager<DancingManager>.Instance.AccountInfo);
            }
            else
            {
                // The trial balance adds the win and subtracts the fixed 2500 stake, so 50,000,000
                // with a 10000 win becomes 50,007,500.
                MenuManager.Instance.NormelorNumberTrial += _spinData.PayLinePrizeValue - 2500L;
                TopHeaderManager.Instance.SetNormelorNumber(MenuManager.Instance.NormelorNumberTrial);
            }
        }

        private IEnumerator HidePrizeValues()
        {
            yield return new WaitForSeconds(3f);
            SlotManager<DancingManager>.Instance.Container.TxtPrizeValue.SetToNull();
            SlotManager<DancingManager>.Instance.Container.ImgPrizeValue.SetActive(false);
        }

        public void ShowEffectAfterSpinDone()
        {
            if (_isBigwin && !_isJackpot)
            {
                // Auto spin stops on a big win only at 80 × 100 × bet or more, for example
                // 8,000,000 at bet 1000; a jackpot stops it at any size.
                if (IsAutoSpin && _spinData.PayLinePrizeValue >= MenuManager.Instance.GetBetValue() * 80 * 100)
                    SlotManager<DancingManager>.Instance.View.StopAutoSpin();
                StartCoroutine(EffectManager.Instance.ShowEffect_Bigwin(_spinData.PayLinePrizeValue));
            }

            if (_isJackpot)
            {
                if(IsAutoSpin)
                    SlotManager<DancingManager>.Instance.View.StopAutoSpin();
                StartCoroutine(EffectManager.Instance.ShowEffect_Jackpot(_spinData.PayLinePrizeValue));
            }
        }

        public void EnableSpin()
        {
            StopShowLineWin();

        }

        public void ShowWinPrize()
        {
            // A new enumerator is made each time because an iterator runs only once, and the
            // handle is stored so that StopShowLineWin can stop it.
            _curIeShowWinPrize = IEShowWinPrize();
            StartCoroutine(_curIeShowWinPrize);
        }

        public void ShowLineSelected(int count)
        {
            if (count == 1)
            {
                for (int i = 0; i < 25; i++)
                {
                    DCDrawLine.Instance.HideLine(i + 1);
                }
            }

            for (int i = 0; i < count; i++)
            {
                DCDrawLine.Instance.ShowLine(i + 1);
            }
        }
    }
}
