/*
 * Runs the tournament slot's normal-play spin view. StartSpin checks the player, clears flags and
 * effects, and locks the buttons before calling the hub's Spin. GetDataSpin stores the result, and
 * ShowPrizeValues sets the big-win and jackpot flags from it. ShowWinPrize then runs
 * IEShowWinPrize, which reads those flags to time the payline display and fire effects. Any
 * running display is stopped through the one stored coroutine, _curIeShowWinPrize, before lines
 * are shown again.
 */
using System.Collections;
using System.Collections.Generic;
using Normelor.Slot.Olympia;
using SoundManager = Assets.Scripts.Manager.Tournament.ST_SamTruyen.Manager.SoundManager;
using UnityEngine;
using Assets.Scripts.Common;
using Assets.Scripts.Model.Tournament.SamTruyenTour;
using Assets.Scripts.Manager.Tournament.StTour.Manager;

namespace Assets.Scripts.Manager.Tournament.StTour.View {
    public class TourStSpinView : TourStBaseView, IView, ISubGame {

        public GameObject[] ObjPrizeLines;

        public GameObject[] ObjWinSlots;

        public bool IsAutoSpin;

        /// <summary>
        /// Latest spin result; null until GetDataSpin runs, and IEShowWinPrize and ShowPrizeValues
        /// skip their work while it is null.
        /// </summary>
        StSpinData _spinData;
        private int _numLine;
        private int _betValue;
        /// <summary>
        /// Handle to the payline display coroutine, kept so StopShowLineWin can stop the instance
        /// that is running.
        /// </summary>
        private IEnumerator _curIeShowWinPrize;

        /// <summary>
        /// Set by ShowPrizeValues and cleared by StartSpin; read when choosing effects and wait
        /// lengths.
        /// </summary>
        private bool _isJackpot;

        private bool _isBigwin;

        /// <summary>
        /// Free-spin count seen at the previous ShowEffectAfterSpinDone, so the free-spin effect
        /// fires only when the count goes up.
        /// </summary>
        private int _freeSpins;

        #region Interface Implementation

        private bool isPlaying;
        public override void Awake() {
            base.Awake();
        }

        public override void Start()
        {
            base.Start();
            // Gives StopShowLineWin a non-null enumerator before any win display has started.
            _curIeShowWinPrize = IEShowWinPrize();
        }

        public void Show() {
            container.PanelNormalPlay.SetActive(true);
        }

        public IEnumerator IEShow() {
            Show();
            yield return null;
        }

        public void Hide() {
            container.PanelNormalPlay.SetActive(false);
        }

        public IEnumerator IEHide() {
            Hide();
            yield return null;
        }

        public void StartSpin()
        {
            // A player balance of 0 blocks the spin only inside a session (SessionId > 0) with no
            // free spin available.
            if (SlotManager<TourSamTruyenManager>.Instance.GamePlayer == null) return;
            if (SlotManager<TourSamTruyenManager>.Instance.GamePlayer.Balance == 0
                && SlotManager<TourSamTruyenManager>.Instance.GamePlayer.SessionId > 0 && !viewManager.CanPlayFreeSpin)
                {
                return;
            }
            // Clears any big-win, jackpot or accumulate effect still showing from the previous
            // spin.
            TourStEffectManager.Instance.Hide_Bigwin();
            TourStEffectManager.Instance.Hide_Jackpot();
            TourStEffectManager.Instance.Hide_Accumulate();
            _isBigwin = false;
            _isJackpot = false;
            viewManager.IsStop = false;
            viewManager.IsOnSpinDone = true;

			SoundManager.Instance.Sound_Play_StartSpin.Play();

            SlotManager<TourSamTruyenManager>.Instance.Views.ResetAtNewSpin();
            ResetSpinData();
            // Stops any running payline display and hides all line and slot highlights before the
            // new spin starts.
            StopShowLineWin();

            container.DisablePlayButtons();

            TourStSpinManager.Instance.OnclickStartSpin();

            // Called last, after local state, effects and buttons have been reset for the new
            // spin.
            SlotManager<TourSamTruyenManager>.Instance.Hub.Spin();
        }

        void ResetSpinData()
        {
            if (_spinData != null)
            {
            }
        }

        public void StopShowLineWin()
        {
            // Only the stored enumerator is stopped, so this works only while ShowWinPrize keeps
            // _curIeShowWinPrize up to date.
            if (_curIeShowWinPrize != null)
            {
                StopCoroutine(_curIeShowWinPrize);
            }

            for (int i = 0; i < ObjWinSlots.Length; i++)
            {
                ObjWinSlots[i].SetActive(false);
            }
            for (int i = 0; i < ObjPrizeLines.Length; i++)
            {
                ObjPrizeLines[i].SetActive(false);
            }
        }

        public void GetDataSpin(StSpinData spin)
        {
            // Stops the display before the swap, so a running IEShowWinPrize cannot mix old and
            // new PrizeInfos.
            StopShowLineWin();

            _spinData = spin;
        }

        /// <summary>
        /// Shows all winning lines for 2 s and then hides them before starting the effects. In
        /// normal mode it then steps through each line for 1 s with its winning slots lit, waiting
        /// 6 s first on a big win or jackpot. Quick spin skips the stepping and waits 5 s or 2 s.
        /// Every path ends with a 2 s wait, but OnShowWinDone is not called when both server auto
        /// and IsAutoSpin are set.
        /// </summary>
        public IEnumerator IEShowWinPrize()
        {
            if (_spinData != null && _spinData.PrizeInfos != null)
            {
                yield return new WaitForSeconds(0.5f);

                int idx;
                //hien tat ca cac tia truoc
                foreach (StSpinData.PrizeInfo line in _spinData.PrizeInfos)
                {
                    idx = line.LineID.GetSafeIndex(1, 25) - 1;
                    ObjPrizeLines[idx].SetActive(true);
                }

                yield return new WaitForSeconds(2);

                //an het tia
                foreach (StSpinData.PrizeInfo line in _spinData.PrizeInfos)
                {
                    idx = line.LineID.GetSafeIndex(1, 25) - 1;
                    ObjPrizeLines[idx].SetActive(false);
                }


                // Runs after the lines are hidden and before the flag-based waits, so the big-win
                // and jackpot animations play during those waits.
                ShowEffectAfterSpinDone();

                if (!SlotManager<TourSamTruyenManager>.Instance.Views.IsQuickSpin)
                {
                    if (_isBigwin || _isJackpot)
                    {
                        yield return new WaitForSeconds(6f);
                    }

                    //chay tung tia
                    foreach (StSpinData.PrizeInfo line in _spinData.PrizeInfos)
                    {
                        idx = line.LineID.GetSafeIndex(1, 25) - 1;
                        ObjPrizeLines[idx].SetActive(true);

                        foreach (int itemIndex in line.Items)
                        {
                            // Item numbers are 1-based; subtracting one and bounding to the array
                            // length picks the slot highlight.
                            ObjWinSlots[(itemIndex - 1).GetSafeIndex(0, ObjWinSlots.Length - 1)].SetActive(true);
                        }

                        yield return new WaitForSeconds(1f);

                        foreach (int itemIndex in line.Items)
                        {
                            ObjWinSlots[(itemIndex - 1).GetSafeIndex(0, ObjWinSlots.Length - 1)].SetActive(false);
                        }

                        ObjPrizeLines[idx].SetActive(false);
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

            if (viewManager.IsAutoServer && IsAutoSpin)
            {
                yield return new WaitForSeconds(2f);
            }
            else
            {
                yield return new WaitForSeconds(2f);

                SlotManager<TourSamTruyenManager>.Instance.Views.OnShowWinDone();
            }


            
        }

        /// <summary>
        /// Must run before the win display, because it sets the flags that IEShowWinPrize and
        /// ShowEffectAfterSpinDone read. A prize of at least 100 times the session bet counts as a
        /// big win: with a bet of 1000, a prize of 100000 qualifies and 99999 does not. Ordinary
        /// wins fly coins and clear the prize text after 3 s. Big wins and jackpots instead show
        /// the player's total score, and a prize of 0 or less plays the lose sound.
        /// </summary>
        public void ShowPrizeValues() { 
            if (_spinData == null)
                return;

            _isJackpot = _spinData.IsWinJackpot;

            if (_spinData.PrizeValue > 0)
            {
                if (_spinData.PrizeValue >= 100 * SlotManager<TourSamTruyenManager>.Instance.RoomInfo.SessionData.BetValue)
                {
                    _isBigwin = true;

                }

                if (!_isBigwin && !_isJackpot)
                {
                    StartCoroutine(TourStEffectManager.Instance.Show_Flycoin(_spinData.PrizeValue));

                    StartCoroutine(HidePrizeValues());

                }
                else
                {
                    container.TxtWin.text = SlotManager<TourSamTruyenManager>.Instance.GamePlayer.TotalScore.ToString().NumberGroup();

                }
            }
            else
            {
                viewManager.SetWinValue(_spinData.PrizeValue);
                SoundManager.Instance.Sound_Play_Lose.Play();

            }

        }

        IEnumerator HidePrizeValues()
        {
            yield return new WaitForSeconds(3f);

            container.TxtPrizeValue.transform.localPosition = new Vector3(4f, 84f, 0f);
            // Moves the prize text back to its fixed position and clears it, so the next win
            // starts from a blank label.
            container.TxtPrizeValue.SetToNull();

        }

        public void ShowEffectAfterSpinDone()
        {
            // A jackpot takes precedence, so the big-win effect is skipped when both flags are
            // set.
            if (_isBigwin && !_isJackpot)
            {
                StartCoroutine(TourStEffectManager.Instance.Show_Bigwin(_spinData.PrizeValue));

            }

            if (_isJackpot)
            {
                StartCoroutine(TourStEffectManager.Instance.Show_Jackpot(_spinData.JackpotValue));
            }

            // For example, a stored 0 and a new count of 5 plays the effect; a later count of 4
            // does not, but it is stored.
            if (SlotManager<TourSamTruyenManager>.Instance.GamePlayer.SpinData.FreeSpin > _freeSpins)
            {
                StartCoroutine(TourStEffectManager.Instance.Show_Freespin());
            }

            _freeSpins = SlotManager<TourSamTruyenManager>.Instance.GamePlayer.SpinData.FreeSpin;

        }

        public void EnableSpin()
        {
            StopShowLineWin();
        }
        public void ShowWinPrize()
        {
            // A fresh enumerator is made each time and stored, so StopShowLineWin can stop this
            // exact run.
            _curIeShowWinPrize = IEShowWinPrize();
            StartCoroutine(_curIeShowWinPrize);
        }void ISubGame.SetLastGame(ISubGame subGame)
        {
            lastGame = subGame;
        }

        ISubGame lastGame;

        ISubGame ISubGame.GetLastGame()
        {
            return lastGame;
        }
        #endregion

        public void ShowLineSelected(int count)
        {
            if (count == 1)
            {
                for (int i = 0; i < 25; i++)
                {
                    ObjPrizeLines[i].SetActive(false);
                }
            }
            for (int i = 0; i < count; i++)
            {
                ObjPrizeLines[i].SetActive(true);
            }
        }


        public void PlayStart() {
            isPlaying = true;
        }

        public void PlayPause() {
            isPlaying = false;
            StopShowLineWin();
        }

        public void PlayResume() {
            isPlaying = true;

            // Resuming clears any leftover payline display through EnableSpin.
            PlayOne();
        }

        public void PlayOne() {
            EnableSpin();
        }

        public void PlayFast() {
        }

        public void PlayReset() {
            isPlaying = false;
        }

        public bool IsPlaying() {
            return isPlaying;
        }

        public void PlayLostConnect() {
            // A lost connection clears the payline and slot highlights so none stay lit.
            EnableSpin();
        }

    }
}
