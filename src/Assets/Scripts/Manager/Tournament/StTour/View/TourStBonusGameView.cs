/*
 * Represents the bonus round as a sub-game. Unlike the auto-spin and free-spin views, it registers
 * with the slot manager in Awake. Show opens the bonus panel, disables play buttons and, 0.2
 * seconds later, starts the bonus manager's game. Hide closes the panel and mask and re-enables
 * play, including the Start button. The Play methods only set or clear the playing flag.
 */
using System.Collections;
using Assets.Scripts.Manager.Tournament.StTour.Manager;
using UnityEngine;

namespace Assets.Scripts.Manager.Tournament.StTour.View
{
    public class TourStBonusGameView : TourStBaseView, IView, ISubGame
    {
        private bool isPlaying;
        private ISubGame lastGame;

        public override void Awake()
        {
            base.Awake();
            SlotManager<TourSamTruyenManager>.Instance.SetBonusGame(this);
        }
        
        public void Show()
        {
            container.PanelBonusGame.SetActive(true);
            container.DisablePlayButtons();
            // Invoke uses the method's string name, so renaming StartGame would stop the bonus
            // from starting.
            Invoke("StartGame", 0.2f);
        }
        private void StartGame()
        {
            BSingleton<TourStBonusManager>.Instance.StartGame();
        }
        public IEnumerator IEShow()
        {
            Show();
            yield return null;
        }

        /// <summary>
        /// Also re-enables BtnStartSpin explicitly, in addition to EnablePlayButtons.
        /// </summary>
        public void Hide()
        {
            container.PanelBonusGame.SetActive(false);
            container.PanelMask.SetActive(false);
            container.EnablePlayButtons();
            container.BtnStartSpin.interactable = true;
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

        public void PlayPause()
        {
            isPlaying = false;
        }

        public void PlayResume()
        {
            Debug.Log("Bonus Resume");
            isPlaying = true;
        }

        public void PlayOne()
        {
            Debug.Log("Bonus One");
            isPlaying = true;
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
        /// Remembers the sub-game to return to after the bonus.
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
