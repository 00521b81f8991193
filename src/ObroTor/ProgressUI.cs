/*
 * Shows download progress as a percentage. Callers set the asset count, report each finished asset
 * and the fraction of the current one, and the text is redrawn every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class ProgressUI : Singleton<ProgressUI>
    {
        private Text info;
        private int totalDownload;
        private float currentprogress;
        private float totalProgress;

        private void CreateReference()
        {
            info = GetComponent<Text>();
        }

        private void Awake()
        {
            CreateReference();
        }

        public void SetTotalAssetDownload(int total)
        {
            totalDownload = total;
        }

        public void SetProgress(float progress)
        {
            currentprogress = progress;
        }

        public void LoadAssetSuccess()
        {
            totalProgress++;
        }

        public void LoadAllSuccess()
        {
            Destroy(this);
        }

        private void Update()
        {

            // Finished assets plus the current fraction, over the total, truncated to an int. For
            // example, 4 assets with 2 done and 0.5 current gives 2.5 / 4 * 100 = 62.5, shown as
            // 62%.
            info.text = ((int)((totalProgress + currentprogress) / totalDownload * 100)) + "%";
        }
    }
}
