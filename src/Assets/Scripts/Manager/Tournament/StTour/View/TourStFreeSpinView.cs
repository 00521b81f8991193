/*
 * Represents the free-spin round as a sub-game. It registers with the slot manager in Start and
 * wires the result popup's close button there. Show and Hide toggle the free-spin panel and the
 * play buttons. ShowFreeSpinResult shows the spin count and total prize, then after 3 seconds
 * hides everything and resumes the previous game. PlayResume and PlayOne each ask the view manager
 * for one free spin. The stored last game is never this view itself.
 */
using System.Collections;
using Assets.Scripts.Manager.Tournament.StTour.Manager;
using Assets.Scripts.Model.Tournament.SamTruyenTour;
using Normelor.Slot.Olympia;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.StTour.View
{
    public class TourStFreeSpinView : TourStBaseView, IView, ISubGame
    {
        public Text TextCount;
        public Text TextNormelor;
        public GameObject PopupResult;
        public Button BtnClose;
        private bool isPlaying;
        private ISubGame lastGame;

        public override void Awake()
        {
            base.Awake();
        }

        public override void Start()
        {
            base.Start();
            SlotManager<TourSamTruyenManager>.Instance.SetFreeSpinGame(this);
            BtnClose.ClickListener(BtnCloseClick);
        }

        public void Show()
        {
            container.DisablePlayButtons();
            container.PanelFreeSpin.SetActive(true);
        }

        public IEnumerator IEShow()
        {
            Show();
            yield return null;
        }

        public void Hide()
        {
            container.PanelFreeSpin.SetActive(false);
            container.PanelMask.SetActive(false);
            container.EnablePlayButtons();
        }

        public IEnumerator IEHide()
        {
            Hide();
            yield return null;
        }

        /// <summary>
        /// Auto-closes the result popup after 3 seconds and hands control back to the game that ran
        /// before the free spins.
        /// </summary>
        private IEnumerator HidePopup()
        {
            yield return new WaitForSeconds(3.0f);
            PopupResult.SetActive(false);
            Hide();
            SlotManager<TourSamTruyenManager>.Instance.ResumeLastGame();
        }

        /// <summary>
        /// Closes the popup and panel right away; unlike HidePopup, this method itself does not
        /// resume the last game.
        /// </summary>
        public void BtnCloseClick()
        {
            PopupResult.SetActive(false);
            Hide();
        }

        /// <summary>
        /// Reads the spin count and accumulated prize from the view manager, shows them, then
        /// schedules the automatic close.
        /// </summary>
        public void ShowFreeSpinResult()
        {
            Debug.Log("FreePrize:" + SlotManager<TourSamTruyenManager>.Instance.Views.TotalFreeSpinPrize);
            PopupResult.SetActive(true);
            TextCount.text = SlotManager<TourSamTruyenManager>.Instance.Views.FreeSpin.ToString();
            TextNormelor.text = SlotManager<TourSamTruyenManager>.Instance.Views.TotalFreeSpinPrize.NumberGroup() +" Điểm";
            StartCoroutine(HidePopup());
        }

        public void PlayStart()
        {
            isPlaying = true;
        }

        public void PlayPause()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Marks playing and immediately requests the next free spin.
        /// </summary>
        public void PlayResume()
        {
            isPlaying = true;
            Debug.Log("FreeSpin Resume");
            PlayOne();
        }

        /// <summary>
        /// Each call asks the view manager for a single free spin.
        /// </summary>
        public void PlayOne()
        {
            Debug.Log("NormalSpin One");
            SlotManager<TourSamTruyenManager>.Instance.Views.FreeSpinOnce();
        }

        public void PlayFast()
        {
            isPlaying = true;
        }

        public void PlayReset()
        {
            isPlaying = false;
        }

        public bool IsPlaying()
        {
            return isPlaying;
        }

        /// <summary>
        /// Storing itself would make resuming after free spins return to the free-spin view again,
        /// so such a call is ignored.
        /// </summary>
        void ISubGame.SetLastGame(ISubGame subGame)
        {
            if (!ReferenceEquals(subGame, this))
            {
                lastGame = subGame;
            }
        }

        ISubGame ISubGame.GetLastGame()
        {
            return lastGame;
        }

        public void PlayLostConnect()
        {
            
        }
    }
}
