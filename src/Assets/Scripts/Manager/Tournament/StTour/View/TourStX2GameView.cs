/*
 * Runs the X2 sub-game panel on the tournament slot screen. Start registers it with the slot
 * manager. Show opens the panel only when the view manager's CanPlayX2Game is set, then clears
 * that flag and starts the X2 manager 0.1 s later; Hide restores the play buttons. The ISubGame
 * members only toggle isPlaying and keep the last-game reference.
 */
using System.Collections;
using Assets.Scripts.Manager.Tournament.StTour.Manager;
using UnityEngine;

namespace Assets.Scripts.Manager.Tournament.StTour.View
{

    public class TourStX2GameView : TourStBaseView, IView, ISubGame
    {
        private bool isPlaying;
        private ISubGame lastGame;

        public override void Start()
        {
            base.Start();
            SlotManager<TourSamTruyenManager>.Instance.SetX2Game(this);
        }

        public void CheckResult()
        {
            StartCoroutine(TourStX2Manager.Instance.CheckResult());
        }

        #region --- IVIew

        public void Show()
        {
            // Clearing CanPlayX2Game makes any later Show do nothing until a new spin result or
            // account update allows X2 again.
            if (SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayX2Game)
            {
                container.PanelX2Game.SetActive(true);
                container.DisablePlayButtons();
                // Invoke finds the method by name, so the string has to match StartGame.
                Invoke("StartGame", 0.1f);
                SlotManager<TourSamTruyenManager>.Instance.Views.CanPlayX2Game = false;
            }
        }

        private void StartGame()
        {
            TourStX2Manager.Instance.StartGame();
        }

        public void SetShow(bool show)
        {
        }

        public IEnumerator IEShow()
        {
            Show();
            yield return null;
        }

        public void Hide()
        {
            container.PanelX2Game.SetActive(false);
            container.EnablePlayButtons();
            // After closing, X2 stays unavailable while spinning is allowed again.
            container.BtnX2.interactable = false;
            container.BtnStartSpin.interactable = true;
        }

        public IEnumerator IEHide()
        {
            Hide();
            yield return null;
        }

        #endregion

        #region --- ISubGame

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
            isPlaying = true;
            Debug.Log("X2 Resume");
        }

        public void PlayOne()
        {
            Debug.Log("X2 one");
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

        #endregion
    }
}
