/*
 * Slides the in-game settings panel between two positions and flips the settings button 180
 * degrees while the panel is open. Awake converts both positions through
 * AppUtils.GetPositonFollowScale. Show moves from→to, Hide moves to→from, and Reset snaps the
 * panel to from without animating. isPlay allows one slide at a time.
 */
using UnityEngine;
using System.Collections;

namespace CytaLor
{
    public class SettingControlInGame : MonoBehaviour
    {
        public Vector3 from;
        public Vector3 to;

        public float duration;
        public RectTransform rect;
        public RectTransform rectSettingButton;

        private float progress;
        private bool isPlay;

        public bool isShow;

        private void Awake()
        {
            Vector2 pointTop = AppUtils.GetPositonFollowScale(from.x, from.y);
            from = new Vector3(pointTop.x, pointTop.y, 0);
            Vector2 pointDown = AppUtils.GetPositonFollowScale(to.x, to.y);
            to = new Vector3(pointDown.x, pointDown.y, 0);

        }
        public void ShowSettingBox()
        {
            rectSettingButton.localRotation = Quaternion.Euler(0, 0, 180);
            progress = 0;

            // If a slide is already running, this only resets its progress, so that slide restarts
            // in its own direction rather than this one.
            if (!isPlay)
            {
                isPlay = true;
                StartCoroutine(ShowNofityProcess());
            }
        }

        public void HideSettingBox()
        {
            rectSettingButton.localRotation = Quaternion.Euler(0, 0, 0);
            progress = 0;

            if (!isPlay)
            {
                isPlay = true;
                StartCoroutine(HideNofityProcess());
            }
        }

        public void ResetSettingBox()
        {
            rectSettingButton.localRotation = Quaternion.Euler(0, 0, 0);
            progress = 0;
            // Places the panel at from at once; a slide already running is not stopped.
            rect.localPosition = Vector3.Lerp(from, to, progress);
        }

        private IEnumerator ShowNofityProcess()
        {
            while (progress < 1)
            {
                rect.localPosition = Vector3.Lerp(from, to, progress);
                // duration is in seconds; for example, 0.25 takes about 15 frames at 60 fps.
                progress += Time.deltaTime / duration;
                yield return new WaitForEndOfFrame();
            }
            isPlay = false;
        }

        private IEnumerator HideNofityProcess()
        {
            while (progress < 1)
            {
                rect.localPosition = Vector3.Lerp(to, from, progress);
                progress += Time.deltaTime / duration;
                yield return new WaitForEndOfFrame();
            }
            isPlay = false;
        }
    }
}
