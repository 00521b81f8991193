/*
 * Drives the free-spin overlay of one slot game. StartGame shows the container with the starting
 * count and turns off the spin controls, UpdateFreeCount refreshes the remaining count, and
 * ShowFreeSpinResult ends the round with a prize popup. After three seconds a coroutine hides the
 * popup, restores the buttons according to the auto-spin flag, and resumes the last game. StopGame
 * exits at once, with no popup or delay. All game state is read from the shared slot manager's
 * View and Container.
 */
namespace Normelor.Slot.VuongQuocNormelor
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;


	public class FreeSpinManager : BSingleton<FreeSpinManager>
	{
		public GameObject FreeSpinContainer;
		public GameObject PopupResult;
		public GameObject ImgFreeCount;
		public Text TxtCount;
		public Text TxtCountStart;
		public Text TxtCountResult;
		public Text TxtNormelor;

		/// <summary>
		/// Prize shown in the result popup, reset on each result.
		/// </summary>
		private long _freeValue = 0L;

		public void StartGame()
		{
			FreeSpinContainer.SetActive(true);
			TxtCountStart.text = SlotManager<VuongQuocNormelorManager>.Instance.View.FreeSpinCount.ToString();

			SlotManager<VuongQuocNormelorManager>.Instance.Container.DisablePlayButtons();
			SlotManager<VuongQuocNormelorManager>.Instance.Container.Off_BtnAutoSpin();
			SlotManager<VuongQuocNormelorManager>.Instance.Container.Off_BtnSpin();
		}

		public void UpdateFreeCount(int count)
		{
			FreeSpinContainer.SetActive(true);
			ImgFreeCount.SetActive(true);
			TxtCount.text = count.ToString();
		}

		public void ShowFreeSpinResult(SlotAccountInfo slotInfo)
		{
			// Cleared first so that later spins are no longer treated as free.
			SlotManager<VuongQuocNormelorManager>.Instance.View.IsFreeSpin = false;

			PopupResult.SetActive(true);

			_freeValue = 0L;
			// Falls back to the account's prize when the view's total is zero or negative; with a
			// view total of 0 and an account value of 1200, the popup shows 1200.
			_freeValue = SlotManager<VuongQuocNormelorManager>.Instance.View.TotalFreeSpinPrize <= 0L ? slotInfo.TotalFreeSpinPrizeValue : SlotManager<VuongQuocNormelorManager>.Instance.View.TotalFreeSpinPrize;
			TxtCountResult.text = SlotManager<VuongQuocNormelorManager>.Instance.View.CountFree.ToString();
			TxtNormelor.text = Utils.NumberGroup(_freeValue.ToString());
			UpdateFreeCount(0);

			// The threshold scales with the bet: at a bet of 100, a prize of 50000 or more
			// qualifies, and only in real play.
			if (_freeValue >= 500 * BSingleton<MenuManager>.Instance.BetValue && MenuManager.IsPlayReal)
			{
				StartCoroutine(BDontDestroySingleton<GameManager>.Instance.SharePhotoOnFaceBook(5, _freeValue));
			}

			StartCoroutine(HidePopupResult());
		}

		IEnumerator HidePopupResult()
		{
			yield return new WaitForSeconds(3.0f);

			PopupResult.SetActive(false);
			FreeSpinContainer.SetActive(false);

			SlotManager<VuongQuocNormelorManager>.Instance.Container.EnablePlayButtons();
			if (!BSingleton<NormalGameManager>.Instance.IsAutoSpin)
			{
				SlotManager<VuongQuocNormelorManager>.Instance.Container.On_BtnSpin();
				SlotManager<VuongQuocNormelorManager>.Instance.Container.On_BtnAutoSpin();
			} else if (BSingleton<NormalGameManager>.Instance.IsAutoSpin) {
				SlotManager<VuongQuocNormelorManager>.Instance.Container.On_BtnStopAutoSpin();
			}

			SlotManager<VuongQuocNormelorManager>.Instance.Container.PanelMash.SetActive(false);

			// Runs last, once the buttons and the PanelMash overlay are restored.
			SlotManager<VuongQuocNormelorManager>.Instance.ResumeLastGame();
		}

		public void StopGame()
		{
			FreeSpinContainer.SetActive(false);
			SlotManager<VuongQuocNormelorManager>.Instance.Container.EnablePlayButtons();

			SlotManager<VuongQuocNormelorManager>.Instance.Container.On_BtnSpin();
			SlotManager<VuongQuocNormelorManager>.Instance.Container.On_BtnAutoSpin();
		}
	}
}
