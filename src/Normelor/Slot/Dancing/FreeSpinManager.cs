/*
 * Drives the free-spin mode of the dancing slot. StartGame shows the free-spin container and panel
 * and disables the play buttons, and StopGame reverses all three. ShowFreeSpinResult fills the
 * result popup and starts a three-second timer. Either the timer or the close button hides the
 * popup, stops free-spin mode and resumes the last game.
 */
using Normelor.Slot.Dancing;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Normelor.Slot.Dancing {
	public class FreeSpinManager : BSingleton<FreeSpinManager>
    {
        public GameObject FreeSpinContainer;
        public Text TxtCount;
        public Text TxtCountResult;
		public Text TxtNormelor;
		public GameObject PopupResult;
		public Button BtnClose;

		private IEnumerator _coroutine;

		private void Start() {
			Utils.ClickListener(BtnClose, OnClickClose);
		}

		public void StartGame() {
			FreeSpinContainer.SetActive(true);
			DancingManager.Instance.Container.DisablePlayButtons();
			DancingManager.Instance.Container.PanelFreeSpin.SetActive(true);
		}

		public void UpdateFreeCount(int count, int multiplier) {
			// For example, (5, 2) shows "5 lượt x 2", while (5, 0) shows "5 lượt".
			if(multiplier > 0) {
            	TxtCount.text = count + " lượt x " + multiplier;
			} else {
            	TxtCount.text = count + " lượt";
			}
		}

		public void StopGame() {
			FreeSpinContainer.SetActive(false);
			DancingManager.Instance.Container.PanelFreeSpin.SetActive(false);
			DancingManager.Instance.Container.EnablePlayButtons();
		}

		public void ShowFreeSpinResult(SlotAccountInfo slotInfo) {
			// Hides the first 15 entries of ListWildGold, so that list must hold at least 15
			// items.
			for(int i = 0; i < 15; i ++) {
				SpinManager.Instance.ListWildGold[i].gameObject.SetActive(false);
			}
			PopupResult.SetActive(true);
            TxtCountResult.text = "8";
			// Below 8 total spins, the current spin's prize is added to the running total; for
			// example, 1200 and 300 display 1500.
			if(slotInfo.TotalFreeSpins < 8) {
            	TxtNormelor.text = (slotInfo.TotalFreeSpinPrizeValue + slotInfo.FreeSpinPrizeValue).ToString().NumberGroup() + " Normelor";
			} else {
            	TxtNormelor.text = slotInfo.TotalFreeSpinPrizeValue.ToString().NumberGroup() + " Normelor";
			}
			DancingManager.Instance.View.SetWinValue(slotInfo.TotalFreeSpinPrizeValue);
            // Sharing runs only in real play and only when the total reaches 500 times the bet,
            // for example 50000 at a bet of 100.
            if (slotInfo.TotalFreeSpinPrizeValue >= 500*MenuManager.Instance.GetBetValue() && MenuManager.IsPlayReal)
            {
                StartCoroutine(GameManager.Instance.SharePhotoOnFaceBook(5, slotInfo.TotalFreeSpinPrizeValue));
            }
			
			// The enumerator is kept so OnClickClose can stop this timer.
			_coroutine = HidePopupResult();
			StartCoroutine(_coroutine);
		}

		IEnumerator HidePopupResult() {
			yield return new WaitForSeconds(3);
			// Teardown is skipped if the popup is already hidden.
			if(PopupResult.activeInHierarchy) {
				PopupResult.SetActive(false);
				StopGame();
				DancingManager.Instance.ResumeLastGame();
			}
		}

		public void OnClickClose() {
			// _coroutine is null until a result has been shown.
			if(_coroutine != null) {
				StopCoroutine(_coroutine);
			}
			PopupResult.SetActive(false);
			DancingManager.Instance.ResumeLastGame();
			StopGame();
		}
    }
}
