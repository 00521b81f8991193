using UnityEngine;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    /// <summary>
    /// The room's bet, lines and play mode (real or trial), and the way back to the rooms and the lobby.
    /// </summary>
    public class MenuManager : BSingleton<MenuManager>
    {
        public static bool IsPlayReal = true;

        public ViewContainer Container;
        public GameObject PanelSelectRoom;
        public int BetValue = 100;
        public long NormelorNumberPlayTry;
        public long NormelorTrialStart = 10000000;

        public void SetNumberLine(int number)
        {
            Container.TxtLineNumber.text = number.ToString();
            Container.TxtTotalBet.text = Utils.NumberGroup((long)number * BetValue);
        }

        public void SetRoomUI(int roomId)
        {
            DrawLine.Instance.SetSpriteLine(roomId);
            SetNumberLine(SlotManager<VQRNewManager>.Instance.View.LastLines.Count);
        }

        /// <summary>
        /// Leaves the room: auto spin stops and the room list comes back.
        /// </summary>
        public void BackToSelectRoom()
        {
            var slot = SlotManager<VQRNewManager>.Instance;
            if (NormalGameManager.Instance.IsAutoSpin)
            {
                slot.View.StopAutoSpin();
            }
            slot.Hub.LeaveGame();
            PanelSelectRoom.SetActive(true);
            Container.BtnSanh.gameObject.SetActive(true);
            Container.BtnBackRoom.gameObject.SetActive(false);
        }

        public void ReturnLobbyConfirm()
        {
            SlotRooms.ConfirmReturnLobby(SlotManager<VQRNewManager>.Instance.Hub);
        }

        /// <summary>
        /// Trial play: spins come from the room's stored results and a trial balance.
        /// </summary>
        public void PlayTry()
        {
            IsPlayReal = false;
            NormelorNumberPlayTry = NormelorTrialStart;
            VQRTrialManager.Instance.StartTrial(SlotManager<VQRNewManager>.Instance.RoomId);
            Container.ImgPlayTry.SetActive(true);
            Container.BtnPlayTry.gameObject.SetActive(false);
            Container.BtnPlayReal.gameObject.SetActive(true);
            TopHeaderManager.Instance.TxtNormelorNumber.SetTo(NormelorNumberPlayTry);
        }

        public void PlayReal()
        {
            IsPlayReal = true;
            Container.ImgPlayTry.SetActive(false);
            Container.BtnPlayTry.gameObject.SetActive(true);
            Container.BtnPlayReal.gameObject.SetActive(false);
            TopHeaderManager.Instance.ShowUpdateAccountInfo(SlotManager<VQRNewManager>.Instance.AccountInfo);
        }
    }
}
