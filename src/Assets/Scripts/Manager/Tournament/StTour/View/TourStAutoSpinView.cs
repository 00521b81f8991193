/*
 * Represents auto-spin as a sub-game that the tournament slot manager drives through the IView and
 * ISubGame calls. It registers itself in Start. Show swaps the Start button for an active Stop
 * button, disables other play buttons and shows the remaining-spin counter, and Hide reverses
 * this. Pausing leaves Stop visible but unclickable. Resuming restores the display, re-applies the
 * quick-spin setting from the view manager and asks it for one more auto spin. The IE variants
 * wrap Show and Hide for use in coroutines.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Manager.Tournament.StTour.View
{
    public class TourStAutoSpinView : TourStBaseView, IView, ISubGame
    {
        private bool isPlaying;
        private ISubGame lastGame;

        public override void Start()
        {
            base.Start();
            SlotManager<TourSamTruyenManager>.Instance.SetAutoSpinGame(this);
        }

        public void Show()
        {
            container.DisablePlayButtons();
            container.BtnStartSpin.gameObject.SetActive(false);
            container.BtnStopSpin.gameObject.SetActive(true);
            container.BtnStopSpin.interactable = true;
            container.TxtNumAutoSpin.gameObject.SetActive(true);
        }
        public IEnumerator IEShow()
        {
            Show();
            yield return null;
        }

        public void Hide()
        {
            container.BtnStartSpin.gameObject.SetActive(true);
            container.BtnStopSpin.gameObject.SetActive(false);
            container.TxtNumAutoSpin.gameObject.SetActive(false);
            container.EnablePlayButtons();
        }

        /// <summary>
        /// Stop stays visible but cannot be pressed while auto-spin is paused.
        /// </summary>
        public void ShowPause()
        {
            container.BtnStopSpin.interactable = false;
        }

        public IEnumerator IEHide()
        {
            Hide();
            yield return null;
        }

        public void PlayStart()
        {
            isPlaying = true;
        }

        /// <summary>
        /// Clears the playing flag and locks the Stop button.
        /// </summary>
        public void PlayPause()
        {
            isPlaying = false;
            ShowPause();
        }

        /// <summary>
        /// Re-applies quick spin from viewManager.IsQuickSpin because the container's toggle state
        /// may not match it after a pause.
        /// </summary>
        public void PlayResume()
        {
            isPlaying = true;
            Show();
            if (!viewManager.IsQuickSpin)
            {
                container.QuickSpinOff();
            }
            else
            {
                container.QuickSpinOn();
            }
            PlayOne();
        }

        /// <summary>
        /// Each call asks the view manager for a single auto spin.
        /// </summary>
        public void PlayOne()
        {
            viewManager.AutoSpinOnce();
        }

        public void PlayFast()
        {
            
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
        /// Remembers the sub-game to return to after this one, as stored by the slot manager.
        /// </summary>
        void ISubGame.SetLastGame(ISubGame subGame)
        {
            lastGame = subGame;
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
