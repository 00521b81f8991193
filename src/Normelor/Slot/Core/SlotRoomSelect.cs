using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot
{
    /// <summary>
    /// The room list of a room slot (VQR, Ocean): a room button asks the hub to join (PlayNow); once
    /// joined the room's bet is 10^(room+1) (100, 1.000, 10.000), its jackpot is asked for and the list closes.
    /// </summary>
    public abstract class SlotRoomSelect<T, TSlot> : BSingleton<T> where T : MonoBehaviour where TSlot : SlotManager<TSlot>
    {
        public Button[] BtnRooms = new Button[0];

        private void Start()
        {
            for (int i = 0; i < BtnRooms.Length; i++)
            {
                int roomId = i + 1;
                BtnRooms[i].onClick.AddListener(() => OnSelectRoom(roomId));
            }
        }

        public void OnSelectRoom(int roomId)
        {
            Hub.PlayNow(1, roomId, !IsPlayReal, isSuccess =>
            {
                if (isSuccess)
                {
                    HandleSelectRoom(roomId);
                }
            });
        }

        public void HandleSelectRoom(int roomId)
        {
            int betValue = (int)Mathf.Pow(10f, roomId + 1);
            SetRoom(roomId, betValue);
            Hub.GetJackpot(1, betValue);
            gameObject.SetActive(false);
        }

        protected abstract SlotHub Hub { get; }
        protected abstract bool IsPlayReal { get; }
        protected abstract void SetRoom(int roomId, int betValue);
    }

    /// <summary>
    /// What the room slots share outside their screens.
    /// </summary>
    public static class SlotRooms
    {
        /// <summary>Asks before leaving; yes leaves the game and goes back to the lobby.</summary>
        public static void ConfirmReturnLobby(SlotHub hub)
        {
            GameManager.Instance.MessageYesNoConfirmer.Show("Bạn có muốn quay về sảnh?", () =>
            {
                hub.LeaveGame();
                GameManager.Instance.RestartGame();
            });
        }
    }
}
