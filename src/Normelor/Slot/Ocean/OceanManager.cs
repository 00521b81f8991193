using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.Ocean
{
    /// <summary>
    /// The Ocean room: Start connects the hub; the room list joins a room and the screen plays it.
    /// </summary>
    public class OceanManager : SlotManager<OceanManager>
    {
        public AccountModel AccountInfo;
        public GamePlayer GamePlayer;
        public OceanHub Hub;
        public ViewManager View;
        public ViewContainer Container;
        public int RoomId = 1;

        private void Start()
        {
            Loading = Container.Loading;
            Init();
            AccountInfo = GameManager.Instance.AccountInfo;
            View.ShowStartPlay();
            Hub.Init();
        }

        private void OnDestroy()
        {
            Hub.Reset();
        }
    }

    /// <summary>
    /// The scene's objects of the Ocean screen: the same as VQR New's.
    /// </summary>
    public class ViewContainer : VuongQuocNormelorNew.ViewContainer
    {
    }

    /// <summary>
    /// The Ocean screen: the hub's pushes (ISlotGame) shown as SlotRoomView does; free spins are
    /// counted on the spin button's text.
    /// </summary>
    public class ViewManager : SlotRoomView<OceanManager>, ISlotGame
    {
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

        protected override void StartFreeSpin()
        {
            Container.DisablePlayButtons();
            UpdateFreeSpin();
        }

        protected override void UpdateFreeSpin()
        {
            Container.TxtVeFree.text = FreeSpins.ToString();
        }

        protected override void ShowFreeSpinResult()
        {
            Container.TxtVeFree.text = string.Empty;
            Slot.ResumeLastGame();
        }

        public void JoinGame(GamePlayer game)
        {
            Slot.GamePlayer = game;
            base.JoinGame(game);
        }

        public void ResultSpin(GamePlayer game)
        {
            Slot.GamePlayer = game;
            base.ResultSpin(game);
        }

        public void ResultBonusGame(BonusGameData data)
        {
        }

        public void UpdateSlotAccountInfo(SlotAccountInfo info)
        {
            base.UpdateSlotAccountInfo(info);
        }
    }

    /// <summary>Ocean's balance and jackpot.</summary>
    public class TopHeaderManager : BSingleton<TopHeaderManager>
    {
        public TextNumberHelper TxtNormelorNumber;
        public TextNumberHelper TxtJackpot;

        public void ShowUpdateAccountInfo(AccountModel info)
        {
            if (info != null)
            {
                TxtNormelorNumber.SetTo(info.NormelorBalance);
            }
        }
    }

    /// <summary>Ocean's play mode and bet.</summary>
    public class MenuManager : BSingleton<MenuManager>
    {
        public static bool IsPlayReal = true;
        public int BetValue = 100;
    }

    /// <summary>Ocean's rooms: a room joined sets the bet (10^(room+1)) and asks for its jackpot.</summary>
    public class SelectRoomManager : SlotRoomSelect<SelectRoomManager, OceanManager>
    {
        protected override SlotHub Hub
        {
            get { return SlotManager<OceanManager>.Instance.Hub; }
        }

        protected override bool IsPlayReal
        {
            get { return MenuManager.IsPlayReal; }
        }

        protected override void SetRoom(int roomId, int betValue)
        {
            SlotManager<OceanManager>.Instance.RoomId = roomId;
            MenuManager.Instance.BetValue = betValue;
        }
    }

    /// <summary>Ocean's sounds.</summary>
    public class SoundManager : SlotSound<SoundManager>
    {
    }
}
