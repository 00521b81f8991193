/*
 * Root manager of this slot game. On Start it takes the loading view from the container before
 * running Init, then copies the GameManager account info. After that it shows the start view,
 * initialises the hub, starts background music and fills the top header balance. OnDestroy resets
 * the hub.
 */
using UnityEngine;
namespace Normelor.Slot.VuongQuocNormelor
{
    public class VuongQuocNormelorManager : SlotManager<VuongQuocNormelorManager>
    {
        #region Public properties
        public AccountModel AccountInfo;
        public GamePlayer GamePlayer;
        public BonusGameData BonusData;
        public VQRHub Hub;
        public ViewManager View;
        public ViewContainer Container;
        public int RoomId = 1;
        public ISubGame CurSubGame;
        #endregion

        void Start()
        {
            Loading = Container.Loading;
            Init();
            AccountInfo = GameManager.Instance.AccountInfo;
            SetConfigAndInitMenu();
        }

        void SetConfigAndInitMenu()
        {
            View.ShowStartPlay();
            Hub.Init();
            SoundManager.Instance.Sound_Music_Bg.Play();
            TopHeaderManager.Instance.ShowUpdateAccountInfo(GameManager.Instance.AccountInfo);
        }

        void OnDestroy()
        {
            Hub.Reset();
        }
    }
}
