/*
 * Links the Olympia screen to the shared spin flow of SlotSpinView. Unlike Dancing, the bonus game
 * is played locally through BonusManager, and the accumulate game is shown by TichLuyManager. The
 * x2 result is only stored on the manager. Server pushes arrive through the ISlotGame methods.
 * UpdateSlotAccountInfo copies free spins and the bonus flag into the view and into the stored
 * GamePlayer. Spinning and prize display go to NormalGameManager, reel stops to SpinManager, and
 * free-spin display to FreeSpinManager.
 */
using System.Collections.Generic;

namespace Normelor.Slot.Olympia
{
    /// <summary>
    /// The Olympia screen: takes the hub's pushes (ISlotGame), hands each spin to the reels and
    /// NormalGameManager, and runs the sub-games through SlotSpinView.
    /// </summary>
    public class ViewManager : SlotSpinView<OlympiaManager>, ISlotGame
    {
        public ViewContainer Container;

        protected override void Awake()
        {
            base.Awake();
            // Starting the bonus opens the local BonusManager game, and hiding it deactivates that
            // object; its result comes back through ResultBonusGame.
            ViewBonus.OnStart = () => BonusManager.Instance.StartGame();
            ViewBonus.OnHide = () => BonusManager.Instance.gameObject.SetActive(false);
        }

        protected override void Start()
        {
            base.Start();
            Container.BtnSpin.onClick.AddListener(() => Slot.PlayCurGameOnce());
            Container.BtnStopAutoSpin.onClick.AddListener(StopAutoSpin);
        }

        public void ShowStartPlay()
        {
            Container.TxtWin.text = "0";
            // "#" stands in the session id text until the first spin's id replaces it.
            Container.TxtMaphien.text = "#";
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
            // The stop button and the counter follow NormalGameManager's flag; Olympia has no auto
            // mask.
            NormalGameManager.Instance.IsAutoSpin = on;
            Container.BtnStopAutoSpin.gameObject.SetActive(on);
            Container.TxtNumAutoSpin.gameObject.SetActive(on);
        }

        protected override bool CountDownAutoSpin()
        {
            return CountDown(ref MenuManager.Instance.AutoSpinTime, Container.TxtNumAutoSpin);
        }

        protected override void StartFreeSpin()
        {
            FreeSpinManager.Instance.StartGame();
            UpdateFreeSpin();
        }

        protected override void UpdateFreeSpin()
        {
            // Olympia's FreeSpinManager takes only the count.
            FreeSpinManager.Instance.UpdateFreeCount(FreeSpins);
        }

        protected override void ShowFreeSpinResult()
        {
            FreeSpinManager.Instance.ShowFreeSpinResult(Slot.GamePlayer.SlotInfo);
        }

        /// <summary>Olympia's hub gives a message's time in milliseconds.</summary>
        protected override float Seconds(int timeout)
        {
            // The hub gives milliseconds, so the value is float-divided; for example, 2500 becomes
            // 2.5 seconds.
            return timeout / 1000f;
        }

        protected override void StopRefusedSpin()
        {
            SpinManager.Instance.ForceStopSpin();
        }

        public void ResetAtNewSpin()
        {
            Container.TxtWin.text = "0";
            Container.TxtPrizeValue.SetToNull();
        }

        public void SetWinValue(long value)
        {
            Container.TxtWin.text = Utils.NumberGroup(value);
        }

        public void ShowTichluy(bool isJoinGame)
        {
            // Only asks the hub; the answer arrives at ResultAccumulateGame, which passes it on to
            // TichLuyManager.
            Slot.Hub.GetAccumulateGame();
        }

        protected override void ShowWin()
        {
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
            NormalGameManager.Instance.GetDataSpin(game.SpinData);
            TakeSpin(Container.TxtMaphien, game.SpinData.SpinID, game.SpinData.SlotsData, game.Account, Slot.AccountInfo, MenuManager.IsPlayReal);
        }

        public void ResultAccumulateGame(AccumulateGameData data)
        {
            // The second argument is the negation of IsOnSpinDone, so TichLuyManager is told
            // whether the view is outside its spin-done step.
            TichLuyManager.Instance.ShowUpdateTichLuy(data, !IsOnSpinDone);
        }

        public void ResultX2Game(X2GameData data)
        {
            // The x2 result is only kept on the manager for later use; nothing is shown here.
            Slot.X2Data = data;
        }

        public void ResultBonusGame(BonusGameData data)
        {
            Slot.BonusData = data;
            // The data is kept on the manager before BonusManager checks it, so both hold the same
            // turn.
            BonusManager.Instance.CheckResultBonusGame(data);
        }

        public void UpdateJackpot(JackpotData data)
        {
            TopHeaderManager.Instance.TxtJackpot.StartIncreaseTo(data.Jackpot);
        }

        public void UpdateSlotAccountInfo(SlotAccountInfo info)
        {
            if (info == null)
            {
                return;
            }
            // Unlike Dancing, TicketBalance is not read here; tickets come only through
            // AccountTicket.
            FreeSpins = info.FreeSpins;
            CanPlayBonus = info.CanPlayBonusGame;
            if (Slot.GamePlayer != null)
            {
                Slot.GamePlayer.SlotInfo = info;
            }
        }

        public void AccountTicket(AccountTicket[] data)
        {
            Slot.ticketData = data;
            // Olympia keeps no ticket count, so the balance ShowTickets returns is not stored.
            Container.ShowTickets(data);
        }

        #endregion
    }
}
