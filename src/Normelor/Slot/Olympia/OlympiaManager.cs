/*
 * Holds the Olympia slot's account, player, game data, hub, view and container references. On
 * Start it sets up the base manager, takes the account from the persistent GameManager, starts the
 * hub and shows the start screen. When destroyed, it resets the hub.
 */
using UnityEngine;

namespace Normelor.Slot.Olympia
{
    public class OlympiaManager : SlotManager<OlympiaManager> {
        public AccountModel AccountInfo;
        public GamePlayer GamePlayer;
        public X2GameData X2Data;
        public BonusGameData BonusData;
        public AccountTicket[] ticketData;
        public OlympiaHub Hub;
        public ViewManager View;
        public ViewContainer Container;
        void Start()
        {
            Loading = Container.Loading;
            Init();
            AccountInfo = BDontDestroySingleton<GameManager>.Instance.AccountInfo;
            SetConfigAndInitMenu();
        }

        void SetConfigAndInitMenu()
        {
            Hub.Init();
            View.ShowStartPlay();
        }

        void OnDestroy()
        {
            Hub.Reset();
        }
    }
}
