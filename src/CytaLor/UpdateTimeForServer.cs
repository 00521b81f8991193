/*
 * Shows the seconds left in a countdown measured against SyncTimeControl's server time, redrawn
 * every frame.
 */
namespace CytaLor
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UpdateTimeForServer : MonoBehaviour 
    {
        public SyncTimeControl syncTime;
        public Text lbTime;
        double startTime;
        int countTime;
        public void SetStartTime(int countTime)
        {
            gameObject.SetActive(true);
            this.countTime = countTime;
            StartCoroutine(SetTimeProcess());
        }

        IEnumerator SetTimeProcess()
        {
            // The start is read after a 0.01 second wait, and Update uses the previous startTime
            // until then.
            yield return new WaitForSeconds(0.01f);
            startTime = syncTime.GetCurrentTimeServer();
        }
        void Update () 
        {
            // If server time moves backwards, the start is pulled back to it, so elapsed time
            // never goes negative.
            if (syncTime.GetCurrentTimeServer() < startTime)
            {
                startTime = syncTime.GetCurrentTimeServer();
            }
            // Elapsed time is divided by 1000 and truncated; for example, countTime 30 with 12500
            // elapsed gives 18. Negative results are clamped to 0.
            var time = countTime - (int)((syncTime.GetCurrentTimeServer() - startTime) / 1000);
            if (time < 0)
            {
                time = 0;
            }
            lbTime.text  = time.ToString();
        }
        public void CancelCountTime()
        {
            gameObject.SetActive(false);
        }
    }
}
