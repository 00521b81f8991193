/*
 * Runs a 60-second on-screen countdown that ticks once per second through Unity's named Invoke
 * scheduling. When the count drops below zero, it shows a time-out command popup and hides itself.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
    public class CountDownOffline : MonoBehaviour
    {
        public Text countDownLbl;
        int timeCountDown;
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public void StartTimeCountDown()
        {
            // Cancelling first means a restart replaces the running repeating tick instead of
            // adding a second one.
            CancelInvoke("HandleCountDown");
            timeCountDown = 60;
            ShowTimeLbl();
            InvokeRepeating("HandleCountDown", 1, 1);
            gameObject.SetActive(true);
        }

        [Obfuscation(Feature = "renaming", Exclude = true)]
        public void HandleCountDown()
        {
            timeCountDown--;
            ShowTimeLbl();

            // The label updates before this check, so the last value shown is -1. The count starts
            // at 60, reaches 0 after 60 ticks, and the 61st tick triggers the popup.
            if (timeCountDown < 0)
            {
                ScreenManager.getInst().ShowCommandPopup("TIME_OUT_OFFLINE", COMMAND_SERVER.TIME_OUT_OFFLINE);
                CancelInvoke("HandleCountDown");
                gameObject.SetActive(false);
            }
        }

        public void CancelTimeCountDown()
        {
            CancelInvoke("HandleCountDown");
            gameObject.SetActive(false);
        }

        public void ShowTimeLbl()
        {
            countDownLbl.text = timeCountDown + "";
        }
    }
}
