using Normelor.Slot.VuongQuocNormelorNew;
using UnityEngine;

namespace Normelor.Slot.VuongQuocNormelor
{
    /// <summary>
    /// VQR's play mode and bet, and the way back to the lobby.
    /// </summary>
    public class MenuManager : BSingleton<MenuManager>
    {
        public static bool IsPlayReal = true;
        public int BetValue = 100;

        public void ReturnLobbyConfirm()
        {
            SlotRooms.ConfirmReturnLobby(SlotManager<VuongQuocNormelorManager>.Instance.Hub);
        }
    }

    /// <summary>VQR's auto-spin state, which its free spins read.</summary>
    public class NormalGameManager : BSingleton<NormalGameManager>
    {
        public bool IsAutoSpin
        {
            get { return SlotManager<VuongQuocNormelorManager>.Instance.View.IsAutoSpin; }
        }
    }

    /// <summary>VQR's rooms: a room joined sets the bet (10^(room+1)) and asks for its jackpot.</summary>
    public class SelectRoomManager : SlotRoomSelect<SelectRoomManager, VuongQuocNormelorManager>
    {
        protected override SlotHub Hub
        {
            get { return SlotManager<VuongQuocNormelorManager>.Instance.Hub; }
        }

        protected override bool IsPlayReal
        {
            get { return MenuManager.IsPlayReal; }
        }

        protected override void SetRoom(int roomId, int betValue)
        {
            SlotManager<VuongQuocNormelorManager>.Instance.RoomId = roomId;
            MenuManager.Instance.BetValue = betValue;
        }
    }

    /// <summary>VQR's sounds.</summary>
    public class SoundManager : SlotSound<SoundManager>
    {
        public AudioSource Sound_Music_Bg;
    }

    /// <summary>VQR's jackpot list and history: the pages are VQR New's panel, fed from VQR's web calls.</summary>
    public class VQR_Statistic : BSingleton<VQR_Statistic>
    {
        public void Call_One_JackPot(int page)
        {
            GameManager.Instance.Connector.GetHistoryJackPotVqr(page, response => StatisticManager.Instance.CallJackPot_One(response));
        }

        public void Call_One_History(int page)
        {
            GameManager.Instance.Connector.GetHistoryVqr(page, response => StatisticManager.Instance.CallHistory_One(response));
        }
    }
}
