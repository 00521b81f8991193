/*
 * Sets up the dancing slot scene on start: it takes the loading view from the container, runs the
 * inherited Init, copies the shared account model, then initialises the hub and shows the start
 * screen; destroying the manager resets the hub.
 */
using UnityEngine;
using Normelor;
using Normelor.Slot.Dancing;


namespace Normelor.Slot.Dancing
{
    public class DancingManager : SlotManager<DancingManager> {

        public AccountModel AccountInfo;

        public GamePlayer GamePlayer;

        public BonusGameData BonusData;

        public AccountTicket[] ticketData;


        public DancingHub Hub;
        public ViewManager View;
        public ViewContainer Container;

        private void Start()
        {
            Loading = Container.Loading;
            Init();
            AccountInfo = GameManager.Instance.AccountInfo;
            SetConfigAndInitMenu();
        }


        #region UI controller
        private void SetConfigAndInitMenu()
        {
            Hub.Init();
            View.ShowStartPlay();            
        }
        #endregion UI controller

        private void OnDestroy()
        {
            // Counterpart to Hub.Init in SetConfigAndInitMenu.
            Hub.Reset();
        }

    }
}
