/*
 * Shows the VQR New slot screen and drives its spin loop. Awake wires callbacks into four
 * SubGameViews (normal, auto, free, bonus) and Start hands them to SlotManager. ResultSpin stores
 * the hub's result in _result and passes the 15 item ids to SpinManager; OnSpinDone, called when
 * the reels stop, takes that result, shows it and picks the single next step. IsSpinDone is false
 * from Spin until OnSpinDone, and EnableSpin, NextSpin and Message all check it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Normelor.Slot.VuongQuocNormelor;
using UnityEngine;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    /// <summary>
    /// The VQR New screen: takes the hub's pushes (ISlotGame), shows each spin's result and drives
    /// SlotManager's sub-games (normal spin, auto spin, free spins, bonus).
    /// </summary>
    public class ViewManager : SlotMessages, ISlotGame
    {
        public ViewContainer Container;

        public SubGameView ViewNormal = new SubGameView();
        public SubGameView ViewAuto = new SubGameView();
        public SubGameView ViewFree = new SubGameView();
        public SubGameView ViewBonus = new SubGameView();

        public bool IsFreeSpin;
        public bool CanPlayBonus;
        public bool IsBigwinX8000;
        /// <summary>
        /// While false, EnableSpin and NextSpin do nothing, and Message treats a server message as
        /// a refused spin.
        /// </summary>
        public bool IsSpinDone = true;
        public int FreeSpinCount;
        public int CountFree;
        public int CountJackpot;
        public long TotalFreeSpinPrize;
        public List<int> LastLines = Enumerable.Range(1, 20).ToList();
        public string StrLastLines;
        public float NextSpinDelay = 1f;

        /// <summary>
        /// Set by ResultSpin and taken and cleared by OnSpinDone; Message clears it so a refused
        /// spin reaches OnSpinDone as null.
        /// </summary>
        private GamePlayer _result;

        private VQRNewManager Slot
        {
            get { return SlotManager<VQRNewManager>.Instance; }
        }

        private void Awake()
        {
            // Built once here; ShowStartPlay copies it into the lines sent with each real spin.
            StrLastLines = Utils.ConvertToString(LastLines);
            ViewNormal.OnOne = Spin;
            ViewNormal.OnResume = EnableSpin;
            ViewAuto.OnStart = () => Container.On_BtnStopAutoSpin();
            ViewAuto.OnOne = Spin;
            // Auto and free spins resume through NextSpin, so they start the next spin after a
            // delay without waiting for a click.
            ViewAuto.OnResume = () => StartCoroutine(NextSpin());
            ViewAuto.OnReset = () => NormalGameManager.Instance.IsAutoSpin = false;
            ViewFree.OnStart = () =>
            {
                IsFreeSpin = true;
                TotalFreeSpinPrize = 0;
                CountFree = 0;
                FreeSpinManager.Instance.StartGame();
                StartCoroutine(NextSpin());
            };
            ViewFree.OnOne = Spin;
            ViewFree.OnResume = () => StartCoroutine(NextSpin());
            ViewBonus.OnShow = () => Slot.PlayBonusGame();
            ViewBonus.OnStart = () => BonusManager.Instance.StartGame();
        }

        private void Start()
        {
            // Awake has already filled these views' callbacks, so they are complete when
            // SlotManager receives them.
            Slot.SetFreeSpinGame(ViewFree);
            Slot.SetAutoSpinGame(ViewAuto);
            Slot.SetBonusGame(ViewBonus);
            Slot.SetNormalSpinGame(ViewNormal);
            Slot.SetShowMessage(this);
            Container.BtnSpin.onClick.AddListener(OnClickSpin);
            Container.BtnAutoSpin.onClick.AddListener(StartAutoSpin);
            Container.BtnStopAutoSpin.onClick.AddListener(StopAutoSpin);
            Container.BtnLines.onClick.AddListener(() => Container.PanelSelectLines.SetActive(true));
            Container.BtnBackRoom.onClick.AddListener(() => MenuManager.Instance.BackToSelectRoom());
            Container.BtnPlayTry.onClick.AddListener(() => MenuManager.Instance.PlayTry());
            Container.BtnPlayReal.onClick.AddListener(() => MenuManager.Instance.PlayReal());
        }

        public void ShowStartPlay()
        {
            TopHeaderManager.Instance.Show();
            NormalGameManager.Instance.ListLines = StrLastLines;
            MenuManager.Instance.SetNumberLine(LastLines.Count);
        }

        public void OnClickSpin()
        {
            Slot.PlayCurGameOnce();
        }

        public void StartAutoSpin()
        {
            NormalGameManager.Instance.IsAutoSpin = true;
            Slot.PlayAutoSpin();
            Slot.PlayCurGameOnce();
        }

        /// <summary>
        /// If the auto view is running, SlotManager resumes its last game with it; otherwise
        /// PlayReset runs, and its OnReset clears the flag a second time.
        /// </summary>
        public void StopAutoSpin()
        {
            NormalGameManager.Instance.IsAutoSpin = false;
            Container.On_BtnAutoSpin();
            if (ViewAuto.IsPlaying())
            {
                Slot.ResumeLastGame(ViewAuto);
            }
            else
            {
                ViewAuto.PlayReset();
            }
        }

        private void Spin()
        {
            // Cleared before the request goes out, so button clicks and a pending NextSpin cannot
            // start a second spin.
            IsSpinDone = false;
            NormalGameManager.Instance.Spin();
        }

        private void EnableSpin()
        {
            if (!IsSpinDone)
            {
                return;
            }
            Container.EnablePlayButtons();
            Container.On_BtnSpin();
            Container.On_BtnAutoSpin();
        }

        private IEnumerator NextSpin()
        {
            yield return new WaitForSeconds(NextSpinDelay);
            // A result still pending after the delay cancels this step, so only one spin is ever
            // in flight.
            if (IsSpinDone)
            {
                Slot.PlayCurGameOnce();
            }
        }

        #region ISlotGame

        public void JoinGame(GamePlayer game)
        {
            Slot.GamePlayer = game;
            UpdateSlotAccountInfo(game.SlotInfo);
        }

        /// <summary>
        /// Keeps the result and stops the reels on its 15 items; OnSpinDone shows it.
        /// </summary>
        public void ResultSpin(GamePlayer game)
        {
            _result = game;
            Slot.GamePlayer = game;
            var spin = game.SpinData;
            Container.TxtMaPhien.text = "#" + spin.SpinID;
            // The long cast keeps the product from overflowing int; with a bet of 100 the
            // threshold is 800,000.
            IsBigwinX8000 = spin.TotalPrizeValue >= (long)MenuManager.Instance.BetValue * 8000;
            // Zero without a jackpot; otherwise the number of lines with PrizeID 4, at least one,
            // so a jackpot with two such lines gives 2 and one with none gives 1.
            CountJackpot = spin.IsJackpot ? Mathf.Max(1, spin.PrizeLines.Count(l => l.PrizeID == 4)) : 0;
            CanPlayBonus = !string.IsNullOrEmpty(spin.GoldMinerData);
            // Free-spin totals accumulate when a result arrives, not when the reels stop.
            if (IsFreeSpin)
            {
                TotalFreeSpinPrize += spin.TotalPrizeValue;
                CountFree++;
            }
            // Without SlotInfo, FreeSpinCount keeps its previous value.
            if (game.SlotInfo != null)
            {
                FreeSpinCount = game.SlotInfo.FreeSpins;
            }
            // SlotsData such as "3,7,1,..." is split and parsed; any element that is not a number
            // makes int.Parse throw.
            SpinManager.Instance.GetData(spin.SlotsData.Split(',').Select(int.Parse).ToList());
        }

        /// <summary>
        /// Called by SpinManager when the reels stopped: shows the win and the balance, then starts
        /// what the result opened (bonus, free spins) or the next auto spin.
        /// </summary>
        public void OnSpinDone()
        {
            IsSpinDone = true;
            var game = _result;
            _result = null;
            // A missing result, such as one dropped by Message, ends auto play and unlocks the
            // buttons.
            if (game == null)
            {
                StopAutoSpin();
                EnableSpin();
                return;
            }
            var spin = game.SpinData;
            ShowBalance(game);
            if (spin.PrizeLines != null)
            {
                foreach (var line in spin.PrizeLines)
                {
                    DrawLine.Instance.ShowLine(line.LineID);
                }
            }
            // Only one effect plays; with a bet of 100, a win of 10,000 or more gets the big-win
            // effect and 1 to 9,999 the coin effect.
            if (spin.IsJackpot)
            {
                StartCoroutine(EffectManager.Instance.ShowEffectJackpot(spin.TotalPrizeValue));
            }
            else if (spin.TotalPrizeValue >= (long)MenuManager.Instance.BetValue * 100)
            {
                StartCoroutine(EffectManager.Instance.ShowEffectBigwin(spin.TotalPrizeValue));
            }
            else if (spin.TotalPrizeValue > 0)
            {
                StartCoroutine(EffectManager.Instance.Show_Tienbay(spin.TotalPrizeValue));
            }

            // Clearing the flag here sends the branches below to EnableSpin instead of NextSpin,
            // unless a bonus or free spins follow.
            if (NormalGameManager.Instance.IsAutoSpin && (spin.IsJackpot || IsBigwinX8000))
            {
                StopAutoSpin();
            }
            // Only one next step runs, in this order: bonus, entering free spins, continuing free
            // spins, next auto spin, or unlocking the buttons.
            if (CanPlayBonus)
            {
                StartCoroutine(EffectManager.Instance.ShowEffectBonus(spin.StartBonus));
            }
            else if (FreeSpinCount > 0 && !IsFreeSpin)
            {
                StartCoroutine(EffectManager.Instance.ShowEffectFree());
                Slot.PlayFreeSpin();
            }
            else if (IsFreeSpin)
            {
                // Continues while the server reports spins left; at zero the run's total is shown.
                if (FreeSpinCount > 0)
                {
                    FreeSpinManager.Instance.UpdateFreeCount(FreeSpinCount);
                    StartCoroutine(NextSpin());
                }
                else
                {
                    FreeSpinManager.Instance.ShowFreeSpinResult(game.SlotInfo);
                }
            }
            else if (NormalGameManager.Instance.IsAutoSpin)
            {
                StartCoroutine(NextSpin());
            }
            else
            {
                EnableSpin();
            }
        }

        private void ShowBalance(GamePlayer game)
        {
            if (MenuManager.IsPlayReal)
            {
                if (game.Account != null)
                {
                    Slot.AccountInfo.NormelorBalance = game.Account.NormelorBalance;
                    TopHeaderManager.Instance.ShowUpdateAccountInfo(game.Account);
                }
            }
            else
            {
                if (!IsFreeSpin)
                {
                    // Trial play charges bet times lines except during free spins, then adds the
                    // win; starting from 10,000,000 with bet 100, 20 lines and a 500 win leaves
                    // 9,998,500.
                    MenuManager.Instance.NormelorNumberPlayTry -= (long)MenuManager.Instance.BetValue * LastLines.Count;
                }
                MenuManager.Instance.NormelorNumberPlayTry += game.SpinData.TotalPrizeValue;
                TopHeaderManager.Instance.TxtNormelorNumber.SetTo(MenuManager.Instance.NormelorNumberPlayTry);
            }
        }

        public void ResultBonusGame(BonusGameData data)
        {
            Slot.BonusData = data;
        }

        public void UpdateJackpot(long data)
        {
            TopHeaderManager.Instance.TxtJackpot.StartIncreaseTo(data);
        }

        public void UpdateSlotAccountInfo(SlotAccountInfo info)
        {
            // A null info leaves everything unchanged; the ticket count is shown only when above
            // zero.
            if (info == null)
            {
                return;
            }
            FreeSpinCount = info.FreeSpins;
            Container.TxtVeFree.gameObject.SetActive(info.TicketBalance > 0);
            Container.TxtVeFree.text = info.TicketBalance.ToString();
        }

        /// <summary>
        /// A message during a spin means the server refused it: the reels stop on their default items.
        /// </summary>
        public void Message(string message, int timeout, int id)
        {
            ShowMessage(message, timeout);
            // A message that arrives while a spin is pending drops its result and forces the reels
            // to stop.
            if (!IsSpinDone)
            {
                _result = null;
                SpinManager.Instance.StopTimeOut();
                SpinManager.Instance.ForceStopSpin();
            }
        }

        #endregion
    }
}
