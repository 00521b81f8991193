/*
 * Fills in SlotSpinView's steps for room slots that get the spin result whole from the hub instead
 * of from stopped reels. Spin disables the buttons and sends the line list with the merchant id;
 * the hub later calls ResultSpin, which updates the texts, balance and free spins and then calls
 * OnShowWinDone directly. LastResult links the two: CountDownAutoSpin checks the latest result
 * before another auto spin.
 */
using System.Collections;
using Normelor.Slot.VuongQuocNormelor;
using UnityEngine;

namespace Normelor.Slot
{
    /// <summary>
    /// The screen of a room slot whose result is shown as it comes (VQR, Ocean): a spin sends the
    /// lines, the result shows its session, win and balance, then SlotSpinView starts what it opened.
    /// Auto spin stops on a jackpot or a win of 8000 times the bet.
    /// </summary>
    public abstract class SlotRoomView<TSlot> : SlotSpinView<TSlot> where TSlot : SlotManager<TSlot>
    {
        public VuongQuocNormelorNew.ViewContainer Container;
        /// <summary>
        /// Sent as-is to Hub.Spin on every spin; the default plays all 20 lines.
        /// </summary>
        public string Lines = "1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20";
        public bool IsAutoSpin;
        public GamePlayer LastResult;

        protected override void Start()
        {
            base.Start();
            // The button goes through the slot manager, so whichever sub-game is current decides
            // what one play does.
            Container.BtnSpin.onClick.AddListener(() => Slot.PlayCurGameOnce());
            Container.BtnAutoSpin.onClick.AddListener(StartAutoSpin);
            Container.BtnStopAutoSpin.onClick.AddListener(StopAutoSpin);
        }

        protected abstract SlotHub Hub { get; }
        protected abstract long BetValue { get; }
        protected abstract void ShowBalance(AccountModel account);
        protected abstract TextNumberHelper JackpotText { get; }

        public void ShowStartPlay()
        {
            Container.TxtWin.text = "0";
            Container.TxtMaPhien.text = "#";
        }

        protected override void Spin()
        {
            // IsStop false marks a spin in flight: a hub message now counts as a refusal, and
            // NextSpin will not start another.
            IsStop = false;
            Container.Off_BtnSpin();
            Container.Off_BtnAutoSpin();
            Container.DisablePlayButtons();
            Hub.Spin(Lines, Slot.MerchantId);
        }

        protected override void EnablePlayButtons()
        {
            Container.EnablePlayButtons();
            Container.On_BtnSpin();
            Container.On_BtnAutoSpin();
        }

        protected override void ShowAutoSpin(bool on)
        {
            IsAutoSpin = on;
            if (on)
            {
                Container.On_BtnStopAutoSpin();
            }
            else
            {
                Container.On_BtnAutoSpin();
            }
        }

        protected override bool CountDownAutoSpin()
        {
            if (LastResult == null)
            {
                return true;
            }
            var spin = LastResult.SpinData;
            // Only a check, nothing is counted down; e.g. with BetValue 100, auto spin stops once
            // a result pays 800,000 or more, or hits the jackpot.
            return !spin.IsJackpot && spin.TotalPrizeValue < BetValue * 8000;
        }

        protected override void StopRefusedSpin()
        {
            IsStop = true;
            EnablePlayButtons();
        }

        public void JoinGame(GamePlayer game)
        {
            // Clearing the last result lets the first auto spin of a new room pass the check.
            LastResult = null;
            UpdateSlotAccountInfo(game.SlotInfo);
        }

        /// <summary>
        /// Shows the spin's session, win and balance, then goes on as the result says.
        /// </summary>
        public void ResultSpin(GamePlayer game)
        {
            LastResult = game;
            IsStop = true;
            Container.TxtMaPhien.text = "#" + game.SpinData.SpinID;
            Container.TxtWin.text = Utils.NumberGroup(game.SpinData.TotalPrizeValue);
            if (game.Account != null)
            {
                ShowBalance(game.Account);
            }
            // Free spins are updated before OnShowWinDone so it picks the free-spin branch from
            // the new count.
            ResultFreeSpin(game.SpinData.TotalPrizeValue);
            UpdateSlotAccountInfo(game.SlotInfo);
            if (IsAutoSpin && !CountDownAutoSpin())
            {
                StopAutoSpin();
            }
            OnShowWinDone();
        }

        protected virtual void ResultFreeSpin(long prize)
        {
        }

        public void UpdateJackpot(long data)
        {
            JackpotText.StartIncreaseTo(data);
        }

        public void UpdateSlotAccountInfo(SlotAccountInfo info)
        {
            if (info != null)
            {
                FreeSpins = info.FreeSpins;
            }
        }

        public void Message(string message, int timeout, int id)
        {
            // The hub passes message, timeout, id; this reorders them for the base Message.
            Message(id, message, timeout);
        }
    }
}
