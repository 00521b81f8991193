/*
 * Routes the hub's pushes, arriving through ISlotGame, into the shared SlotRoomView flow,
 * supplying the hub, bet, balance display and jackpot text it asks for. Joins and spin results are
 * stored on Slot.GamePlayer before the base handles them. Free spins are counted here while
 * IsFreeSpin is set, and their start, remaining count and final total are passed to
 * FreeSpinManager.
 */
namespace Normelor.Slot.VuongQuocNormelor
{
    /// <summary>
    /// The VQR screen: the hub's pushes (ISlotGame) shown as SlotRoomView does; free spins go through
    /// FreeSpinManager, which counts them and shows their total.
    /// </summary>
    public class ViewManager : SlotRoomView<VuongQuocNormelorManager>, VuongQuocNormelorNew.ISlotGame
    {
        /// <summary>
        /// Set by StartFreeSpin and never cleared in this class, so ResultFreeSpin keeps counting
        /// until something else resets it.
        /// </summary>
        public bool IsFreeSpin;
        public int CountFree;
        public long TotalFreeSpinPrize;

        public int FreeSpinCount
        {
            get { return FreeSpins; }
        }

        protected override SlotHub Hub
        {
            get { return Slot.Hub; }
        }

        protected override long BetValue
        {
            get { return MenuManager.Instance.BetValue; }
        }

        protected override void ShowBalance(AccountModel account)
        {
            Slot.AccountInfo.NormelorBalance = account.NormelorBalance;
            TopHeaderManager.Instance.ShowUpdateAccountInfo(account);
        }

        protected override TextNumberHelper JackpotText
        {
            get { return TopHeaderManager.Instance.TxtJackpot; }
        }

        protected override void ResultFreeSpin(long prize)
        {
            // Outside free spins the prize is ignored, so CountFree and TotalFreeSpinPrize
            // describe only the current free-spin run.
            if (IsFreeSpin)
            {
                CountFree++;
                TotalFreeSpinPrize += prize;
            }
        }

        protected override void StartFreeSpin()
        {
            IsFreeSpin = true;
            // Zeroing both counters before FreeSpinManager starts means each run's total begins
            // from zero.
            CountFree = 0;
            TotalFreeSpinPrize = 0;
            FreeSpinManager.Instance.StartGame();
        }

        protected override void UpdateFreeSpin()
        {
            FreeSpinManager.Instance.UpdateFreeCount(FreeSpins);
        }

        protected override void ShowFreeSpinResult()
        {
            FreeSpinManager.Instance.ShowFreeSpinResult(Slot.GamePlayer.SlotInfo);
        }

        /// <summary>
        /// Slot.GamePlayer is assigned before base.JoinGame runs; because it is declared with new,
        /// it replaces the base method only for calls made through this type or an interface mapped
        /// to it.
        /// </summary>
        public new void JoinGame(GamePlayer game)
        {
            Slot.GamePlayer = game;
            base.JoinGame(game);
        }

        public new void ResultSpin(GamePlayer game)
        {
            Slot.GamePlayer = game;
            base.ResultSpin(game);
        }

        public void ResultBonusGame(BonusGameData data)
        {
            Slot.BonusData = data;
        }
    }
}
