/*
 * Links the Dancing screen to the shared spin flow of SlotSpinView. Awake hands the crazy bonus to
 * the hub, and Start connects the spin and stop-auto buttons. Server pushes arrive through the
 * ISlotGame methods and pass through UpdateSlotAccountInfo, which copies free spins, bonus
 * permission and ticket balance into the view and into the stored GamePlayer. The overrides send
 * spinning and prize display to NormalGameManager, reel stops to SpinManager, and free-spin
 * display to FreeSpinManager. FreeTickets is written both by UpdateSlotAccountInfo and by
 * AccountTicket, so whichever runs last sets the count.
 */
using System.Collections.Generic;

namespace Normelor.Slot.Dancing
{
    /// <summary>
    /// The Dancing screen: takes the hub's pushes (ISlotGame), hands each spin to the reels and
    /// NormalGameManager, and runs the sub-games through SlotSpinView; free tickets are spun first.
    /// </summary>
    public class ViewManager : SlotSpinView<DancingManager>, ISlotGame
    {
        public ViewContainer Container;
        public int FreeTickets;

        protected override void Awake()
        {
            base.Awake();
            // Dancing has no local bonus board: starting the bonus asks the hub to play it, and
            // the outcome comes back through ResultBonusGame.
            ViewBonus.OnStart = () => Slot.Hub.PlayCrazyBonusAll();
        }

        protected override void Start()
        {
            base.Start();
            // The button goes through the manager's PlayCurGameOnce rather than calling Spin
            // directly, so the manager decides how the current game is played.
            Container.BtnSpin.onClick.AddListener(() => Slot.PlayCurGameOnce());
            Container.BtnStopAutoSpin.onClick.AddListener(StopAutoSpin);
        }

        public void ShowStartPlay()
        {
            Container.TxtWin.text = "0";
            // The session id text is cleared here, while Olympia shows "#" instead.
            Container.TxtMaphien.text = string.Empty;
            MenuManager.Instance.Show();
        }

        protected override void Spin()
        {
            NormalGameManager.Instance.StartSpin();
        }

        protected override void EnablePlayButtons()
        {
            Container.EnablePlayButtons();
            NormalGameManager.Instance.EnableSpin();
        }

        protected override void ShowAutoSpin(bool on)
        {
            NormalGameManager.Instance.IsAutoSpin = on;
            // The mask, the stop button and the counter are switched together with
            // NormalGameManager's flag, so all four always agree.
            Container.PanelAutoMask.SetActive(on);
            Container.BtnStopAutoSpin.gameObject.SetActive(on);
            Container.TxtNumAutoSpin.gameObject.SetActive(on);
        }

        protected override bool CountDownAutoSpin()
        {
            // AutoSpinTime is passed by ref, so CountDown works on the menu's own stored count and
            // shows it in TxtNumAutoSpin.
            return CountDown(ref MenuManager.Instance.AutoSpinTime, Container.TxtNumAutoSpin);
        }

        protected override void StartFreeSpin()
        {
            FreeSpinManager.Instance.StartGame();
            UpdateFreeSpin();
        }

        protected override void UpdateFreeSpin()
        {
            // Dancing's FreeSpinManager takes a second argument, passed as 0 here; Olympia's call
            // passes only the count.
            FreeSpinManager.Instance.UpdateFreeCount(FreeSpins, 0);
        }

        protected override void ShowFreeSpinResult()
        {
            // Reads SlotInfo from the last stored GamePlayer, which UpdateSlotAccountInfo keeps
            // current.
            FreeSpinManager.Instance.ShowFreeSpinResult(Slot.GamePlayer.SlotInfo);
        }

        protected override void StopRefusedSpin()
        {
            SpinManager.Instance.ForceStopSpin();
        }

        public void HidePanelAuto()
        {
            Container.PanelAutoSetting.SetActive(false);
        }

        /// <summary>Asks the server for the player's free tickets (the answer comes to AccountTicket).</summary>
        public void UpdateFreeTicket()
        {
            Slot.Hub.CallGetTicket();
        }

        public void ResetAtNewSpin()
        {
            Container.TxtWin.text = "0";
            Container.TxtPrizeValue.SetToNull();
            // Along with the win text and prize counter, the prize image is hidden, so the
            // previous spin's prize doesn't stay on screen.
            Container.ImgPrizeValue.SetActive(false);
        }

        public void SetWinValue(long value)
        {
            Container.TxtWin.text = Utils.NumberGroup(value);
        }

        protected override void ShowWin()
        {
            // Prize values are shown before the win prize.
            NormalGameManager.Instance.ShowPrizeValues();
            NormalGameManager.Instance.ShowWinPrize();
        }

        protected override void StopReels(List<int> items)
        {
            SpinManager.Instance.GetData(items);
        }

        #region ISlotGame

        public void JoinGame(GamePlayer game)
        {
            // GamePlayer is stored before UpdateSlotAccountInfo, so that method's null check finds
            // it and writes the new SlotInfo back into it.
            Slot.GamePlayer = game;
            UpdateSlotAccountInfo(game.SlotInfo);
            TopHeaderManager.Instance.ShowUpdateAccountInfoJoinGame(game.Account);
        }

        /// <summary>
        /// Keeps the result and stops the reels on its 15 items; OnSpinDone shows it.
        /// </summary>
        public void ResultSpin(GamePlayer game)
        {
            Slot.GamePlayer = game;
            UpdateSlotAccountInfo(game.SlotInfo);
            // NormalGameManager gets the spin data before TakeSpin, so the lines and prizes are
            // already in place when the reels are told to stop.
            NormalGameManager.Instance.GetDataSpin(game.SpinData);
            TakeSpin(Container.TxtMaphien, game.SpinData.SpinID, game.SpinData.SlotsData, game.Account, Slot.AccountInfo, MenuManager.IsPlayReal);
        }

        /// <summary>
        /// Dancing shows nothing for the accumulate game; the push is accepted and dropped.
        /// </summary>
        public void ResultAccumulateGame(AccumulateGame data)
        {
        }

        /// <summary>The crazy bonus played out on the server: its prize is shown, added to the balance, and the game goes back.</summary>
        public void ResultBonusGame(BonusGameData data)
        {
            Slot.BonusData = data;
            SetWinValue(data.AwardedPrizeValue);
            // The balance is raised on the client by the awarded prize, without waiting for an
            // account push. For example, a balance of 10,000 and a prize of 2,500 shows 12,500.
            Slot.AccountInfo.NormelorBalance += data.AwardedPrizeValue;
            TopHeaderManager.Instance.ShowUpdateAccountInfo(Slot.AccountInfo);
            // CanPlayBonus is cleared before OnCrazyGameEnd, so the bonus is no longer marked
            // playable when the game goes back.
            CanPlayBonus = false;
            Slot.OnCrazyGameEnd();
        }

        public void UpdateJackpot(JackpotData data)
        {
            TopHeaderManager.Instance.TxtJackpot.StartIncreaseTo(data.Jackpot);
        }

        public void UpdateSlotAccountInfo(SlotAccountInfo info)
        {
            // A null info leaves the free spins, bonus flag and tickets as they were.
            if (info == null)
            {
                return;
            }
            FreeSpins = info.FreeSpins;
            CanPlayBonus = info.CanPlayBonusGame;
            FreeTickets = info.TicketBalance;
            // GamePlayer may still be null before the first JoinGame or ResultSpin, so SlotInfo is
            // only kept when a game exists.
            if (Slot.GamePlayer != null)
            {
                Slot.GamePlayer.SlotInfo = info;
            }
        }

        public void AccountTicket(AccountTicket[] data)
        {
            Slot.ticketData = data;
            // The count becomes room 1's positive ticket balance, or 0 when there is none, and
            // replaces the TicketBalance set by UpdateSlotAccountInfo.
            FreeTickets = Container.ShowTickets(data);
        }

        #endregion
    }
}
