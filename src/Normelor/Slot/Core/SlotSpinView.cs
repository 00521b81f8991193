using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot
{
    /// <summary>
    /// The part of a 25-line slot screen (Olympia, Dancing) that drives SlotManager's sub-games: normal
    /// spin, auto spin counted down, free spins and the bonus. After a spin's win is shown,
    /// OnShowWinDone starts what the result opened or the next spin. The game gives the steps.
    /// </summary>
    public abstract class SlotSpinView<TSlot> : SlotMessages where TSlot : SlotManager<TSlot>
    {
        public SubGameView ViewNormal = new SubGameView();
        public SubGameView ViewAuto = new SubGameView();
        public SubGameView ViewFree = new SubGameView();
        public SubGameView ViewBonus = new SubGameView();

        public bool IsStop = true;
        public bool IsOnSpinDone;
        public bool IsQuickSpin;
        public bool IsAutoServer;
        public bool CanPlayBonus;
        public int FreeSpins;
        public float NextSpinDelay = 1f;

        private bool _refused;

        protected TSlot Slot
        {
            get { return SlotManager<TSlot>.Instance; }
        }

        protected virtual void Awake()
        {
            ViewNormal.OnOne = Spin;
            ViewNormal.OnResume = EnableSpin;
            ViewAuto.OnOne = AutoSpinOnce;
            ViewAuto.OnResume = () => StartCoroutine(NextSpin());
            ViewAuto.OnReset = () => ShowAutoSpin(false);
            ViewFree.OnStart = () =>
            {
                StartFreeSpin();
                StartCoroutine(NextSpin());
            };
            ViewFree.OnOne = Spin;
            ViewFree.OnResume = () => StartCoroutine(NextSpin());
        }

        protected virtual void Start()
        {
            Slot.SetFreeSpinGame(ViewFree);
            Slot.SetAutoSpinGame(ViewAuto);
            Slot.SetBonusGame(ViewBonus);
            Slot.SetNormalSpinGame(ViewNormal);
            Slot.SetShowMessage(this);
        }

        protected void EnableSpin()
        {
            if (IsStop)
            {
                EnablePlayButtons();
            }
        }

        private IEnumerator NextSpin()
        {
            yield return new WaitForSeconds(NextSpinDelay);
            if (IsStop)
            {
                Slot.PlayCurGameOnce();
            }
        }

        public void StartAutoSpin()
        {
            ShowAutoSpin(true);
            Slot.PlayAutoSpin();
            Slot.PlayCurGameOnce();
        }

        public void StopAutoSpin()
        {
            if (ViewAuto.IsPlaying())
            {
                Slot.ResumeLastGame(ViewAuto);
            }
            else
            {
                ViewAuto.PlayReset();
            }
        }

        /// <summary>
        /// One auto spin, counted down on the game's auto-spin times; at zero auto spin ends.
        /// </summary>
        private void AutoSpinOnce()
        {
            if (CountDownAutoSpin())
            {
                Spin();
            }
            else
            {
                StopAutoSpin();
            }
        }

        /// <summary>
        /// After the win is shown: the bonus, the free spins, the next auto spin, or the buttons back.
        /// </summary>
        public void OnShowWinDone()
        {
            IsOnSpinDone = false;
            if (CanPlayBonus)
            {
                Slot.PlayBonusGame();
            }
            else if (ViewFree.IsPlaying())
            {
                if (FreeSpins > 0)
                {
                    UpdateFreeSpin();
                    StartCoroutine(NextSpin());
                }
                else
                {
                    ShowFreeSpinResult();
                }
            }
            else if (FreeSpins > 0)
            {
                Slot.PlayFreeSpin();
            }
            else if (ViewAuto.IsPlaying())
            {
                StartCoroutine(NextSpin());
            }
            else
            {
                EnableSpin();
            }
        }

        /// <summary>
        /// A message during a spin means the server refused it: the reels stop on the items shown.
        /// </summary>
        public void Message(int id, string message, int timeout)
        {
            ShowMessage(message, Seconds(timeout));
            if (!IsStop)
            {
                _refused = true;
                StopRefusedSpin();
                StopAutoSpin();
            }
        }

        /// <summary>
        /// A spin's result: its session shown, the real balance kept, and the reels stopped on its 15 items.
        /// </summary>
        protected void TakeSpin(Text session, long spinId, string slots, AccountModel account, AccountModel slotAccount, bool isPlayReal)
        {
            session.text = "#" + spinId;
            if (isPlayReal && account != null)
            {
                slotAccount.NormelorBalance = account.NormelorBalance;
            }
            StopReels(slots.Split(',').Select(int.Parse).ToList());
        }

        /// <summary>
        /// Called by the reels when they stopped: the win is shown, then OnShowWinDone goes on; a refused
        /// spin has no win and goes on at once.
        /// </summary>
        public void OnSpinDone()
        {
            IsStop = true;
            if (_refused)
            {
                _refused = false;
                OnShowWinDone();
            }
            else
            {
                ShowWin();
            }
        }

        /// <summary>One auto spin used from the game's count, shown on its text; false when none is left.</summary>
        protected static bool CountDown(ref int times, VuongQuocNormelorNew.TextValueUpDown text)
        {
            if (times <= 0)
            {
                return false;
            }
            times--;
            text.setCustomValue(times.ToString());
            return true;
        }

        /// <summary>A message's time as the game's hub gives it, in seconds.</summary>
        protected virtual float Seconds(int timeout)
        {
            return timeout;
        }

        protected virtual void StopReels(List<int> items)
        {
        }

        protected virtual void ShowWin()
        {
        }

        protected abstract void Spin();
        protected abstract void EnablePlayButtons();
        protected abstract void ShowAutoSpin(bool on);
        protected abstract bool CountDownAutoSpin();
        protected abstract void StartFreeSpin();
        protected abstract void UpdateFreeSpin();
        protected abstract void ShowFreeSpinResult();
        protected abstract void StopRefusedSpin();
    }
}
