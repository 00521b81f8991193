/*
 * Shows a whole-second countdown in a label and runs an optional callback when it reaches zero.
 * StartTimeCountDown sets the count and activates the object. Update then subtracts one each time
 * a second of frame time has built up, and at zero it runs and clears the callback and hides the
 * object.
 */
namespace CytaLor
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class TimeCountdown : MonoBehaviour
    {
        public Text countDownLbl;

        private int timeCountDown;
        UnityAction countComplete;
        bool playCountDownt;
        float currentTime;

        public void StartTimeCountDown(int totalTime, UnityAction countDelegate = null)
        {
            // A null delegate keeps the callback from an earlier start instead of clearing it.
            if (countDelegate != null) { countComplete = countDelegate; }
            timeCountDown = totalTime;
            ShowTimeLbl();
            StartCountDownt();

            this.gameObject.SetActive(true);
        }

        void StartCountDownt()
        {
            playCountDownt = true;
            currentTime = 0;
        }

        void Update()
        {
            if (playCountDownt)
            {
                currentTime += Time.deltaTime;
                // The zero check comes before the decrement, so 0 shows for a frame before the
                // object hides; for example, a start of 3 hides about three seconds later.
                if (timeCountDown <= 0)
                {
                    playCountDownt = false;
                    if (countComplete != null)
                    {
                        countComplete();
                        DestroyAction();
                    }
                    this.gameObject.SetActive(false);
                }
                if (currentTime >= 1)
                {
                    currentTime = 0;
                    timeCountDown--;
                    ShowTimeLbl();
                }
            }
        }

        public void HandleCountDown()
        {
            timeCountDown--;
            ShowTimeLbl();
            // The decremented value is shown first, and the countdown finishes only once it drops
            // below zero, so a count of 0 ends on the next call.
            if (timeCountDown < 0)
            {
                if (countComplete != null)
                {
                    countComplete();
                    DestroyAction();
                }
                CancelInvoke("HandleCountDown");
                this.gameObject.SetActive(false);
                return;
            }
        }
        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
        public void DestroyAction()
        {
            countComplete = null;
        }

        public void CancelTimeCountDown()
        {
            DestroyAction();
            playCountDownt = false;
            this.gameObject.SetActive(false);
        }

        public void ShowTimeLbl()
        {
            countDownLbl.text = timeCountDown.ToString();
        }

    }
}
