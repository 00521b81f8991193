/*
 * Drives the free-spin overlay of the Olympia slot. StartGame shows the container and disables the
 * play buttons, and UpdateFreeCount shows the remaining count. ShowFreeSpinResult opens a result
 * popup with the total free spins and prize, and also pushes the prize to the win display. The
 * popup then closes either after three seconds through a coroutine or at once through the close
 * button. Both paths hide it, run StopGame to restore the mask and play buttons, and resume the
 * interrupted game.
 */
using System.Collections;
using UnityEngine;

namespace Normelor.Slot.Olympia
{
    public class FreeSpinManager : BSingleton<FreeSpinManager>
    {
        public GameObject FreeSpinContainer;
        public UnityEngine.UI.Text TxtCount;
        public UnityEngine.UI.Text TxtCountResult;
        public UnityEngine.UI.Text TxtNormelor;
        public GameObject PopupResult;
        public UnityEngine.UI.Button BtnClose;
        /// <summary>
        /// Handle of the running auto-hide coroutine. A manual close uses it to stop the coroutine,
        /// so StopGame and ResumeLastGame do not run a second time three seconds later.
        /// </summary>
        private Coroutine hidePopupRoutine;
        // Use this for initialization
        void Start()
        {
            Utils.ClickListener(BtnClose, OnClickClose);
        }

        public void StartGame()
        {
            FreeSpinContainer.SetActive(true);
            SlotManager<OlympiaManager>.Instance.Container.DisablePlayButtons();
        }

        public void UpdateFreeCount(int count)
        {
            TxtCount.text = count.ToString();
        }

        public void StopGame()
        {
            FreeSpinContainer.SetActive(false);
            SlotManager<OlympiaManager>.Instance.Container.PanelMask.SetActive(false);
            SlotManager<OlympiaManager>.Instance.Container.EnablePlayButtons();
        }

        public void ShowFreeSpinResult(SlotAccountInfo slotInfo)
        {
            PopupResult.SetActive(true);
            TxtCountResult.text = slotInfo.TotalFreeSpins.ToString();
            TxtNormelor.text = Utils.NumberGroup(slotInfo.TotalFreeSpinPrizeValue.ToString()) + " Normelor";
            SlotManager<OlympiaManager>.Instance.View.SetWinValue(slotInfo.TotalFreeSpinPrizeValue);

            // Sharing is started only in real play and only for large wins. For example, with a
            // bet of 1,000, a prize of 500,000 or more qualifies.
            if (slotInfo.TotalFreeSpinPrizeValue >= 500 * MenuManager.Instance.GetBetValue()
                && MenuManager.IsPlayReal)
            {
                StartCoroutine(GameManager.Instance.SharePhotoOnFaceBook(5, slotInfo.TotalFreeSpinPrizeValue));
            }
            hidePopupRoutine = StartCoroutine(HidePopupResult());
        }

        IEnumerator HidePopupResult()
        {
            yield return new WaitForSeconds(3);
            PopupResult.SetActive(false);
            StopGame();
            SlotManager<OlympiaManager>.Instance.ResumeLastGame();
        }

        /// <summary>
        /// Closing by hand stops the timed coroutine and does its work at once: hides the popup,
        /// re-enables play and resumes the game that was interrupted.
        /// </summary>
        private void OnClickClose()
        {
            if (hidePopupRoutine != null)
            {
                StopCoroutine(hidePopupRoutine);
                hidePopupRoutine = null;
            }
            PopupResult.SetActive(false);
            StopGame();
            SlotManager<OlympiaManager>.Instance.ResumeLastGame();
        }
    }
}
