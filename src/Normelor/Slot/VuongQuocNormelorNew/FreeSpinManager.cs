/*
 * Shows the free-spin overlay. StartGame shows the starting count and locks the play buttons,
 * UpdateFreeCount shows the spins left, and ShowFreeSpinResult shows the total won. The result
 * popup closes after 3 s or when the close button is pressed, and both paths go through
 * HideResult. HideResult unlocks the buttons and resumes the slot game.
 */
using Normelor.Slot.VuongQuocNormelor;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    public class FreeSpinManager : BSingleton<FreeSpinManager>
    {
        public GameObject FreeSpinContainer;
        public GameObject PopupResult;
        public GameObject ImgFreeCount;

        public Text TxtCount;
        public Text TxtCountStart;
        public Text TxtCountResult;
        public Text TxtNormelor;

        public Button BtnClose;

        private long _freeValue;

        private void Start()
        {
            BtnClose.onClick.AddListener(OnClickClose);
        }

        public void StartGame()
        {
            FreeSpinContainer.SetActive(true);
            TxtCountStart.text = SlotManager<VQRNewManager>.Instance.View.FreeSpinCount.ToString();
            SlotManager<VQRNewManager>.Instance.Container.DisablePlayButtons();
            SlotManager<VQRNewManager>.Instance.Container.Off_BtnAutoSpin();
            SlotManager<VQRNewManager>.Instance.Container.Off_BtnSpin();
        }

        public void UpdateFreeCount(int count)
        {
            FreeSpinContainer.SetActive(true);
            ImgFreeCount.SetActive(true);
            TxtCount.text = count.ToString();
        }
        public void ShowFreeSpinResult(SlotAccountInfo slotInfo)
        {
            // Clearing IsFreeSpin ends free-spin mode. BonusManager.StopGame checks this flag
            // before it restores the spin buttons.
            SlotManager<VQRNewManager>.Instance.View.IsFreeSpin = false;
            PopupResult.SetActive(true);
            _freeValue = 0;
            // Prefers the view's running total. When that is zero or less, the account info's
            // total is used: for example, a view total of 0 and an account total of 12000 shows
            // 12000.
            _freeValue = SlotManager<VQRNewManager>.Instance.View.TotalFreeSpinPrize <= 0
                ? slotInfo.TotalFreeSpinPrizeValue
                : SlotManager<VQRNewManager>.Instance.View.TotalFreeSpinPrize;
            TxtCountResult.text = SlotManager<VQRNewManager>.Instance.View.CountFree.ToString();
            TxtNormelor.text = Utils.NumberGroup(_freeValue);
            UpdateFreeCount(0);
            // Starts a share when the prize is at least 500 times the bet, in real play only.
            if (_freeValue >= 500 * BSingleton<MenuManager>.Instance.BetValue && MenuManager.IsPlayReal)
                StartCoroutine(GameManager.Instance.SharePhotoOnFaceBook(5, _freeValue));

            // The handle lets OnClickClose cancel the 3 s auto-hide, so HideResult runs only once
            // per result.
            _coroutine = IEHideResult();
            StartCoroutine(_coroutine);
        }
        IEnumerator IEHideResult()
        {
            yield return new WaitForSeconds(3f);
            HideResult();
        }

        void HideResult()
        {
            PopupResult.SetActive(false);
            FreeSpinContainer.SetActive(false);
            SlotManager<VQRNewManager>.Instance.Container.EnablePlayButtons();
            // Under auto-spin, only the stop-auto button is restored.
            if (!BSingleton<NormalGameManager>.Instance.IsAutoSpin)
            {
                SlotManager<VQRNewManager>.Instance.Container.On_BtnSpin();
                SlotManager<VQRNewManager>.Instance.Container.On_BtnAutoSpin();
            }
            else if (BSingleton<NormalGameManager>.Instance.IsAutoSpin)
            {
                SlotManager<VQRNewManager>.Instance.Container.On_BtnStopAutoSpin();
            }
            SlotManager<VQRNewManager>.Instance.Container.PanelMash.SetActive(false);
            // ResumeLastGame is called only on this popup path, not from StopGame.
            SlotManager<VQRNewManager>.Instance.ResumeLastGame();
        }
        /// <summary>
        /// Closes the overlay without going through the popup. It restores the spin and auto-spin
        /// buttons whether or not auto-spin is on, and does not resume the last game.
        /// </summary>
        public void StopGame()
        {
            FreeSpinContainer.SetActive(false);
            SlotManager<VQRNewManager>.Instance.Container.EnablePlayButtons();
            SlotManager<VQRNewManager>.Instance.Container.On_BtnSpin();
            SlotManager<VQRNewManager>.Instance.Container.On_BtnAutoSpin();
        }

        IEnumerator _coroutine;
        private void OnClickClose()
        {
            if (_coroutine != null)
                StopCoroutine(_coroutine);
            HideResult();

        }
    }
}
